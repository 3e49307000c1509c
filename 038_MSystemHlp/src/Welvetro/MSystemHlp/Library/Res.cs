namespace Welvetro.MSystemHlp.Library
{
    /// <summary>Texts of the helper library: byte units and the format of a byte amount.</summary>
    public static class Res
    {
        public static string TBytes { get { return "Byte"; } }
        public static string TKByte { get { return "KB"; } }
        public static string TMByte { get { return "MB"; } }
        public static string TGByte { get { return "GB"; } }
        /// <summary>{0} amount, {1} unit.</summary>
        public static string TByteFormat { get { return "{0:0.##} {1}"; } }
        public static string TNotAvailable { get { return "n. v."; } }
    }
}
