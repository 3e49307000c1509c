using System.Collections.Generic;

namespace Welvetro.MSystemHlp.HSDB
{
    public static partial class HotspotDB
    {
        /// <summary>
        /// The header data of the loaded database.
        /// </summary>
        public static class HsdbIni
        {
            /// <summary>
            /// Country code to German country name, for every country the database covers.
            /// </summary>
            public static Dictionary<string, string> GetCompleteCountryCodeList()
            {
                Dictionary<string, string> list = new Dictionary<string, string>();
                Database db = Loaded;
                if (db != null)
                    foreach (string cc in db.Countries)
                        list[cc] = CountryCodeMapping.GetCountryNameForCountryCodeDe(cc);
                return list;
            }
        }
    }
}
