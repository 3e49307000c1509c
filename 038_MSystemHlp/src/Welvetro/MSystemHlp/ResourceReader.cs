using System.IO;

namespace Welvetro.MSystemHlp
{
    public static class ResourceReader
    {
        /// <summary>
        /// Reads a stream (an embedded resource) to its end.
        /// </summary>
        public static byte[] ReadBytes(Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
