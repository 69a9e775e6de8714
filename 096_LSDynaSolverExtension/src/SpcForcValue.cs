/*
 * Holds one node's constraint reaction record, parsed from a tokenized line with invariant
 * culture. Init takes the node id from token 0. A whole 'forces' token supplies x, y and z force
 * from tokens 5 to 7 and a set id from token 9, and marks the record as a force. A whole
 * 'moments=' token supplies the three moments from tokens 4 to 6 and the set id from token 8.
 * GetValue and the properties expose forces only, and moments have no accessor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LSDynaSolverExtension
{
    public struct SpcForcValue : INodalValue
    {
        public long Nodeid;
        private double _xforce;
        private double _yforce;
        private double _zforce;
        private long _setid;

        private double _xmoment;
        private double _ymoment;
        private double _zmoment;
        private bool _isforce;

        public double GetValue(string valueString)
        {
            if (valueString == LSDynaSolverExtension.ID_XAxis)
                return _xforce;
            if (valueString == LSDynaSolverExtension.ID_YAxis)
                return _yforce;
            if (valueString == LSDynaSolverExtension.ID_ZAxis)
                return _zforce;
            // Any id other than the three axes gives 0.
            return 0d;
        }

        public void Init(List<string> strings)
        {
            var numberFormatInfo = CultureInfo.InvariantCulture;
            Nodeid = Convert.ToInt64(strings[0], numberFormatInfo);
            // List.Contains matches whole tokens, not substrings, so the token must be exactly
            // 'forces'. If both tokens are present, the moment branch runs second and its set id
            // wins.
            if (strings.Contains("forces"))
            {
                _xforce = Convert.ToDouble(strings[5], numberFormatInfo);
                _yforce = Convert.ToDouble(strings[6], numberFormatInfo);
                _zforce = Convert.ToDouble(strings[7], numberFormatInfo);
                _setid = Convert.ToInt64(strings[9], numberFormatInfo);
                _isforce = true;
            }
            if (strings.Contains("moments="))
            {
                _xmoment = Convert.ToDouble(strings[4], numberFormatInfo);
                _ymoment = Convert.ToDouble(strings[5], numberFormatInfo);
                _zmoment = Convert.ToDouble(strings[6], numberFormatInfo);
                _setid = Convert.ToInt64(strings[8], numberFormatInfo);
            }
        }

        public bool IsForce
        {
            get { return _isforce; }
            internal set { _isforce = value; }
        }

        public double Xforce
        {
            get { return _xforce; }
            set { _xforce = value; }
        }

        public double Yforce
        {
            get { return _yforce; }
            set { _yforce = value; }
        }

        public double Zforce
        {
            get { return _zforce; }
            set { _zforce = value; }
        }
    }
}
