/*
 * Extension methods on a file path string that write a byte array to a file, replacing any
 * existing content, and read a whole file back, returning null when the file does not exist.
 */
using System.IO;

namespace Client
{
    public static class SaveAndLoad
    {
        public static void SaveData(this string fileName, byte[] data)
        {
            using (FileStream fs = File.Create(fileName))
            {
                fs.Write(data, 0, data.Length);
            }
        }

        public static byte[] LoadData(this string fileName)
        {
            if (!File.Exists(fileName)) return null;

            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                int bufflen = (int)fs.Length;
                byte[] buffer = new byte[bufflen];
                fs.Read(buffer, 0, bufflen);
                return buffer;
            }
        }
    }
}
