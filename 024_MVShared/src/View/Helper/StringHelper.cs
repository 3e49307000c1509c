using System;

namespace MVShared.View.Helper
{
    public class StringHelper
    {
        /// <summary>
        /// Replaces the line breaks in the text with single spaces and drops empty lines.
        /// </summary>
        public static object CoerceText(string text)
        {
            if (String.IsNullOrEmpty(text))
                return text;

            // Splits only on Environment.NewLine. With "\r\n", "a\r\n\r\nb" becomes "a b", while a
            // bare "\n" is kept.
            string[] words = text.Split(new string[]{Environment.NewLine},StringSplitOptions.RemoveEmptyEntries);
            return String.Join(" ", words);
        }
    }
}
