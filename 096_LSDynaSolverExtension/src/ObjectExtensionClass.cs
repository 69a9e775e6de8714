/*
 * Fits a value into a fixed-width field of width columns for the keyword writers. Text shorter
 * than the field is right-aligned with spaces. Longer strings are cut, longer integers go to
 * three-decimal scientific notation, and longer floating-point values try a sequence of
 * invariant-culture formats from most to least precise, taking the first that passes a length
 * test. When no format passes, or a too-long value is of any other type, KeyWordFormatException is
 * thrown, which the writers rethrow with the keyword attached.
 */
using System;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Math;
using Melmedex.Core.Units;





namespace LSDynaSolverExtension
{
    public static class ObjectExtensionClass
    {
        /// <summary>
        /// obj must not be null; the writers replace null with an empty string before calling.
        /// Example: 12 in a width of 10 gives eight spaces then 12.
        /// </summary>
        public static string SetWidth(this object obj, int width)
        {
            if (obj.ToString().Length < width)
            {
                return obj.ToString().PadLeft(width);
            }
            else
            {
                if (obj is string)
                {
                    // Over-long text keeps its first width characters: "ABCDEFGHIJK" in 10 columns
                    // becomes "ABCDEFGHIJ".
                    return obj.ToString().Substring(0, width);
                }
                else if (obj is int || obj is long)
                {
                    // An integer that fills the field exactly, such as a ten-digit id in ten
                    // columns, is written as it is.
                    if (obj.ToString().Length == width)
                        return obj.ToString();
                    // A longer integer is written as E3 in the invariant culture: 12345678901 in
                    // 10 columns becomes 1.235E+010, exactly ten characters. PadLeft never
                    // shortens, so a narrower field still gets those ten characters.
                    return System.Convert.ToInt64(obj).ToString("E3", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);
                }
                else if (obj is float || obj is double)
                {
                    // A boxed float is widened to double first because every later (double) cast
                    // would fail to unbox a float.
                    if (obj is float) obj = (double)(float)obj;
                    long intpart;
                    int sign = 0;
                    // Zero and negatives take the else branch, so the integer part is always
                    // rounded toward zero: -2.7 gives intpart -2 and sign 1, and -0.5 gives
                    // intpart 0 with sign 1.
                    if ((double)obj > 0)
                    {
                        // Underestimate intpart
                        intpart = (long)System.Math.Floor((double)obj);
                    }
                    else
                    {
                        // Overestimate intpart
                        intpart = (long)System.Math.Ceiling((double)obj);
                        sign = 1; // sign takes into account the '-' sign when we divide the field width (width) by the length of a number
                    }

                    // obj greater or equal to 1
                    if (intpart != 0)
                    {
                        // Handle string length of 16 and more (with width greater than 16)
                        if ((width - (intpart.ToString("E4", System.Globalization.CultureInfo.InvariantCulture).Length) - sign) >= 0)
                            return ((double)obj).ToString("E4", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);

                        // Reached when E4 did not fit. Each test measures intpart in a format, not
                        // the full value, and the first format that leaves room is applied to the
                        // value. Example: 123.456789 in 10 columns has intpart 123; E4 of 123 is
                        // 1.2300E+002, 11 characters, too long; G4 of 123 is 3 characters, so the
                        // result is "     123.5". For -123.456789, G4 of -123 is 4 characters,
                        // less sign 1 leaves 5, giving "    -123.5".
                        if ((width - (intpart.ToString("G4", System.Globalization.CultureInfo.InvariantCulture).Length) - sign) >= 0)
                            return ((double)obj).ToString("G4", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);
                        // Handle string of 15,14 and 13  checked
                        if ((width - (intpart.ToString("E3", System.Globalization.CultureInfo.InvariantCulture).Length) - sign) >= 0)
                            return ((double)obj).ToString("E3", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);

                        // checked
                        if ((width - (intpart.ToString("G3", System.Globalization.CultureInfo.InvariantCulture).Length) - sign) >= 0)
                            return ((double)obj).ToString("G3", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);

                        // Handle string of 12 and 11 checked
                        if ((width - (intpart.ToString("E2", System.Globalization.CultureInfo.InvariantCulture).Length) - sign) >= 0)
                            return ((double)obj).ToString("E2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);

                        // checked
                        if ((width - (intpart.ToString("G2", System.Globalization.CultureInfo.InvariantCulture).Length) - sign) >= 0)
                            return ((double)obj).ToString("G2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);

                        // Handle string of 10  checked
                        if ((width - (intpart.ToString("E1", System.Globalization.CultureInfo.InvariantCulture).Length) - sign) >= 0)
                            return ((double)obj).ToString("E1", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);
                        // checked
                        if ((width - (intpart.ToString("G1", System.Globalization.CultureInfo.InvariantCulture).Length) - sign) >= 0)
                            return ((double)obj).ToString("G1", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);
                    }

                    // obj is smaller than 1
                    if (intpart == 0)
                    {
                        // Handle string length of 16 and more (with width greater than 16)
                        if ((width - ((double)obj).ToString("G8", System.Globalization.CultureInfo.InvariantCulture).Length) > 0)
                            return ((double)obj).ToString("G8", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);
                        // checked
                        if ((width - ((double)obj).ToString("G7", System.Globalization.CultureInfo.InvariantCulture).Length) > 0)
                            return ((double)obj).ToString("G7", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);

                        // Handle string of 15,14 and 13  checked
                        if ((width - ((double)obj).ToString("G6", System.Globalization.CultureInfo.InvariantCulture).Length) > 0)
                            return ((double)obj).ToString("G6", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);
                        // checked
                        if ((width - ((double)obj).ToString("G5", System.Globalization.CultureInfo.InvariantCulture).Length) > 0)
                            return ((double)obj).ToString("G5", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);


                        // Handle string of 12,11.
                        if ((width - (intpart.ToString("E4", System.Globalization.CultureInfo.InvariantCulture).Length) - 1 - sign) > 0)
                            return ((double)obj).ToString("E4", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);

                        // checked
                        if ((width - (intpart.ToString("G4", System.Globalization.CultureInfo.InvariantCulture).Length) - 1 - sign) > 0 )
                            return ((double)obj).ToString("G4", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);

                        // Handle string of 10
                        if ((width - (intpart.ToString("E3", System.Globalization.CultureInfo.InvariantCulture).Length) - 1 - sign) > 0)
                            return ((double)obj).ToString("E3", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);
                        // checked
                        if ((width - (intpart.ToString("G3", System.Globalization.CultureInfo.InvariantCulture).Length) - 1 - sign) > 0)
                            return ((double)obj).ToString("G3", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);

                        // Handle string of 9
                        if ((width - (intpart.ToString("E2", System.Globalization.CultureInfo.InvariantCulture).Length) - 1 - sign) > 0)
                            return ((double)obj).ToString("E2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);
                        // checked
                        if ((width - (intpart.ToString("G2", System.Globalization.CultureInfo.InvariantCulture).Length) - 1 - sign) > 0)
                            return ((double)obj).ToString("G2", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);
			// Handle string of 8
			if ((width - (intpart.ToString("E1", System.Globalization.CultureInfo.InvariantCulture).Length) - 1 - sign) > 0)
			  return ((double)obj).ToString("E1", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);
                        // checked
                        if ((width - (intpart.ToString("G1", System.Globalization.CultureInfo.InvariantCulture).Length) - 1 - sign) > 0)
                            return ((double)obj).ToString("G1", System.Globalization.CultureInfo.InvariantCulture).PadLeft(width);

                    }

                    // Reached after every format failed its test. Values below 1 in magnitude
                    // first try G8 down to G5 of the full value, each needing at least one spare
                    // column, then E4 to G1 sized from intpart 0 plus one column, so E4 needs a
                    // width of at least 13. Example: 0.123456789 in 10 columns fails G8
                    // (0.12345679, 10 characters) and takes G7, " 0.1234568".
                    throw new KeyWordFormatException(obj);
                }
                else
                {
                    // Any other type, such as decimal or bool, throws whenever its text is at
                    // least width long, even when it fits exactly.
                    throw new KeyWordFormatException(obj);
                }

            }
        }
    }


}
