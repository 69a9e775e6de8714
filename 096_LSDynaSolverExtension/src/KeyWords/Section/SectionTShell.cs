using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Section
{
    /// <summary> Defines approximately constant stress solid elements for modeling thin shell structures. </summary>
    public class SectionTShell : Property,IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Three-line thick shell layout: ID and elform, then shrf, nip, propt and qr, then icomp
        /// and a ten-column placeholder.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            //line 1
            Tuple.Create(typeof(long), "ID", 10),
            Tuple.Create(typeof(long), "elform", 10),
            //line 2
            Tuple.Create(typeof(double), "shrf", 10),
            Tuple.Create(typeof(double), "nip", 10),
            Tuple.Create(typeof(double), "propt", 10),
            Tuple.Create(typeof(double), "qr", 10),
            //line 3
            Tuple.Create(typeof(long), "icomp", 10),
            Tuple.Create(typeof(string), "unused1", 10)
        };

        /// <summary>
        /// Returns the shared static layout.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;
        // Line1
        /// <summary> Section ID. A unique number must be specified. SID is referenced on the PART card. In previous versions PID was used by the PART cards and SID was used here. </summary> 
        public long id { get; set; }

        /// <summary> Element formulation: Thick shell formulations may be applied to solid elements. </summary> 
        public long elform { get; set; }

        // Line2
        /// <summary> Shear correction factor is used for Mindlin shells (ELFORM=5,16). See also *CONTROL_SHELL. </summary> 
        public double shrf { get; set; }

        /// <summary> Number of through thickness integration points for deformation, related to the materials¡¯ yield surface definition with ELFORM=2,3,4,16 or number of thickness layers with ELFORM=20-25. NIP cannot exceed 1 when ELFORM=25). </summary>
        public double nip { get; set; }

        /// <summary> Element property options: PROPT (*) LT.0: A user defined element property function. See Remarks 1, 2 and 4 in Section 15 of the Theory Manual and *USER_INTERFACE_CONTROL. </summary> 
        public double propt { get; set; }

        /// <summary> Quadrature-rule for full integration points(NIP= 2 over the thickness may be used for 4 node element formulation to integrate the bending stiffness accurately when membrane and bending effects are non-negligible; see also the next bullet): </summary>
        public double qr { get; set; }

        // Line3
        /// <summary> Constitutive model composition method. Must be set ICOMP=1 for MAT_COMPOSITE_LAYUP and ICOMP=0 for all other. </summary> 
        public long icomp { get; set; }

        /// <summary>
        /// Placeholder after icomp on line 3.
        /// </summary>
        public string unused1 { get; set; }

        /// <summary>
        /// Keyword header followed by the field text.
        /// </summary>
        public override string ToString() => $"*SECTION_TSHELL\n{this.writeDyna()}";

        #region KeyWord implementation

        public List<string> Names => _names;

        /// <summary>
        /// Getters for all fields; order and widths must match Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
            new List<Tuple<Func<object>, string, int>>
                               {
                // line1
                Tuple.Create<Func<object>, string, int>(()=>ID, "ID", 10),
                        Tuple.Create<Func<object>, string, int>(()=>elform, "elform", 10),
                        // line2
                Tuple.Create<Func<object>, string, int>(()=>shrf, "shrf", 10),
                        Tuple.Create<Func<object>, string, int>(()=>nip, "nip", 10),
                        Tuple.Create<Func<object>, string, int>(()=>propt, "propt", 10),
                        Tuple.Create<Func<object>, string, int>(()=>qr, "qr", 10),
                        // line3
                Tuple.Create<Func<object>, string, int>(()=>icomp, "icomp", 10),
                        Tuple.Create<Func<object>, string, int>(()=>unused1, "unused1", 10)
        };

        /// <summary>
        /// Keyword options; starts empty rather than null.
        /// </summary>
        private List<string> _options = new List<string>();
        public List<string> Options
        {
            get => _options;
            set => _options = value;
        }
        private readonly List<string> _names = new List<string> { $"*SECTION_TSHELL" };
        #endregion //KeyWord implementation

    }
}
