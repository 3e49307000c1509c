using System;
using System.Reflection;
using System.IO;

namespace A
{
    class ResourceResolver
    {
        static readonly Assembly EmbeddedAssembly = null;

        /// <summary>
        /// Runs once, before Register first reaches this class, so the assembly is loaded before
        /// the handler is hooked up. Only a resource named exactly like this assembly's simple name
        /// is loaded. Without one, the field stays null and every request falls through.
        /// </summary>
        static ResourceResolver()
        {
            // Nur ausführen wenn die oberste Assembly, die eingebundene Ressourcen enthält noch nicht geladen wurde
            if (ResourceResolver.EmbeddedAssembly == null)
            {
                // aktuelle Assembly
                Assembly currentAssembly = Assembly.GetExecutingAssembly();
                // Name der aktuellen Assembly
                string name = currentAssembly.GetName().Name;
                // alle in der aktuellen Assembly eingebundenen Ressourcennamen
                string[] resourceNames = currentAssembly.GetManifestResourceNames();
                // Auf allen Ressourcen durchiterieren und prüfen, ob die aktuelle Assemlby Ressourcen enthält
                for (int i = 0; i < resourceNames.Length; ++i)
                {
                    // eingebettete Resource
                    string resourceName = resourceNames[i];
                    // wenn Name der Ressource und Name der Assemlby gleich sind
                    if (name.Equals(resourceName))
                    {
                        // Stream, aus dem die Ressource geladen wird
                        using (var stream = currentAssembly.GetManifestResourceStream(name))
                        {
                            // Ressource aus Stream in den Puffer einlesen
                            var assemblyData = P.A(stream);
                            // Assmbly aus dem Puffer der eingelesenen Ressource laden
                            ResourceResolver.EmbeddedAssembly = Assembly.Load(assemblyData);
                        }
                        // Only the first matching resource is loaded; later resources are not
                        // looked at.
                        return;
                    }
                }
            }
        }

        internal static void Register()
        {
            // Each call adds the handler again, so calling Register twice runs it twice per
            // request.
            AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
        }

        static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
        {
            if (ResourceResolver.EmbeddedAssembly != null)
            {
                // A resource name must equal args.Name exactly, including case, for the embedded
                // assembly to be returned.
                string[] names = ResourceResolver.EmbeddedAssembly.GetManifestResourceNames();
                // Auf allen Ressourcen durchiterieren und prüfen, ob die Ressource gesucht wird
                for (int i = 0; i < names.Length; ++i)
                {
                    // eingebettete Resource
                    string resourceName = names[i];
                    // wenn die Ressource benötigt wird
                    if (resourceName.Equals(args.Name)) return ResourceResolver.EmbeddedAssembly;
                }
            }
            // Returning null tells the runtime that this handler cannot supply the resource.
            return null;
        }
    }
}
