/*
 * Describes one field of a text record layout by repeat count, type letter, width and decimal
 * places, and parses a comma-separated layout string such as "3f10.4,i5" into a list of these
 * descriptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace Melmedex.ExternalLoad.Core
{
    public class DataFormat
    {
        private int count;
        private int length;
        private int decPlaces;
        private char dataType = ' ';

        public DataFormat(int count, char dataType, int length, int decPlaces)
        {
            this.count = count;
            this.dataType = dataType;
            this.length = length;
            this.decPlaces = decPlaces;
        }

        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        public char DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        public int DecimalPlaces
        {
            get { return decPlaces; }
            set { decPlaces = value; }
        }

        /// <summary>
        /// Appends one DataFormat per comma-separated chunk to dataFormats and returns true. It
        /// returns false when a chunk has no type letter or a number fails to parse; entries added
        /// for earlier chunks stay in the list.
        /// </summary>
        internal static bool IsValidFormatString(string formatString, ref List<DataFormat> dataFormats)
        {
            try
            {
                string input = formatString;
                string[] chunks = input.Split(new char[] { ',' });
                char[] validTypes = new char[] { 'f', 'e', 'd', 'i', 'x', 'a' };

                foreach (string chunk in chunks)
                {
                    string data = chunk;
                    data = data.Trim();
                    int decPoint = data.IndexOf('.');
                    int index = -1;
                    // The type letter is the first of f, e, d, i, x, a, in that order and in
                    // either case, that occurs in the chunk; it is not necessarily the leftmost
                    // letter.
                    for (int i = 0; i < validTypes.Length; i++)
                    {
                        index = data.IndexOf(validTypes[i]);

                        if (index != -1)
                        {
                            break;
                        }

                        index = data.IndexOf(char.ToUpper(validTypes[i], CultureInfo.InvariantCulture));
                        if (index != -1)
                        {
                            break;
                        }
                    }

                    if (index == -1)
                    {
                        return false;
                    }

                    // Defaults apply when parts are missing: "i5" gives count 1 and width 5, and a
                    // bare "a" gives count 1, width 1 and no decimals.
                    DataFormat format = new DataFormat(1, ' ', 1, 0);
                    if (index != 0)
                    {
                        string ss = data.Substring(0, index);
                        format.Count = int.Parse(ss, (IFormatProvider)CultureInfo.CurrentCulture);
                    }

                    // For "3f10.4" the letter is at 1 and the point at 4, giving count 3, width 10
                    // and 4 decimal places. A point before the letter gives a negative substring
                    // length, which lands in the catch and returns false.
                    if (decPoint != -1)
                    {
                        string sLen = data.Substring(index + 1, decPoint - (index + 1));
                        format.Length = int.Parse(sLen, (IFormatProvider)CultureInfo.CurrentCulture);

                        string decPlaces = data.Substring(decPoint + 1, data.Length - (decPoint + 1));
                        format.DecimalPlaces = int.Parse(decPlaces, (IFormatProvider)CultureInfo.CurrentCulture);
                    }
                    else if (index + 1 < data.Length)
                    {
                        string sLen = data.Substring(index + 1, data.Length - (index + 1));
                        format.Length = int.Parse(sLen, (IFormatProvider)CultureInfo.CurrentCulture);
                    }

                    data = data.Substring(index, 1);
                    // Upper-case letters are stored in lower case, so 'F' and 'f' give the same
                    // type.
                    format.DataType = char.IsUpper(data[0]) ? char.ToLower(data[0], CultureInfo.InvariantCulture) : data[0];

                    dataFormats.Add(format);
                }

                foreach (DataFormat format in dataFormats)
                {
                    // Traces every entry in the list, including any the caller passed in.
                    string message = string.Format((IFormatProvider)CultureInfo.CurrentCulture, "Count = {0} DataType = '{1}' Length = {2} DecimalPlaces = {3}", new object[] { format.Count, format.DataType, format.Length, format.DecimalPlaces });
                    Trace.WriteLine(message);
                }

                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }
    }
}
