/*
 * Holds one rigid body record: coordinates, plus displacement, velocity and acceleration, each
 * with three translational and three rotational components. Init takes whole text lines rather
 * than tokens and finds the first line carrying each label. GetTokens then strips the label, and
 * the remaining numbers are parsed by position.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LSDynaSolverExtension
{
    public partial struct RbdoutValue : INodalValue
    {
        public long Id;
        public bool Global;
        public double XDisp;
        public double YDisp;
        public double ZDisp;
        public double XRotDisp;
        public double YRotDisp;
        public double ZRotDisp;
        public double XVel;
        public double YVel;
        public double ZVel;
        public double XRotVel;
        public double YRotVel;
        public double ZRotVel;
        public double XAccl;
        public double YAccl;
        public double ZAccl;
        public double XRotAccl;
        public double YRotAccl;
        public double ZRotAccl;
        public double XCoor;
        public double YCoor;
        public double ZCoor;

        /// <summary>
        /// The component named by the value string (displacement, velocity, acceleration or position along
        /// X, Y or Z); 0 for any other.
        /// </summary>
        public double GetValue(string valueString)
        {
            if (valueString == LSDynaSolverExtension.ID_XDisplacement) return XDisp;
            if (valueString == LSDynaSolverExtension.ID_YDisplacement) return YDisp;
            if (valueString == LSDynaSolverExtension.ID_ZDisplacement) return ZDisp;
            if (valueString == LSDynaSolverExtension.ID_XVelocity) return XVel;
            if (valueString == LSDynaSolverExtension.ID_YVelocity) return YVel;
            if (valueString == LSDynaSolverExtension.ID_ZVelocity) return ZVel;
            if (valueString == LSDynaSolverExtension.ID_XAcceleration) return XAccl;
            if (valueString == LSDynaSolverExtension.ID_YAcceleration) return YAccl;
            if (valueString == LSDynaSolverExtension.ID_ZAcceleration) return ZAccl;
            if (valueString == LSDynaSolverExtension.ID_XPosition) return XCoor;
            if (valueString == LSDynaSolverExtension.ID_YPosition) return YCoor;
            if (valueString == LSDynaSolverExtension.ID_ZPosition) return ZCoor;
            return 0.0;
        }

        public void Init(List<string> strings)
        {
            // List.Find returns the first matching line or null. A repeated label therefore uses
            // only its first line, and a missing label leaves that group of fields unchanged.
            var coordinatesLine = strings.Find(o => o.Contains("coordinates:"));
            var dispLine = strings.Find(o => o.Contains("displacements:"));
            var velLine = strings.Find(o => o.Contains("velocities:"));
            var acceLine = strings.Find(o => o.Contains("accelerations:"));
            var info = System.Globalization.CultureInfo.InvariantCulture;
            if (coordinatesLine != null)
            {
                // Coordinates need at least 3 numbers, and the other three groups need 6:
                // translational X, Y, Z, then rotational X, Y, Z. There is no catch, so a shorter
                // line throws ArgumentOutOfRangeException and a bad number throws FormatException,
                // and groups parsed earlier stay written.
                var tokens = GetTokens(coordinatesLine, "coordinates:");
            
                XCoor = Convert.ToDouble(tokens[0], info);
                YCoor = Convert.ToDouble(tokens[1], info);
                ZCoor = Convert.ToDouble(tokens[2], info);
            }

            if (dispLine != null)
            {
                var tokens = GetTokens(dispLine, "displacements:");
          
                XDisp = Convert.ToDouble(tokens[0], info);
                YDisp = Convert.ToDouble(tokens[1], info);
                ZDisp = Convert.ToDouble(tokens[2], info);
                XRotDisp = Convert.ToDouble(tokens[3], info);
                YRotDisp = Convert.ToDouble(tokens[4], info);
                ZRotDisp = Convert.ToDouble(tokens[5], info);
            }

            if (velLine != null)
            {
                var tokens = GetTokens(velLine, "velocities:");
     
                XVel = Convert.ToDouble(tokens[0], info);
                YVel = Convert.ToDouble(tokens[1], info);
                ZVel = Convert.ToDouble(tokens[2], info);
                XRotVel = Convert.ToDouble(tokens[3], info);
                YRotVel = Convert.ToDouble(tokens[4], info);
                ZRotVel = Convert.ToDouble(tokens[5], info);
            }

            if (acceLine != null)
            {
                var tokens = GetTokens(acceLine, "accelerations:");
             
                XAccl = Convert.ToDouble(tokens[0], info);
                YAccl = Convert.ToDouble(tokens[1], info);
                ZAccl = Convert.ToDouble(tokens[2], info);
                XRotAccl = Convert.ToDouble(tokens[3], info);
                YRotAccl = Convert.ToDouble(tokens[4], info);
                ZRotAccl = Convert.ToDouble(tokens[5], info);
            }
        }

        /// <summary>
        /// Returns the numbers left on a line once its label is removed, as strings in their
        /// original order.
        /// </summary>
        private static List<string> GetTokens(string coord, string coordinatesString)
        {
            // Replace removes every occurrence of the label, not only the first.
            string list = coord.Replace(coordinatesString, "");
            list = list.Trim();
            // Splitting on a single space gives empty entries wherever spaces repeat. Other
            // whitespace, such as tabs, stays inside the tokens.
            List<string> tokens = list.Split(' ').ToList();
            // For example, "  velocities:   1.5  0 2" trims to "1.5  0 2" and splits to 1.5, an
            // empty entry, 0 and 2; dropping the empty entry leaves 1.5, 0 and 2.
            tokens.RemoveAll(o => o == "");
            return tokens;
        }
    }
}
