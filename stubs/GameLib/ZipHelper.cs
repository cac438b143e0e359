// Replacement of GameLib.Zip.ZipHelper, written from its callers in src/ (and the stand-in server): GZip.
using System.IO;
using System.IO.Compression;

namespace GameLib.Zip
{
    public static class ZipHelper
    {
        public static void Compress(byte[] input, out byte[] output)
        {
            MemoryStream ms = new MemoryStream();
            using (GZipStream gz = new GZipStream(ms, CompressionLevel.Optimal))
                gz.Write(input, 0, input.Length);
            output = ms.ToArray();
        }

        public static void Decompress(byte[] input, out byte[] output)
        {
            MemoryStream ms = new MemoryStream();
            using (GZipStream gz = new GZipStream(new MemoryStream(input), CompressionMode.Decompress))
                gz.CopyTo(ms);
            output = ms.ToArray();
        }
    }
}
