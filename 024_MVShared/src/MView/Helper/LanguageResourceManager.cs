/*
 * Loads language-specific WPF resource dictionaries from a DLL into a container of type T and
 * hands them to views. ReadLanguageDicts must run first: it creates a fresh container, picks the
 * DLL from the context and culture, and assigns each ResourceDictionary type found in the DLL to
 * the container property whose name completes the type name. GetRDEntry then resolves a page id to
 * one of those properties through the container's Enum2PropNameTranslation map and returns one
 * entry. ChangeResourceDict swaps a merged dictionary loaded from XAML for the matching container
 * dictionary. Both return early until a German or English load has set the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.IO;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Globalization;

namespace MVShared.MView.Helper
{
    #region ILanguageResourceManager interface

    public interface ILanguageResourceManager
    {
        object GetRDEntry(int? pageid, string key);
        void ReadLanguageDicts(CultureInfo targetCulture, string context);
        void ChangeResourceDict(Collection<ResourceDictionary> target);
    }

    #endregion ILanguageResourceManager interface

    /// <summary>
    /// T supplies the dictionaries as public properties; the new() constraint lets
    /// ReadLanguageDicts build an empty container on each call.
    /// </summary>
    public class LanguageResourceManager<T> : ILanguageResourceManager
        where T: BaseLanguageResourceContainer, new()
    {
        #region Properties

        /// <summary>
        /// Module prefix shared by the DLL name, the dictionary type names and the XAML source
        /// paths; it is set only after a German or English load returns without throwing, so it
        /// also serves as the loaded flag.
        /// </summary>
        private string _context;
        private CultureInfo _targetCulture;
        private T Container { get; set; }

        #endregion Properties

        #region private Methods

        /// <summary>
        /// Builds a relative file name, e.g. context "Mod" and language "Ger" give "ModGer.dll";
        /// File.Exists and Assembly.LoadFrom resolve it against the current working directory.
        /// </summary>
        private string CreateDLLFileName(string context, string language)
        {
            return context + language + ".dll";
        }

        public void ChangeResourceDict(Collection<ResourceDictionary> target)
        {
            if (Container == null || _context == null)
            {
                return;
            }
            // German dictionaries are left as they are; only other cultures get their dictionary
            // swapped.
            if (_targetCulture.TwoLetterISOLanguageName == "de")
            {
                return;
            }
            ResourceDictionary prevContext = null;

            foreach (ResourceDictionary rd in target)
            {
                // Matches on the path fragment: the first dictionary whose source path contains
                // the context is taken. An entry with no Source is skipped.
                if ( rd.Source != null && rd.Source.AbsolutePath.Contains(_context))
                {
                    prevContext = rd;
                    break;
                }
            }
            if (prevContext != null)
            {
                // Takes the file name of the source URI, e.g. "Mod.De.xaml", which splits into
                // "Mod", "De" and "xaml"; only names with exactly three parts are handled, so
                // "Mod.Part.De.xaml" is left untouched.
                string oldRDName = prevContext.Source.Segments[prevContext.Source.Segments.Length - 1];
                // AsapFCUI.De.xaml
                // AsapFCUI. - De - .xaml
                string[] subRD = oldRDName.Split('.');

                if (subRD.Length == 3)
                {
                    // Item[1] z.B. "De"
                    string prevRD_LT = subRD[1];
                    var type = Container.GetType();
                    var properties = type.GetProperties();
                    foreach (var prop in properties)
                    {
                        // The middle part must equal a container property name exactly, case
                        // included; that property holds the replacement dictionary loaded from the
                        // DLL.
                        if (prop.Name.Equals(prevRD_LT))
                        {
                            var newrd = (ResourceDictionary)prop.GetValue(Container, null);
                            if (newrd != null)
                            {
                                // Adding before removing puts the replacement at the end of the
                                // merged list, where WPF looks first when resolving keys; a null
                                // property value leaves the old dictionary in place.
                                target.Add(newrd);
                                target.Remove(prevContext);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the container has no public properties or the file is missing, and
        /// rethrows any load failure to the caller.
        /// </summary>
        private void LoadResourceDictionariesFromDLL(string filename, string context)
        {
            Type type = Container.GetType();
            PropertyInfo[] properties = type.GetProperties();

            if (properties.Length > 0 &&
                File.Exists(filename))
            {
                Assembly asm = null;
                try
                {
                    asm = Assembly.LoadFrom(filename);
                }
                catch(Exception exc)
                {
                    throw exc;
                }
                Type[] types = asm.GetTypes();
                foreach (Type asmType in types)
                {
                    // Only types deriving directly from ResourceDictionary are considered; with
                    // context "Mod", type "ModDe" fills property "De" with a new instance.
                    if (asmType.BaseType == typeof(ResourceDictionary))
                    {
                        // Dictionary können aneinandergereiht sein, Reihenfolge egal. 
                        // So können, je nachdarf, verschiedene Dictionaries verknüpf werden.
                        bool found = true;
                        foreach (PropertyInfo prop in properties)
                        {
                            if (asmType.Name.Equals(context + prop.Name))
                            {
                                prop.SetValue(Container,
                                          (ResourceDictionary)Activator.CreateInstance(asmType),
                                          null);
                                found = false;
                                break;
                            }
                        }
                        // found stays true when no property matched the type name; the error box
                        // is shown once per unmatched type, and loading goes on with the next
                        // type.
                        if (found)
                        {
                            string msg = string.Format("Die Initialisierung eines Moduls ist gescheitert: Das Resourcedictionary \"{0}\" kann nicht geladen werden.\n\nStarten Sie Ihren Rechner neu. Bei wiederholtem Fehler führen Sie die Installation bitte erneut durch.", asmType.FullName);
                            MessageBox.Show(msg,
                                            "Resourceverwaltung",
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Error);
                        }
                    }
                }
            }
        }

        #endregion private Methods

        #region public Methods

        /// <summary>
        /// Replaces the container before checking the culture, so every call discards earlier
        /// dictionaries; for languages other than German and English no DLL is read and _context
        /// keeps its previous value, which is null on a first call.
        /// </summary>
        public void ReadLanguageDicts(CultureInfo targetCulture, string context)
        {
            Container = new T();
            _targetCulture = targetCulture;
            if (targetCulture.TwoLetterISOLanguageName == "de")
            {
                var filename = CreateDLLFileName(context, "Ger");
                LoadResourceDictionariesFromDLL(filename, context);
                _context = context;
            }
            else if (targetCulture.TwoLetterISOLanguageName == "en")
            {
                var filename = CreateDLLFileName(context, "En");
                LoadResourceDictionariesFromDLL(filename, context);
                _context = context;
            }
        }

        /// <summary>
        /// Returns null for a null page id, an empty key, no load yet, a missing or wrongly typed
        /// map field, an unmapped id or a property that is not a dictionary.
        /// </summary>
        public object GetRDEntry(int? pageid, string key)
        {
            if (pageid == null || string.IsNullOrEmpty(key))
            {
                return null;
            }
            if (Container == null || _context == null)
            {
                return null;
            }

            object foundRDEntry = null;

            Type type = Container.GetType();
            // The container must expose a public field with this name mapping page ids to property
            // names, e.g. 3 → "Setup" makes page 3 read from the Setup dictionary; an id missing
            // from the map is caught below and yields null.
            FieldInfo fi = type.GetField("Enum2PropNameTranslation");

            if (fi != null)
            {
                Dictionary<int, string> enum2PropNameTranslations = fi.GetValue(Container) as Dictionary<int, string>;

                if (enum2PropNameTranslations != null)
                {
                    int rdID = (int)pageid;
                    string propName = null;
                    try
                    {
                        propName = enum2PropNameTranslations[rdID];
                    }
                    catch(KeyNotFoundException)
                    {
                    }

                    if (propName != null)
                    {
                        PropertyInfo pi = type.GetProperty(propName);
                        if (pi != null)
                        {
                            ResourceDictionary rd = pi.GetValue(Container, null) as ResourceDictionary;
                            if (rd != null)
                            {
                                // ResourceDictionary returns null for a key it does not hold, so a
                                // missing key also yields null.
                                foundRDEntry = rd[key];
                            }
                        }
                    }
                }
            }
            return foundRDEntry;
        }

        #endregion public Methods
    }

    #region abstract class BaseLanguageResourceContainer

    /// <summary>
    /// Empty base for containers; the manager reaches dictionaries only through the public
    /// properties and the Enum2PropNameTranslation field that subclasses declare, and the new()
    /// constraint needs a public parameterless constructor in each subclass.
    /// </summary>
    public abstract class BaseLanguageResourceContainer
    {
        protected BaseLanguageResourceContainer()
        { }
    }

    #endregion abstract class BaseLanguageResourceContainer
}
