using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;

namespace Welvetro.MSystemHlp.Container
{
    /// <summary>
    /// A hardware address. Two addresses are equal when their bytes are equal; the text form is
    /// upper-case hex pairs joined with ':' (00:1A:2B:3C:4D:5E). Null is the all-zero address.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class MACAddress : IEquatable<MACAddress>
    {
        public static readonly MACAddress Null = new MACAddress(new byte[6]);

        [DataMember(Order = 1)]
        private byte[] _address;

        public MACAddress(byte[] address)
        {
            _address = address == null ? new byte[6] : (byte[])address.Clone();
        }

        public MACAddress(string address)
            : this(Parse(address)._address)
        {
        }

        private byte[] Bytes
        {
            get { return _address ?? new byte[6]; }
        }

        public bool IsNull()
        {
            foreach (byte b in Bytes)
            {
                if (b != 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reads hex pairs separated by ':' or '-', or twelve hex digits without separator.
        /// A null or empty text gives the Null address; other malformed text throws FormatException.
        /// </summary>
        public static MACAddress Parse(string address)
        {
            if (string.IsNullOrEmpty(address))
                return new MACAddress(new byte[6]);
            if (address.IndexOf(':') >= 0)
                return Parse(address, ':');
            if (address.IndexOf('-') >= 0)
                return Parse(address, '-');
            string text = address.Trim();
            if (text.Length % 2 != 0)
                throw new FormatException("Invalid MAC address: " + address);
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = ParseByte(text.Substring(2 * i, 2), address);
            return new MACAddress(bytes);
        }

        public static MACAddress Parse(string address, char separator)
        {
            if (string.IsNullOrEmpty(address))
                return new MACAddress(new byte[6]);
            string[] parts = address.Trim().Split(separator);
            byte[] bytes = new byte[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                bytes[i] = ParseByte(parts[i], address);
            return new MACAddress(bytes);
        }

        private static byte ParseByte(string part, string address)
        {
            byte b;
            if (part.Length == 0 || part.Length > 2
                || !byte.TryParse(part, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out b))
                throw new FormatException("Invalid MAC address: " + address);
            return b;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Bytes)
            {
                if (sb.Length > 0)
                    sb.Append(':');
                sb.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        public bool Equals(MACAddress other)
        {
            if (ReferenceEquals(other, null))
                return false;
            byte[] a = Bytes, b = other.Bytes;
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MACAddress);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (byte b in Bytes)
                hash = hash * 31 + b;
            return hash;
        }
    }
}
