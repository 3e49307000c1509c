using System;
using System.Collections;
using System.IO;
using System.Reflection;

namespace A
{
    /// <summary>
    /// Extracts native libraries bundled as resources and resolves managed ones from embedded
    /// resources.
    /// </summary>
    internal class S
    {
        static readonly Hashtable loadedAssemblies = new Hashtable();
        static readonly Hashtable assemblyResources = new Hashtable();
        
        internal static void C()
        {
            // Each character is stored bitwise-inverted; the loop below inverts it back before
            // parsing.
            string definitions=@"REPLACE_WITH_ASSEMBLY_DEF";
            char[] chars=definitions.ToCharArray();
            int index = 0;
            while (index < chars.Length)
            {
                chars[index] = (char)(~chars[index]);
                index++;
            }
            definitions = new string(chars);

            // Entries come in pairs of file name then resource name, so the loop steps by two and
            // reads entry + 1.
            string[] entries=definitions.Split(new string[]{Q.B(88033)},StringSplitOptions.RemoveEmptyEntries);
            if (entries != null)
            {
                int entry = 0;
                while (entry < entries.Length)
                {
                    // Resources with this prefix are written to disk beside the executable; all
                    // others are registered for in-memory loading.
                    if (entries[entry + 1].StartsWith(Q.B(88038)))
                    {
                        try
                        {
                            Assembly executing = Assembly.GetExecutingAssembly();
                            string targetPath = Path.Combine(Path.GetDirectoryName(executing.Location), entries[entry]);
                            // An existing file is never overwritten, so a copy already on disk
                            // wins over the embedded one.
                            if (!File.Exists(targetPath))
                            {
                                string[] names = executing.GetManifestResourceNames();
                                for (int i = 0; i < names.Length; i++)
                                {
                                    string name = names[i];
                                    if (name == entries[entry + 1])
                                    {
                                        Stream stream = executing.GetManifestResourceStream(name);
                                        byte[] buf = P.A(stream);
                                        using (FileStream fileStream = new FileStream(targetPath, FileMode.Create, FileAccess.Write))
                                        {
                                            fileStream.Write(buf, 0, buf.Length);
                                        }
                                        // The stream is closed only after the write succeeds; a
                                        // failure skips it and the empty catch moves on to the
                                        // next pair.
                                        stream.Close();
                                    }
                                }
                            }
                        }
                        catch
                        { }
                    }
                    else
                    {
                        assemblyResources[entries[entry]] = entries[entry + 1];
                    }
                    entry+=2;
                }
            }
            // The handler is attached only after the table is filled, so every lookup sees the
            // full list.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly assembly = null;
            string requestedName = args.Name;
            string resource = string.Empty;
            foreach (string key in S.assemblyResources.Keys)
            {
                // A prefix match lets a full display name with version and culture match the key.
                if (key.StartsWith(requestedName))
                {
                    // The cache is read by key but written under the requested name at the end, so
                    // the two agree only when they are equal.
                    assembly = S.loadedAssemblies[key] as Assembly;
                    if (assembly != null)
                    {
                        return assembly;
                    }
                    else
                    {
                        resource = S.assemblyResources[key] as string;
                    }
                    break;
                }
            }
            // An unknown name returns null, letting the runtime continue its normal probing.
            if (resource.Length == 0) return null;

            Assembly executing = Assembly.GetExecutingAssembly();
            foreach (string resourceName in executing.GetManifestResourceNames())
            {
                if (resourceName == resource)
                {
                    Stream asmstream = executing.GetManifestResourceStream(resourceName);
                    byte[] asmbytes = P.A(asmstream);
                    byte[] pdbbytes = null;
                    try
                    {
                        // The symbol resource name is the assembly resource name plus a fixed
                        // suffix.
                        resource = resource + Q.B(38209);
                        foreach (string pdbName in executing.GetManifestResourceNames())
                        {
                            if (pdbName == resource)
                            {
                                Stream pdbstream = executing.GetManifestResourceStream(pdbName);
                                pdbbytes = P.A(pdbstream);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    if (pdbbytes == null)
                    {
                        assembly = Assembly.Load(asmbytes);
                    }
                    else
                    {
                        // If loading with symbols throws, the assembly is loaded again without
                        // them.
                        try
                        {
                            assembly = Assembly.Load(asmbytes, pdbbytes);
                        }
                        catch (Exception)
                        {
                            assembly = Assembly.Load(asmbytes);
                        }
                    }

                    S.loadedAssemblies[requestedName] = assembly;
                    return assembly;
                }
            }
            return null;
        }
    }

}
