using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using Welvetro.MSystemHlp.Web.FileRequest;

namespace Welvetro.MSystemHlp.HSDB
{
    /// <summary>
    /// The hotspot database: a plain XML file (HotspotDB.xml) that ships beside the program, or
    /// the newer copy an update put into the user's data folder. Init loads it, Open selects the
    /// countries (and roaming partners) to search, the searches fill a DataTable, StartUpdate
    /// fetches a newer file from the update server.
    /// </summary>
    public static partial class HotspotDB
    {
        internal const string FileName = "HotspotDB.xml";

        public enum HSDBState
        {
            NotInitialized,
            Initialized,
            Opened,
            Closed,
            InProgress_Download,
            InProgress_DetectLocalVersionDone,
            Done_And_LaunchHalt,
            Done_With_Error,
            Done,
            COUNTRY_SELECTION_NEEDS_UPDATE,
            DATABASE_INVALID
        }

        public enum HotspotAuthenticationProtocol
        {
            Whispr,
            RawUsernamePassword,
            Enterprise,
            SecurityBrowser
        }

        public delegate void UpdateResultEventHandler(object sender, UpdateResultEventArgs e);

        public class UpdateResultEventArgs : EventArgs
        {
            public UpdateResultEventArgs(SystemErrorCodes errorCode, bool updateAvailable, uint nextLoad, string signalVersion)
            {
                ErrorCode = errorCode;
                UpdateAvailable = updateAvailable;
                NextLoad = nextLoad;
                SignalVersion = signalVersion;
            }

            public SystemErrorCodes ErrorCode { get; private set; }
            public bool UpdateAvailable { get; private set; }
            /// <summary>Days until the next update check, as the server asks.</summary>
            public uint NextLoad { get; private set; }
            public string SignalVersion { get; private set; }
        }

        public delegate void AutocompletionSearchCompleteEventHandler(object sender, AutocompletionSearchCompleteEventArgs e);

        public class AutocompletionSearchCompleteEventArgs : EventArgs
        {
            public AutocompletionSearchCompleteEventArgs(SystemErrorCodes errorCode, string searchMask, List<string> complList)
            {
                ErrorCode = errorCode;
                SearchMask = searchMask;
                ComplList = complList;
            }

            public SystemErrorCodes ErrorCode { get; private set; }
            public string SearchMask { get; private set; }
            public List<string> ComplList { get; private set; }
        }

        public static event UpdateResultEventHandler UpdateResult;
        public static event AutocompletionSearchCompleteEventHandler AutocompletionResult;

        static readonly object _lock = new object();
        static Database _db;
        static List<Hotspot> _selection;
        static HSDBState _state = HSDBState.NotInitialized;
        static bool _updating;

        public static HSDBState CurrentState
        {
            get { return _state; }
        }

        public static bool IsInit
        {
            get { return _db != null; }
        }

        public static bool IsOpen
        {
            get { return _selection != null; }
        }

