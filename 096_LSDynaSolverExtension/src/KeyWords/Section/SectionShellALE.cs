using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Section
{
    /// <summary>
    /// Section card for fluid-coupled shells, written as four lines of fixed-width fields under the
    /// *SECTION_SHELL_ALE keyword.
    /// </summary>
    public class SectionShellALE : Property, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Field layout of the card: each entry gives the value type, field name and column width.
        /// Order here is the order fields appear in the deck, so it must stay in step with
        /// GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>> {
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
                Tuple.Create(typeof(long), "setyp", 10),
                Tuple.Create(typeof(double), "t1", 10),
                Tuple.Create(typeof(double), "t2", 10),
                Tuple.Create(typeof(double), "t3", 10),
                Tuple.Create(typeof(double), "t4", 10),
                Tuple.Create(typeof(double), "nloc", 10),
                Tuple.Create(typeof(double), "marea", 10),
                Tuple.Create(typeof(string), "unused", 20),
                //line 4
                Tuple.Create(typeof(double), "afac", 10),
                Tuple.Create(typeof(double), "bfac", 10),
                Tuple.Create(typeof(double), "cfac", 10),
                Tuple.Create(typeof(double), "dfac", 10),
                Tuple.Create(typeof(double), "efac", 10),
                Tuple.Create(typeof(double), "start", 10),
                Tuple.Create(typeof(double), "end", 10),
                Tuple.Create(typeof(double), "aafac", 10)
            };
        /// <summary>
        /// Returns the shared static layout; callers get the same list instance, so changing it
        /// affects every SectionShellALE.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition() { return Mydef; }
        // Line 1
        /// <summary> Section ID. A unique number must be specified. SID is referenced on the PART card. In previous versions PID was used by the PART cards and SID was used here. </summary> 
        public long id { get; set; }

        /// <summary> Element formulation: </summary>
        public long elform { get; set; }

        // Line 2
        /// <summary> Shear correction factor is used for Mindlin shells (ELFORM=5,16). See also *CONTROL_SHELL. </summary> 
        public double shrf { get; set; }

        /// <summary> Number of through thickness integration points for deformation, related to the materials¡¯ yield surface definition with ELFORM=2,3,4,16 or number of thickness layers with ELFORM=20-25. NIP cannot exceed 1 when ELFORM=25). </summary>
        public double nip { get; set; }

        /// <summary> Element property options: PROPT (*) LT.0: A user defined element property function. See Remarks 1, 2 and 4 in Section 15 of the Theory Manual and *USER_INTERFACE_CONTROL. </summary> 
        public double propt { get; set; }

        /// <summary> Quadrature-rule for full integration points(NIP= 2 over the thickness may be used for 4 node element formulation to integrate the bending stiffness accurately when membrane and bending effects are non-negligible; see also the next bullet): </summary>
        public double qr { get; set; }

        // Line 3
        /// <summary> Constitutive model composition method. Must be set ICOMP=1 for MAT_COMPOSITE_LAYUP and ICOMP=0 for all other. </summary> 
        public long icomp { get; set; }

        /// <summary> Shell type for applying default thickness offset parameters </summary>
        public long setyp { get; set; }

        /// <summary> Shell formulation projection option: Nodal thickness for nodes 1 through 4, respectively. Set any thickness value (e.g. set to 0) if not used. See also Remark 6, 5, 4 and 3. </summary>
        public double t1 { get; set; }

        /// <summary>
        /// Nodal thickness at node 2; same rules as t1.
        /// </summary>
        public double t2 { get; set; }

        /// <summary>
        /// Nodal thickness at node 3; same rules as t1.
        /// </summary>
        public double t3 { get; set; }

        /// <summary>
        /// Nodal thickness at node 4; same rules as t1.
        /// </summary>
        public double t4 { get; set; }

        /// <summary> Thickness normalization, see *ALE_INITIAL_THICKNESS: </summary>
        public double nloc { get; set; }

        /// <summary> Defines the area marker for the shell in *ALE_MULTI_MATERIAL_GROUPs, </summary>
        public double marea { get; set; }

        /// <summary>
        /// Placeholder that fills the last 20 columns of line 3, so line 3 totals 8 x 10 + 20 = 100
        /// columns.
        /// </summary>
        public string unused { get; set; }

        // Line 4
        public double afac { get; set; }

        /// <summary>
        /// Line 4 factors bfac through efac follow afac in ten-column fields.
        /// </summary>
        public double bfac { get; set; }

        public double cfac { get; set; }

        public double dfac { get; set; }

        public double efac { get; set; }

        /// <summary>
        /// Start and end values of line 4, each ten columns wide.
        /// </summary>
        public double start { get; set; }

        public double end { get; set; }

        /// <summary>
        /// Last field of line 4; eight ten-column fields give 80 columns.
        /// </summary>
        public double aafac { get; set; }


        /// <summary>
        /// Keyword header is written first, then the field text from writeDyna on the following
        /// lines.
        /// </summary>
        public override string ToString() => $"*SECTION_SHELL_ALE\n{this.writeDyna()}";
        #region KeyWord implementation

        /// <summary>
        /// Keyword names this card answers to; only *SECTION_SHELL_ALE.
        /// </summary>
        public List<string> Names => _names;

        /// <summary>
        /// Getters that read the current property values when the card is written. Names, widths
        /// and order must match Mydef entry for entry, or values land in the wrong columns.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
            new List<Tuple<Func<object>, string, int>>
                                   {
                //line 1
                Tuple.Create<Func<object>, string, int>(()=>ID, "ID", 10),
                Tuple.Create<Func<object>, string, int>(()=>elform, "elform", 10),
                //line 2
                Tuple.Create<Func<object>, string, int>(()=>shrf, "shrf", 10),
                Tuple.Create<Func<object>, string, int>(()=>nip, "nip", 10),
                Tuple.Create<Func<object>, string, int>(()=>propt, "propt", 10), 
                Tuple.Create<Func<object>, string, int>(()=>qr, "qr", 10),
                //line 3
                Tuple.Create<Func<object>, string, int>(()=>icomp, "icomp", 10),
                Tuple.Create<Func<object>, string, int>(()=>setyp, "setyp", 10),
                Tuple.Create<Func<object>, string, int>(()=>t1, "t1", 10),
                Tuple.Create<Func<object>, string, int>(()=>t2, "t2", 10),
                Tuple.Create<Func<object>, string, int>(()=>t3, "t3", 10),
                Tuple.Create<Func<object>, string, int>(()=>t4, "t4", 10),
                Tuple.Create<Func<object>, string, int>(()=>nloc, "nloc", 10),
                Tuple.Create<Func<object>, string, int>(()=>marea, "marea", 10),
                Tuple.Create<Func<object>, string, int>(()=>unused, "unused", 20),
                //line 4
                Tuple.Create<Func<object>, string, int>(()=>afac, "afac", 10),
                Tuple.Create<Func<object>, string, int>(()=>bfac, "bfac", 10),
                Tuple.Create<Func<object>, string, int>(()=>cfac, "cfac", 10),
                Tuple.Create<Func<object>, string, int>(()=>dfac, "dfac", 10),
                Tuple.Create<Func<object>, string, int>(()=>efac, "efac", 10),
                Tuple.Create<Func<object>, string, int>(()=>start, "start", 10),
                Tuple.Create<Func<object>, string, int>(()=>end, "end", 10),
                Tuple.Create<Func<object>, string, int>(()=>aafac, "aafac", 10)};

        /// <summary>
        /// Keyword options attached to this card; starts empty rather than null.
        /// </summary>
        private List<string> _options = new List<string>();
        public List<string> Options
        {
            get => _options;
            set => _options = value;
        }
        /// <summary>
        /// Single keyword name kept per instance and exposed through Names.
        /// </summary>
        private readonly List<string> _names = new List<string> { "*SECTION_SHELL_ALE" };

        #endregion //KeyWord implementation
    }
}
