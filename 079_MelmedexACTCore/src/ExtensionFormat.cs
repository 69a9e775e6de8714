using System;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// static class representing extension format 
    /// </summary>
    public static class ExtensionFormat
    {
        /// <summary>
        /// xml value associated to scripted extension format
        /// </summary>
        public static string Scripted = "xml";

        /// <summary>
        /// wbex value associated to binary extension format
        /// </summary>
        public static string Binary = "wbex";

        /// <summary>
        /// Gets from string.
        /// </summary>
        /// <param name="value">The value.</param>
        public static string GetFromString(string value)
        {
            // Display names map to file extensions, ignoring case. "scripted" gives "xml" and
            // "BINARY" gives "wbex"; null or any other text gives null. The literals here are
            // returned directly and do not read the writable Scripted and Binary fields.
            if(value == null)
            {
                return null;
            }
            if (value.Equals("Scripted", StringComparison.InvariantCultureIgnoreCase))
            {
                return "xml";
            }
            if (value.Equals("Binary", StringComparison.InvariantCultureIgnoreCase))
            {
                return "wbex";
            }
            return null;
        }
    }

}
