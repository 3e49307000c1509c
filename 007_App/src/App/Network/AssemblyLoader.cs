/*
 * Loads an assembly that is embedded in the executing assembly's own manifest resources, once,
 * when the type is first used. The static constructor looks for a resource whose name equals the
 * assembly's simple name. It reads that whole stream into a byte array through
 * StreamUtil.Stream2ByteArray and passes the bytes to Assembly.Load.
 */
namespace App.Network
{
    using System.IO;
    using System.Reflection;

    internal sealed class AssemblyLoader
    {
        /// <summary>
        /// Stays null if no resource name matches the simple name.
        /// </summary>
        private static readonly System.Reflection.Assembly Assembly_newInstance;

        static AssemblyLoader()
        {
            if (Assembly_newInstance == null)
            {
                Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                string name = executingAssembly.GetName().Name;
                string[] manifestResourceNames = executingAssembly.GetManifestResourceNames();
                for (int i = 0; i < manifestResourceNames.Length; i++)
                {
                    string str2 = manifestResourceNames[i];
                    // The string comparison is ordinal and case-sensitive, and the loop stops at
                    // the first match.
                    if (name == str2)
                    {
                        Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(name);
                        byte[] buffer = StreamUtil.Stream2ByteArray(manifestResourceStream);
                        Assembly_newInstance = System.Reflection.Assembly.Load(buffer);
                        break;
                    }
                }
            }
        }
    }
}
