// Replacement of GameLib's byte readers and writer (GameLib.BetterSerialize), written from its callers in src/:
// plain little-endian values; a string is an int32 UTF-8 byte count (-1 for null) and its bytes.
using System;
using System.Text;

namespace GameLib.BetterSerialize
{
    public class ZipBytesWriter
    {
        byte[] bytes;
        int length;

        public ZipBytesWriter(int initialSize, int maxSize)
        {
            bytes = new byte[Math.Max(initialSize, 16)];
        }

        public byte[] Bytes { get { return bytes; } }

        public int EffectiveBytesLength { get { return length; } }

        public void Write(int v) { WriteInteger(v, 4); }

        public void Write(long v) { WriteInteger(v, 8); }

        public void Write(decimal v)
        {
            foreach (int part in decimal.GetBits(v))
                WriteInteger(part, 4);
        }

        public void Write(string v)
        {
            if (v == null)
            {
                Write(-1);
                return;
            }
            byte[] b = Encoding.UTF8.GetBytes(v);
            Write(b.Length);
            WriteBytes(b);
        }

        internal void WriteByte(int v) { WriteInteger(v, 1); }

        internal void WriteInteger(long v, int size)
        {
            Grow(size);
            for (int i = 0; i < size; i++)
                bytes[length++] = (byte)(v >> (8 * i));
        }

        internal void WriteBytes(byte[] b)
        {
            Grow(b.Length);
            Buffer.BlockCopy(b, 0, bytes, length, b.Length);
            length += b.Length;
        }

        void Grow(int n)
        {
            if (length + n > bytes.Length)
                Array.Resize(ref bytes, Math.Max(bytes.Length * 2, length + n));
        }
    }

    public class ZipBytesReader
    {
        readonly byte[] bytes;
        internal int Position;

        public ZipBytesReader(int startIndex, int maxSize, byte[] bytes)
        {
            this.bytes = bytes;
            Position = startIndex;
        }

        public int ReadInt32() { return (int)ReadInteger(4); }

        public long ReadInt64() { return (long)ReadInteger(8); }

        public decimal ReadDecimal()
        {
            return new decimal(new int[] { ReadInt32(), ReadInt32(), ReadInt32(), ReadInt32() });
        }

        public string ReadString()
        {
            int n = ReadInt32();
            if (n < 0)
                return null;
            return Encoding.UTF8.GetString(ReadBytes(n));
        }

        internal byte ReadByte() { return (byte)ReadInteger(1); }

        internal ulong ReadInteger(int size)
        {
            if (Position + size > bytes.Length)
                throw new IndexOutOfRangeException("read past the end of the bytes");
            ulong v = 0;
            for (int i = 0; i < size; i++)
                v |= (ulong)bytes[Position++] << (8 * i);
            return v;
        }

        internal byte[] ReadBytes(int n)
        {
            byte[] b = new byte[n];
            Buffer.BlockCopy(bytes, Position, b, 0, n);
            Position += n;
            return b;
        }
    }

    public class BytesReader
    {
        readonly ZipBytesReader reader;

        public BytesReader(int startIndex, int maxSize, byte[] bytes)
        {
            reader = new ZipBytesReader(startIndex, maxSize, bytes);
        }

        public long ReadInt64() { return reader.ReadInt64(); }

        // A DateTime is its Ticks as an int64.
        public DateTime ReadDateTime() { return new DateTime(reader.ReadInt64()); }
    }
}
