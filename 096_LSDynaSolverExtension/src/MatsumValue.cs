/*
 * Holds one parsed record of energies, momenta, rigid body velocities, hourglass energy and added
 * mass for one Id. Init fills the fields from a token list. GetValue returns one field by matching
 * a name against the string constants of LSDynaSolverExtension, and returns 0 for any name it does
 * not know.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension
{
    public struct MatsumValue : INodalValue
    {
        public long Id;
        public bool IsEmpty { get; set; }

        private double _inten;
        private double _kinen;
        private double _erodedIe;
        private double _erodedKe;
        private double _xMom;
        private double _yMom;
        private double _zMom;
        private double _xRbv;
        private double _yRbv;
        private double _zRbv;
        private double _hgeng;
        private double _addedMass;

        public double GetValue(string valueString)
        {
            if (valueString == LSDynaSolverExtension.ID_KineticEnergyString) return _kinen;
            if (valueString == LSDynaSolverExtension.ID_InternalEnergyString) return _inten;
            if (valueString == LSDynaSolverExtension.ID_HourglassEnergyString) return _hgeng;
            if (valueString == LSDynaSolverExtension.ID_ErodedKineticEnergyString) return _erodedKe;
            if (valueString == LSDynaSolverExtension.ID_ErodedInternalEnergyString) return _erodedIe;
            if (valueString == LSDynaSolverExtension.ID_XMoment) return _xMom;
            if (valueString == LSDynaSolverExtension.ID_YMoment) return _yMom;
            if (valueString == LSDynaSolverExtension.ID_ZMoment) return _zMom;
            if (valueString == LSDynaSolverExtension.ID_XRigidBodyVelocity) return _xRbv;
            if (valueString == LSDynaSolverExtension.ID_YRigidBodyVelocity) return _yRbv;
            if (valueString == LSDynaSolverExtension.ID_ZRigidBodyVelocity) return _zRbv;
            if (valueString == LSDynaSolverExtension.ID_AddedMass) return _addedMass;
            return 0.0;
        }

        /// <summary>
        /// Values are read only from odd positions: Id from 1, the eleven doubles from 3 through
        /// 23, and added mass from 25 when the list has at least 26 tokens.
        /// </summary>
        public void Init(List<string> strings)
        {
            // Parsing stops at the first bad token, so fields read before it keep their new values
            // and the rest keep their old ones. A FormatException is printed, and a list that is
            // too short is ignored silently.
            try
            {
                var info = System.Globalization.CultureInfo.InvariantCulture;
                Id = Convert.ToInt64(strings[1], info);
                _inten = Convert.ToDouble(strings[3], info);
                _kinen = Convert.ToDouble(strings[5], info);
                _erodedIe = Convert.ToDouble(strings[7], info);
                _erodedKe = Convert.ToDouble(strings[9], info);
                _xMom = Convert.ToDouble(strings[11], info);
                _yMom = Convert.ToDouble(strings[13], info);
                _zMom = Convert.ToDouble(strings[15], info);
                _xRbv = Convert.ToDouble(strings[17], info);
                _yRbv = Convert.ToDouble(strings[19], info);
                _zRbv = Convert.ToDouble(strings[21], info);
                _hgeng = Convert.ToDouble(strings[23], info);
                if (strings.Count > 25)
                {
                    _addedMass = Convert.ToDouble(strings[25], info);
                }
            }
            catch (FormatException e)
            {
                Console.WriteLine(e);
            }
            catch (ArgumentOutOfRangeException)
            {
            }

            // Set even when parsing stopped early, so a partly filled record is still marked as
            // holding data.
            IsEmpty = false;

        }
    }
}
