using System;
using System.Reflection;

namespace BELVOLIA.Position
{
    /// <summary>
    /// Binding redirect for the maker's Windows Forms helper library: a request for any version of
    /// MWindowsFormsHlp is answered with the assembly that holds its types in this build.
    /// </summary>
    internal static class NMAssemblyRedirect2
    {
        private const string RedirectedName = "MWindowsFormsHlp";

        public static void Init()
        {
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (new AssemblyName(args.Name).Name != RedirectedName) return null;
            return typeof(MWindowsFormsHlp.ScreenHelper).Assembly;
        }
    }
}
