/*
 * Reads a byte array once per AppDomain from a manifest resource and keeps it in packedBytes. The
 * resource name is the executing assembly's simple name written twice in a row.
 */
namespace App.Network
{
    using System.IO;
    using System.Reflection;

    internal sealed partial class StringTable
    {
        internal static readonly byte[] packedBytes;

        static StringTable()
        {
            if (packedBytes == null)
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                // Example: for an assembly whose simple name is App, the resource looked up is
                // AppApp.
                Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(executingAssembly.GetName().Name + executingAssembly.GetName().Name);
                packedBytes = StreamUtil.Stream2ByteArray(manifestResourceStream);
            }
        }
    }
}
