/*
 * Holds one parsed row of contact force output. Init reads an Id, a time, three force components
 * and further values from a split line, and GetValue returns one force component or their
 * magnitude by its identifier string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LSDynaSolverExtension
{
    public struct RcForcValue : INodalValue
    {
        public double Time;
        public long Id;
        private double _x;
        private double _y;
        private double _z;
        private double _mass;
        private double _mx;
        private double _my;
        private double _mz;

        public bool Master;

        public double GetValue(string valueString)
        {
            if (valueString == LSDynaSolverExtension.ID_XAxis)
                return _x;
            if (valueString == LSDynaSolverExtension.ID_YAxis)
                return _y;
            if (valueString == LSDynaSolverExtension.ID_ZAxis)
                return _z;
            // The resultant is the Euclidean magnitude, so forces of 3, 4 and 0 give 5.
            if (valueString == LSDynaSolverExtension.ID_Resultant)
                return Math.Sqrt(_x * _x + _y * _y + _z * _z);
            // Any other identifier yields 0.
            return 0d;
        }

        /// <summary>
        /// Values sit at odd positions after their labels, for example Id at 1, time at 3 and
        /// forces at 5, 7 and 9. Any row that is not a slave row counts as master.
        /// </summary>
        public void Init(List<string> strings)
        {
            // If a row is too short for index 17, parsing stops at the first missing token and
            // keeps the fields read before it. A token that is not a number is logged, and parsing
            // also stops there.
            try
            {
                Master = strings[0] != LSDynaSolverExtension.ID_Slave;
                // The invariant culture means a decimal point is expected, whatever the machine
                // locale.
                var numberFormatInfo = CultureInfo.InvariantCulture;
                Id = Convert.ToInt64(strings[1], numberFormatInfo);
                Time = Convert.ToDouble(strings[3], numberFormatInfo);
                _x = Convert.ToDouble(strings[5], numberFormatInfo);
                _y = Convert.ToDouble(strings[7], numberFormatInfo);
                _z = Convert.ToDouble(strings[9], numberFormatInfo);
                _mass = Convert.ToDouble(strings[11], numberFormatInfo);
                _mx = Convert.ToDouble(strings[13], numberFormatInfo);
                _my = Convert.ToDouble(strings[15], numberFormatInfo);
                _mz = Convert.ToDouble(strings[17], numberFormatInfo);
            }
            catch (FormatException e)
            {
                Console.WriteLine(e);
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }
    }

}
