/*
 * When the type is first used, loads into memory an assembly stored as a manifest resource named
 * after this assembly, once per application domain.
 */
using System;
using System.IO;
using System.Reflection;
using Welvetro.MSystemHlp;

namespace MInfraIS2IF
{
    internal sealed class Initializer
    {
        static readonly Assembly assembly;
        static Initializer()
        {
            if (assembly == null)
            {
                Assembly currentass = Assembly.GetExecutingAssembly();
                String      name = currentass.GetName().Name;
                // Only a resource whose name equals the assembly's simple name is read; if none
                // matches, assembly stays null.
                foreach (String res in currentass.GetManifestResourceNames())
                {
                    if (name == res)
                    {

                        Stream stream = currentass.GetManifestResourceStream(name);

                        byte[] data = ResourceReader.ReadBytes(stream);
                        assembly = Assembly.Load(data);

                        break;
                    }
                }
            }
        }
    }
}