        /// <summary>
        /// The copy that ships with the program.
        /// </summary>
        internal static string ShippedFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName); }
        }

        /// <summary>
        /// The copy an update stores in the user's data folder.
        /// </summary>
        internal static string UpdatedFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Netzmanager", FileName); }
        }

        /// <summary>
        /// Loads the newer of the shipped and the updated file.
        /// </summary>
        public static SystemErrorCodes Init()
        {
            lock (_lock)
            {
                Database shipped = Database.Load(ShippedFile);
                Database updated = Database.Load(UpdatedFile);
                Database db = updated != null && (shipped == null || Database.CompareVersions(updated.Version, shipped.Version) > 0) ? updated : shipped;
                if (db == null)
                {
                    _state = HSDBState.DATABASE_INVALID;
                    return SystemErrorCodes.ERROR_FILE_NOT_FOUND;
                }
                _db = db;
                _selection = null;
                _state = HSDBState.Initialized;
                return SystemErrorCodes.ERROR_SUCCESS;
            }
        }

        /// <summary>
        /// Selects the hotspots of the countries (all when none are given), with those of roaming
        /// partners only when asked. A selection without any hotspot is opened too, but its state
        /// says the country selection needs an update and searches report that.
        /// </summary>
        public static SystemErrorCodes Open(string[] countrySelection, bool roaming)
        {
            lock (_lock)
            {
                if (_db == null)
                    return SystemErrorCodes.ERROR_INVALID_STATE;
                _selection = _db.Select(countrySelection, roaming);
                _state = _selection.Count > 0 ? HSDBState.Opened : HSDBState.COUNTRY_SELECTION_NEEDS_UPDATE;
                return SystemErrorCodes.ERROR_SUCCESS;
            }
        }

        public static SystemErrorCodes Close()
        {
            lock (_lock)
            {
                if (_selection == null)
                    return SystemErrorCodes.ERROR_INVALID_STATE;
                _selection = null;
                if (!_updating)
                    _state = HSDBState.Closed;
                return SystemErrorCodes.ERROR_SUCCESS;
            }
        }

        /// <summary>
        /// ERROR_INVALID_PARAMETER when the selection holds no hotspot.
        /// </summary>
        public static SystemErrorCodes ValidateCountrySelection(string[] countrySelection, bool roaming)
        {
            lock (_lock)
            {
                if (_db == null)
                    return SystemErrorCodes.ERROR_INVALID_STATE;
                return _db.Select(countrySelection, roaming).Count > 0 ? SystemErrorCodes.ERROR_SUCCESS : SystemErrorCodes.ERROR_INVALID_PARAMETER;
            }
        }

        /// <summary>
        /// Hotspots of the open selection whose name, street, postcode or city contain every word
        /// of the search text.
        /// </summary>
        public static SystemErrorCodes SearchHotspot(string searchText, ref DataTable result)
        {
            string[] words = (searchText ?? string.Empty).Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            return Search(h => Array.TrueForAll(words, w => h.Matches(w)), null, ref result);
        }

        /// <summary>
        /// Hotspots of the open selection within distanceKm of the position, with their distance.
        /// </summary>
        public static SystemErrorCodes SearchHotspot(LocationCoord position, double distanceKm, ref DataTable result)
        {
            if (position == null || !position.ContainsValidCoords())
                return SystemErrorCodes.ERROR_INVALID_PARAMETER;
            return Search(h => h.Position.DistanceKm(position) <= distanceKm, position, ref result);
        }

        static SystemErrorCodes Search(Predicate<Hotspot> match, LocationCoord from, ref DataTable result)
        {
            List<Hotspot> selection;
            lock (_lock)
            {
                if (_selection == null)
                    return SystemErrorCodes.ERROR_INVALID_STATE;
                if (_state == HSDBState.COUNTRY_SELECTION_NEEDS_UPDATE)
                    return (SystemErrorCodes)HotspotDBSearchErrors.EXTERNAL_DATABASE_NEEDS_UPDATE;
                selection = _selection;
            }
            DataTable table = CreateResultTable();
            foreach (Hotspot h in selection)
            {
                if (!match(h))
                    continue;
                DataRow row = table.NewRow();
                row["Name"] = h.Name;
                row["Street"] = h.Street;
                row["ZipCode"] = h.Zip;
                row["City"] = h.City;
                row["Country"] = h.Country;
                row["Provider"] = h.Provider.Name;
                row["SSID"] = string.Join(", ", h.Provider.Ssids.ToArray());
                row["LatDeg"] = (long)h.Position.LatDegrees;
                row["LatMin"] = (long)h.Position.LatMinutes;
                row["LatSec"] = (long)h.Position.LatSeconds;
                row["LonDeg"] = (long)h.Position.LonDegrees;
                row["LonMin"] = (long)h.Position.LonMinutes;
                row["LonSec"] = (long)h.Position.LonSeconds;
                if (from != null)
                    row["Distance"] = Math.Round(h.Position.DistanceKm(from), 2);
                table.Rows.Add(row);
            }
            result = table;
            return SystemErrorCodes.ERROR_SUCCESS;
        }

        static DataTable CreateResultTable()
        {
            DataTable table = new DataTable("Hotspots");
            foreach (string col in new string[] { "Name", "Street", "ZipCode", "City", "Country", "Provider", "SSID" })
                table.Columns.Add(col, typeof(string));
            foreach (string col in new string[] { "LatDeg", "LatMin", "LatSec", "LonDeg", "LonMin", "LonSec" })
                table.Columns.Add(col, typeof(long));
            table.Columns.Add("Distance", typeof(double));
            return table;
        }

        /// <summary>
        /// Looks for up to limit city and hotspot names of the open selection that start with the
        /// search text; the answer comes through AutocompletionResult.
        /// </summary>
        public static SystemErrorCodes StartAutocompletionSearch(string searchMask, int limit)
        {
            List<Hotspot> selection = _selection;
            if (selection == null)
                return SystemErrorCodes.ERROR_INVALID_STATE;
            ThreadPool.QueueUserWorkItem(delegate
            {
                SortedSet<string> found = new SortedSet<string>(StringComparer.CurrentCultureIgnoreCase);
                string mask = searchMask ?? string.Empty;
                foreach (Hotspot h in selection)
                {
                    foreach (string candidate in new string[] { h.City, h.Name })
                        if (!string.IsNullOrEmpty(candidate) && candidate.StartsWith(mask, StringComparison.CurrentCultureIgnoreCase))
                            found.Add(candidate);
                }
                List<string> list = new List<string>(found);
                if (list.Count > limit)
                    list.RemoveRange(limit, list.Count - limit);
                AutocompletionSearchCompleteEventHandler handler = AutocompletionResult;
                if (handler != null)
                    handler(null, new AutocompletionSearchCompleteEventArgs(SystemErrorCodes.ERROR_SUCCESS, searchMask, list));
            });
            return SystemErrorCodes.ERROR_SUCCESS;
        }

        /// <summary>
        /// Fetches HotspotDB.xml from the update server; a newer version replaces the user's copy
        /// and is loaded. The outcome comes through UpdateResult. ERROR_INVALID_STATE while an
        /// update runs.
        /// </summary>
        public static SystemErrorCodes StartUpdate()
        {
            lock (_lock)
            {
                if (_updating)
                    return SystemErrorCodes.ERROR_INVALID_STATE;
                _updating = true;
                _state = HSDBState.InProgress_Download;
            }
            string folder = Path.GetDirectoryName(UpdatedFile);
            SystemErrorCodes rc = FileDownload.StartDownloadAndReplace(Manager.Locations.UpdateServerUri + FileName, folder,
                FileName + ".new", true, null, true, null, UpdateDownloaded);
            if (rc != SystemErrorCodes.ERROR_SUCCESS)
            {
                lock (_lock)
                {
                    _updating = false;
                    _state = HSDBState.Done_With_Error;
                }
            }
            return rc;
        }

        static void UpdateDownloaded(object sender, DownloadResultEventArgs e)
        {
            UpdateResultEventArgs args;
            lock (_lock)
            {
                Database current = _db ?? Database.Load(ShippedFile);
                Database loaded = e.Success ? Database.Load(e.LocalFilename) : null;
                _state = HSDBState.InProgress_DetectLocalVersionDone;
                if (loaded == null)
                {
                    _state = HSDBState.Done_With_Error;
                    args = new UpdateResultEventArgs(e.Success ? SystemErrorCodes.ERROR_INVALID_DATA : SystemErrorCodes.ERROR_NO_NETWORK, false, 0, null);
                }
                else
                {
                    bool newer = current == null || Database.CompareVersions(loaded.Version, current.Version) > 0;
                    if (newer)
                    {
                        File.Copy(e.LocalFilename, UpdatedFile, true);
                        if (_db != null)
                            _db = loaded;
                    }
                    _state = HSDBState.Done;
                    args = new UpdateResultEventArgs(SystemErrorCodes.ERROR_SUCCESS, newer, loaded.NextLoad, loaded.Version);
                }
                if (e.LocalFilename != null)
                    File.Delete(e.LocalFilename);
                _updating = false;
            }
            UpdateResultEventHandler handler = UpdateResult;
            if (handler != null)
                handler(null, args);
        }

        /// <summary>
        /// Loads the database for callers that do not open it themselves.
        /// </summary>
        static Database Loaded
        {
            get
            {
                if (_db == null)
                    Init();
                return _db;
            }
        }

        internal class Provider
        {
            public string Name;
            public HotspotAuthenticationProtocol Protocol;
            public bool Roaming;
            public List<string> Ssids = new List<string>();
        }

        internal class Hotspot
        {
            public Provider Provider;
            public string Name, Street, Zip, City, Country;
            public LocationCoord Position;

            public bool Matches(string word)
            {
                foreach (string field in new string[] { Name, Street, Zip, City })
                    if (field != null && field.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) >= 0)
                        return true;
                return false;
            }
        }

        internal class Database
        {
            public string Version;
            public uint NextLoad;
            public List<string> Countries = new List<string>();
            public List<Provider> Providers = new List<Provider>();
            public List<Hotspot> Hotspots = new List<Hotspot>();

            public List<Hotspot> Select(string[] countries, bool roaming)
            {
                List<Hotspot> list = new List<Hotspot>();
                foreach (Hotspot h in Hotspots)
                {
                    if (h.Provider.Roaming && !roaming)
                        continue;
                    if (countries != null && countries.Length > 0 && Array.IndexOf(countries, h.Country) < 0)
                        continue;
                    list.Add(h);
                }
                return list;
            }

            /// <summary>
            /// Null when the file is missing or not a hotspot database.
            /// </summary>
            public static Database Load(string path)
            {
                if (!File.Exists(path))
                    return null;
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(path);
                    XmlElement root = doc.DocumentElement;
                    if (root == null || root.Name != "HotspotDB")
                        return null;
                    Database db = new Database();
                    db.Version = root.GetAttribute("version");
                    uint.TryParse(root.GetAttribute("nextLoad"), out db.NextLoad);
                    foreach (XmlElement c in root.SelectNodes("Country"))
                        db.Countries.Add(c.GetAttribute("code"));
                    Dictionary<string, Provider> providers = new Dictionary<string, Provider>();
                    foreach (XmlElement p in root.SelectNodes("Provider"))
                    {
                        Provider provider = new Provider();
                        provider.Name = p.GetAttribute("name");
                        provider.Protocol = (HotspotAuthenticationProtocol)Enum.Parse(typeof(HotspotAuthenticationProtocol), p.GetAttribute("protocol"));
                        provider.Roaming = p.GetAttribute("roaming") == "true";
                        foreach (XmlElement s in p.SelectNodes("SSID"))
                            provider.Ssids.Add(s.InnerText);
                        providers[provider.Name] = provider;
                        db.Providers.Add(provider);
                    }
                    foreach (XmlElement e in root.SelectNodes("Hotspot"))
                    {
                        Hotspot h = new Hotspot();
                        h.Provider = providers[e.GetAttribute("provider")];
                        h.Name = e.GetAttribute("name");
                        h.Street = e.GetAttribute("street");
                        h.Zip = e.GetAttribute("zip");
                        h.City = e.GetAttribute("city");
                        h.Country = e.GetAttribute("country");
                        h.Position = LocationCoord.FromDecimal(
                            double.Parse(e.GetAttribute("lat"), CultureInfo.InvariantCulture),
                            double.Parse(e.GetAttribute("lon"), CultureInfo.InvariantCulture));
                        db.Hotspots.Add(h);
                    }
                    return db;
                }
                catch (Exception)
                {
                    return null;
                }
            }

            public static int CompareVersions(string a, string b)
            {
                System.Version va, vb;
                if (System.Version.TryParse(a ?? string.Empty, out va) && System.Version.TryParse(b ?? string.Empty, out vb))
                    return va.CompareTo(vb);
                return string.CompareOrdinal(a, b);
            }
        }
    }
}
