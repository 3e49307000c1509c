// Stand-in for the obfuscator's string table reader: the table itself (the manifest resource the
// static constructor looks for) is not shipped and is not decoded. at(n) returns the placeholder
// "_" + n instead of the hidden text; the underscore keeps it a valid XML name, since the callers
// use these strings as element and attribute names.
namespace Common
{
    internal sealed partial class EmbeddedResource
    {
        internal static string at(int id)
        {
            return "_" + id;
        }
    }
}
