using System;

namespace Welvetro.MSystemHlp.HSDB
{
    /// <summary>
    /// A position in degrees, minutes and seconds of latitude (north positive) and longitude
    /// (east positive); all zero means no position.
    /// </summary>
    public class LocationCoord
    {
        public LocationCoord(int latDegrees, int latMinutes, int latSeconds, int lonDegrees, int lonMinutes, int lonSeconds)
        {
            LatDegrees = latDegrees;
            LatMinutes = latMinutes;
            LatSeconds = latSeconds;
            LonDegrees = lonDegrees;
            LonMinutes = lonMinutes;
            LonSeconds = lonSeconds;
        }

        public int LatDegrees { get; private set; }
        public int LatMinutes { get; private set; }
        public int LatSeconds { get; private set; }
        public int LonDegrees { get; private set; }
        public int LonMinutes { get; private set; }
        public int LonSeconds { get; private set; }

        public bool ContainsValidCoords()
        {
            bool zero = LatDegrees == 0 && LatMinutes == 0 && LatSeconds == 0 && LonDegrees == 0 && LonMinutes == 0 && LonSeconds == 0;
            return !zero && Math.Abs(Latitude) <= 90 && Math.Abs(Longitude) <= 180
                && LatMinutes >= 0 && LatMinutes < 60 && LatSeconds >= 0 && LatSeconds < 60
                && LonMinutes >= 0 && LonMinutes < 60 && LonSeconds >= 0 && LonSeconds < 60;
        }

        internal double Latitude
        {
            get { return ToDecimal(LatDegrees, LatMinutes, LatSeconds); }
        }

        internal double Longitude
        {
            get { return ToDecimal(LonDegrees, LonMinutes, LonSeconds); }
        }

        static double ToDecimal(int degrees, int minutes, int seconds)
        {
            double value = Math.Abs(degrees) + minutes / 60.0 + seconds / 3600.0;
            return degrees < 0 ? -value : value;
        }

        internal static LocationCoord FromDecimal(double latitude, double longitude)
        {
            int[] lat = ToDms(latitude), lon = ToDms(longitude);
            return new LocationCoord(lat[0], lat[1], lat[2], lon[0], lon[1], lon[2]);
        }

        static int[] ToDms(double value)
        {
            int totalSeconds = (int)Math.Round(Math.Abs(value) * 3600);
            int degrees = totalSeconds / 3600;
            return new int[] { value < 0 ? -degrees : degrees, totalSeconds / 60 % 60, totalSeconds % 60 };
        }

        /// <summary>
        /// Great-circle distance in kilometres.
        /// </summary>
        internal double DistanceKm(LocationCoord other)
        {
            const double R = 6371.0;
            double lat1 = Latitude * Math.PI / 180, lat2 = other.Latitude * Math.PI / 180;
            double dLat = lat2 - lat1, dLon = (other.Longitude - Longitude) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2 * R * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }
    }
}
