/*
 * Holds a cross-section whose type is set once by the constructor and cannot change afterwards,
 * plus freely settable values D1 to D6, sref and tref that start at zero.
 */
using System;

namespace LSDynaSolverExtension.FEM
{
    public class CrossSection
    {
        private readonly CrossSectionType _type;
        public CrossSectionType Type
        {
            get { return _type; }
        }
        public double D1 { get; set; }
        public double D2 { get; set; }
        public double D3 { get; set; }
        public double D4 { get; set; }
        public double D5 { get; set; }
        public double D6 { get; set; }
        public double sref { get; set; }
        public double tref { get; set; }
        public CrossSection(CrossSectionType type)
        {
            _type = type;
        }
    }
}
