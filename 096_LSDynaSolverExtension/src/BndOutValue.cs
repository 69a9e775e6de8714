/*
 * Holds one node's boundary output record. Init parses a tokenized line with invariant culture:
 * the node id comes from token 0, and the x, y and z force and the energy come from tokens 2, 4, 6
 * and 8. GetValue returns one of those four by component id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LSDynaSolverExtension
{
    public struct BndOutValue : INodalValue

    {
        public long Nodeid;
        private double _xforce;
        private double _yforce;
        private double _zforce;
        private double _energy;

        public double GetValue(string valueString)
        {
            if (valueString == LSDynaSolverExtension.ID_XAxis)
                return _xforce;
            if (valueString == LSDynaSolverExtension.ID_YAxis)
                return _yforce;
            if (valueString == LSDynaSolverExtension.ID_ZAxis)
                return _zforce;
            if (valueString == LSDynaSolverExtension.ID_Energy)
                return _energy;
            // Any id other than the three axes and energy yields 0 rather than an error.
            return 0d;
        }

        public void Init(List<string> strings)
        {
            var numberFormatInfo = CultureInfo.InvariantCulture;
            Nodeid = Convert.ToInt64(strings[0], numberFormatInfo);
            _xforce = Convert.ToDouble(strings[2], numberFormatInfo);
            _yforce = Convert.ToDouble(strings[4], numberFormatInfo);
            _zforce = Convert.ToDouble(strings[6], numberFormatInfo);
            _energy = Convert.ToDouble(strings[8], numberFormatInfo);
        }
    }
}
