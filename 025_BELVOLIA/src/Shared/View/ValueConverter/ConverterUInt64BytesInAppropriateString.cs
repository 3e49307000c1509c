/*
 * Formats a UInt64 byte count as text in the largest of GB, MB, KB or bytes that the value
 * exceeds, using resource strings for the units and format. Anything other than a UInt64 converted
 * to string gives null, and converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace BELVOLIA.Shared.View.ValueConverter
{
    internal class ConverterUInt64BytesInAppropriateString : IValueConverter
    {
        private const Int32 scale = 1024;

        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (value == null) return null;

            // The value must be boxed as exactly UInt64, and the target type must be string.
            if (value.GetType().Equals(typeof(UInt64)))
        {
            if (targetType.Equals(typeof(string))) { }
            else { return null; }
        }
            else { return null; }

        UInt64 valueUInt64 = (UInt64)value;

        String[] orders = new String[] { Welvetro.MSystemHlp.Library.Res.TGByte, Welvetro.MSystemHlp.Library.Res.TMByte, Welvetro.MSystemHlp.Library.Res.TKByte, Welvetro.MSystemHlp.Library.Res.TBytes };
        // With four units, max starts at 1024^3 = 1073741824 and is divided by 1024 after each
        // unit. Values of 1024^4 and above are still shown in GB.
        UInt64 max = (UInt64)Math.Pow(ConverterUInt64BytesInAppropriateString.scale, orders.Length - 1);

        foreach (String order in orders)
        {
            // The test is strictly greater. Example: 1536 fails against 1024^3 and 1024^2, then
            // passes against 1024 and shows 1.5 in TKByte. Exactly 1024 shows as 1024 in TBytes.
            if (valueUInt64 > max) { return (String.Format(Welvetro.MSystemHlp.Library.Res.TByteFormat, decimal.Divide((decimal)valueUInt64, (decimal)max), order)); }
            max /= ConverterUInt64BytesInAppropriateString.scale;
        }
        // Reached only for 0 and 1, since neither is greater than the last max of 1.
        return Welvetro.MSystemHlp.Library.Res.TNotAvailable;
        }

        public object ConvertBack(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
