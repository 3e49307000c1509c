// Stand-in for the obfuscator's string table of the I2 agent (TR-181 parameter paths and log texts).
// The table is not shipped and nothing is decoded: ah(n) returns the placeholder "#" + n + ".", which
// keeps the shape of an object path (it ends in a dot), so the parameter-name checks of the response
// decoder accept names built from it.
namespace Tr64Bridge
{
    internal static class d
    {
        internal static string ah(int id)
        {
            return "#" + id + ".";
        }
    }
}
