namespace Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup
{
    /// <summary>
    /// A COM result code as reported by the WPS connection (WCN).
    /// </summary>
    public struct HRESULT
    {
        public enum of_enum : uint
        {
            S_OK = 0,
            E_PENDING = 0x8000000A,
            E_FAIL = 0x80004005,
            E_ABORT = 0x80004004,
        }

        public of_enum Value;

        public HRESULT(int hr)
        {
            Value = (of_enum)unchecked((uint)hr);
        }

        public bool Succeeded
        {
            get { return (int)Value >= 0; }
        }

        public override string ToString()
        {
            return string.Format("0x{0:X8} ({1})", (uint)Value, Value);
        }
    }
}
