namespace App.Network
{
    using System.IO;

    /// <summary>
    /// Stand-in for the reader of the IP/MAC agent's hidden string table (the maker's packed,
    /// obfuscated strings): it does not decode them and answers each id with "#" + id.
    /// </summary>
    internal sealed partial class StringTable
    {
        internal static string Get(int id)
        {
            return "#" + id.ToString();
        }
    }

    /// <summary>
    /// Reads a stream to its end; a missing stream gives null.
    /// </summary>
    internal static class StreamUtil
    {
        internal static byte[] Stream2ByteArray(Stream stream)
        {
            if (stream == null)
                return null;
            using (MemoryStream copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }
    }

    /// <summary>
    /// Why a NetBIOS request of a host failed; Success = 0, otherwise the socket error.
    /// </summary>
    internal enum ErrorCode
    {
        Success = 0,
        NoAnswer = 1,
    }
}
