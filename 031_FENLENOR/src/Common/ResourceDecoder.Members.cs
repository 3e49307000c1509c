// Stand-in for the obfuscator's resource decoder. It decodes nothing: the string table is not
// shipped, so there is no data to return.
namespace Common
{
    internal sealed partial class ResourceDecoder
    {
        internal static byte[] av(System.IO.Stream stream)
        {
            return null;
        }
    }
}
