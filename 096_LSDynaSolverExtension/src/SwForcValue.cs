/*
 * Holds one parsed force record for one Id. Init reads the axial force, shear force, time and
 * failure value from a token list, and GetValue returns fields through the string constants of
 * LSDynaSolverExtension, with 0 for unknown names. Init catches nothing, so a short list or a bad
 * number throws to the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LSDynaSolverExtension
{
    public struct SwForcValue : INodalValue
    {
        public double _axialforce;
        public double _shearforce;
        public long Id;
        public double _failure;
        private double _rsltmoment;
        private double _length;
        private double _torsion;
        public double _time;
        public bool _failed;

        public double GetValue(string valueString)
        {
            if (valueString == LSDynaSolverExtension.ID_Axial_Force) return _axialforce;
            if (valueString == LSDynaSolverExtension.ID_Shear_Force) return _shearforce;
            if (valueString == LSDynaSolverExtension.ID_Failure) return _failure;
            if (valueString == LSDynaSolverExtension.ID_Resultant_Moment) return _rsltmoment;
            if (valueString == LSDynaSolverExtension.ID_Spotweld_Length) return _length;
            if (valueString == LSDynaSolverExtension.ID_Torsion) return _torsion;
            return 0.0;
        }

        public void Init(List<string> strings)
        {
            var info = CultureInfo.InvariantCulture;
            _axialforce = (Convert.ToDouble(strings[1], info));
            _shearforce = (Convert.ToDouble(strings[2], info));
            _time = (Convert.ToDouble(strings[3], info));
            var str = strings[4];
            int index = str.LastIndexOf('+');
            if (index > 0 && char.ToUpperInvariant(str[index - 1]) != 'E')
            {
                str = str.Insert(index, "E");
            }
            // Only a sign after the mantissa is rewritten; a leading minus sign or an existing E
            // is left as it is.
            int index2 = str.LastIndexOf('-');
            if (index2 > 0 && char.ToUpperInvariant(str[index2 - 1]) != 'E')
            {
                str = str.Insert(index2, "E");
            }
            // The literal word failure sets the failure value to 1 and marks the record failed
            // instead of being parsed as a number.
            if (str == "failure")
            {
                _failure = 1.0;
                _failed = true;
            }
            else
            {
                _failure = Convert.ToDouble(str, info);
            }
            // Token 5 decides where the Id sits: position 7 for constraint/weld and position 8 for
            // spotweld. Any other word leaves Id unchanged.
            var typeWord = strings[5];

            if (typeWord == "constraint/weld")
            {
                Id = Convert.ToInt32(strings[7], info);
                return;
            }
            
            if(typeWord == "spotweld")
            {
                Id = Convert.ToInt32(strings[8], info);
                return;
            }
        }
    }

    
}
