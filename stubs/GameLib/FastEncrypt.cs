// Replacement of GameLib.Enc.FastEncrypt, written from its callers in src/: a symmetric stream cipher.
// The keystream is splitmix64 seeded from the six key words and the seed; it is XORed in, so the same
// Decrypt call also encrypts.
namespace GameLib.Enc
{
    public class FastEncrypt
    {
        readonly ulong keyState;

        public FastEncrypt(ulong[] key)
        {
            foreach (ulong k in key)
                keyState = Mix(keyState ^ k);
        }

        public void Decrypt(byte[] data, int offset, int count, ulong seed)
        {
            ulong state = Mix(keyState ^ seed);
            ulong block = 0;
            for (int i = 0; i < count; i++)
            {
                if (i % 8 == 0)
                {
                    state += 0x9E3779B97F4A7C15UL;
                    block = Mix(state);
                }
                data[offset + i] ^= (byte)(block >> (8 * (i % 8)));
            }
        }

        static ulong Mix(ulong z)
        {
            z += 0x9E3779B97F4A7C15UL;
            z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
            z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
            return z ^ (z >> 31);
        }
    }
}
