using System;
using System.Collections.Generic;

namespace Welvetro.MSystemHlp.HSDB
{
    public static partial class HotspotDB
    {
        /// <summary>
        /// ISO country codes with their continent and German names.
        /// </summary>
        public static class CountryCodeMapping
        {
            class Country
            {
                public readonly string Code;
                public readonly Continents Continent;
                public readonly string NameDe;

                public Country(string code, Continents continent, string nameDe)
                {
                    Code = code;
                    Continent = continent;
                    NameDe = nameDe;
                }
            }

            static readonly Country[] _countries = new Country[]
            {
            new Country("AL", Continents.Europe, "Albanien"),
            new Country("AD", Continents.Europe, "Andorra"),
            new Country("AT", Continents.Europe, "Österreich"),
            new Country("BE", Continents.Europe, "Belgien"),
            new Country("BA", Continents.Europe, "Bosnien und Herzegowina"),
            new Country("BG", Continents.Europe, "Bulgarien"),
            new Country("HR", Continents.Europe, "Kroatien"),
            new Country("CY", Continents.Europe, "Zypern"),
            new Country("CZ", Continents.Europe, "Tschechien"),
            new Country("DK", Continents.Europe, "Dänemark"),
            new Country("EE", Continents.Europe, "Estland"),
            new Country("FI", Continents.Europe, "Finnland"),
            new Country("FR", Continents.Europe, "Frankreich"),
            new Country("DE", Continents.Europe, "Deutschland"),
            new Country("GR", Continents.Europe, "Griechenland"),
            new Country("HU", Continents.Europe, "Ungarn"),
            new Country("IS", Continents.Europe, "Island"),
            new Country("IE", Continents.Europe, "Irland"),
            new Country("IT", Continents.Europe, "Italien"),
            new Country("LV", Continents.Europe, "Lettland"),
            new Country("LI", Continents.Europe, "Liechtenstein"),
            new Country("LT", Continents.Europe, "Litauen"),
            new Country("LU", Continents.Europe, "Luxemburg"),
            new Country("MT", Continents.Europe, "Malta"),
            new Country("MC", Continents.Europe, "Monaco"),
            new Country("ME", Continents.Europe, "Montenegro"),
            new Country("NL", Continents.Europe, "Niederlande"),
            new Country("MK", Continents.Europe, "Nordmazedonien"),
            new Country("NO", Continents.Europe, "Norwegen"),
            new Country("PL", Continents.Europe, "Polen"),
            new Country("PT", Continents.Europe, "Portugal"),
            new Country("RO", Continents.Europe, "Rumänien"),
            new Country("SM", Continents.Europe, "San Marino"),
            new Country("RS", Continents.Europe, "Serbien"),
            new Country("SK", Continents.Europe, "Slowakei"),
            new Country("SI", Continents.Europe, "Slowenien"),
            new Country("ES", Continents.Europe, "Spanien"),
            new Country("SE", Continents.Europe, "Schweden"),
            new Country("CH", Continents.Europe, "Schweiz"),
            new Country("TR", Continents.Europe, "Türkei"),
            new Country("UA", Continents.Europe, "Ukraine"),
            new Country("GB", Continents.Europe, "Vereinigtes Königreich"),
            new Country("CN", Continents.Asia, "China"),
            new Country("IN", Continents.Asia, "Indien"),
            new Country("JP", Continents.Asia, "Japan"),
            new Country("KR", Continents.Asia, "Südkorea"),
            new Country("SG", Continents.Asia, "Singapur"),
            new Country("TH", Continents.Asia, "Thailand"),
            new Country("AE", Continents.Asia, "Vereinigte Arabische Emirate"),
            new Country("IL", Continents.Asia, "Israel"),
            new Country("EG", Continents.Africa, "Ägypten"),
            new Country("MA", Continents.Africa, "Marokko"),
            new Country("TN", Continents.Africa, "Tunesien"),
            new Country("ZA", Continents.Africa, "Südafrika"),
            new Country("KE", Continents.Africa, "Kenia"),
            new Country("US", Continents.NorthAmerica, "Vereinigte Staaten"),
            new Country("CA", Continents.NorthAmerica, "Kanada"),
            new Country("MX", Continents.NorthAmerica, "Mexiko"),
            new Country("BR", Continents.SouthAmerica, "Brasilien"),
            new Country("AR", Continents.SouthAmerica, "Argentinien"),
            new Country("CL", Continents.SouthAmerica, "Chile"),
            new Country("AU", Continents.Oceania, "Australien"),
            new Country("NZ", Continents.Oceania, "Neuseeland"),
            };

            public static Continents[] GetAllConts()
            {
                return (Continents[])Enum.GetValues(typeof(Continents));
            }

            public static string GetContNameForContDe(Continents continent)
            {
                switch (continent)
                {
                    case Continents.Europe: return "Europa";
                    case Continents.Asia: return "Asien";
                    case Continents.Africa: return "Afrika";
                    case Continents.NorthAmerica: return "Nordamerika";
                    case Continents.SouthAmerica: return "Südamerika";
                    default: return "Ozeanien";
                }
            }

            public static string[] GetAllCountryCodesForCont(Continents continent)
            {
                List<string> codes = new List<string>();
                foreach (Country c in _countries)
                    if (c.Continent == continent)
                        codes.Add(c.Code);
                return codes.ToArray();
            }

            /// <summary>
            /// The code itself for a code not in the table.
            /// </summary>
            public static string GetCountryNameForCountryCodeDe(string countryCode)
            {
                foreach (Country c in _countries)
                    if (string.Equals(c.Code, countryCode, StringComparison.OrdinalIgnoreCase))
                        return c.NameDe;
                return countryCode;
            }
        }
    }
}
