/*
 * Holds one parsed record for one Id. It is either translational, with displacement, velocity,
 * acceleration and coordinates along X, Y and Z, or rotational, with rotation, rotational velocity
 * and rotational acceleration. Init picks the kind from the token count and records it in
 * IsRotation. GetValue maps a name from the string constants of LSDynaSolverExtension to a
 * translational or position field, and returns 0 for any other name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LSDynaSolverExtension
{
    public struct NodoutValue : INodalValue
    {
        public long Id;
        private double _xDisp, _yDisp, _zDisp;
        private double _xVel, _yVel, _zVel;
        private double _xAccl, _yAccl, _zAccl;
        private double _xCoor, _yCoor, _zCoor;
        private double _xRot, _yRot, _zRot;
        private double _xRotVel, _yRotVel, _zRotVel;
        private double _xRotAccl, _yRotAccl, _zRotAccl;
        private bool _isrotation;

        public double GetValue(string valueString)
        {
            if (valueString == LSDynaSolverExtension.ID_XDisplacement) return _xDisp;
            if (valueString == LSDynaSolverExtension.ID_YDisplacement) return _yDisp;
            if (valueString == LSDynaSolverExtension.ID_ZDisplacement) return _zDisp;

            if (valueString == LSDynaSolverExtension.ID_XVelocity) return _xVel;
            if (valueString == LSDynaSolverExtension.ID_YVelocity) return _yVel;
            if (valueString == LSDynaSolverExtension.ID_ZVelocity) return _zVel;

            if (valueString == LSDynaSolverExtension.ID_XAcceleration) return _xAccl;
            if (valueString == LSDynaSolverExtension.ID_YAcceleration) return _yAccl;
            if (valueString == LSDynaSolverExtension.ID_ZAcceleration) return _zAccl;

            if (valueString == LSDynaSolverExtension.ID_XPosition) return _xCoor;
            if (valueString == LSDynaSolverExtension.ID_YPosition) return _yCoor;
            if (valueString == LSDynaSolverExtension.ID_ZPosition) return _zCoor;

            return 0.0;
        }

        public void Init(List<string> strings)
        {
            var info = CultureInfo.InvariantCulture;
            // Token 0 is always the Id. It is parsed outside the try, so a bad Id throws to the
            // caller instead of being caught.
            Id = Convert.ToInt64(strings[0], info);
            // An error stops parsing at the failing token, so earlier fields keep their new values
            // while later ones and _isrotation keep their old ones. A FormatException is printed,
            // and an index past the end is ignored silently.
            try
            {
                // More than 10 tokens means a translational record read from positions 1 to 12,
                // e.g. 13 tokens; 10 or fewer means a rotational record read from 1 to 9, e.g. 10
                // tokens. With 11 or 12 tokens the translational read runs past the end and stops
                // there, and _isrotation is not updated.
                if (strings.Count > 10)
                {
                    _xDisp = Convert.ToDouble(strings[1], info);
                    _yDisp = Convert.ToDouble(strings[2], info);
                    _zDisp = Convert.ToDouble(strings[3], info);

                    _xVel = Convert.ToDouble(strings[4], info);
                    _yVel = Convert.ToDouble(strings[5], info);
                    _zVel = Convert.ToDouble(strings[6], info);

                    _xAccl = Convert.ToDouble(strings[7], info);
                    _yAccl = Convert.ToDouble(strings[8], info);
                    _zAccl = Convert.ToDouble(strings[9], info);

                    _xCoor = Convert.ToDouble(strings[10], info);
                    _yCoor = Convert.ToDouble(strings[11], info);
                    _zCoor = Convert.ToDouble(strings[12], info);
                    _isrotation = false;
                }
                else
                {
                    _xRot = Convert.ToDouble(strings[1], info);
                    _yRot = Convert.ToDouble(strings[2], info);
                    _zRot = Convert.ToDouble(strings[3], info);

                    _xRotVel = Convert.ToDouble(strings[4], info);
                    _yRotVel = Convert.ToDouble(strings[5], info);
                    _zRotVel = Convert.ToDouble(strings[6], info);

                    _xRotAccl = Convert.ToDouble(strings[7], info);
                    _yRotAccl = Convert.ToDouble(strings[8], info);
                    _zRotAccl = Convert.ToDouble(strings[9], info);
                    _isrotation = true;
                }
            }
            catch (FormatException e)
            {
                Console.WriteLine(e);
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        public bool IsRotation => _isrotation;
    }
}
