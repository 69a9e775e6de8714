/*
 * Describes one erosion card as a fixed-width record. A static layout list gives each field's
 * type, name and width, and a second list pairs the same names and widths with getters that read
 * the live property values. Both lists run in the same order, so entry i of one matches entry i of
 * the other, and code that writes or reads the card can walk them side by side. ToString puts the
 * keyword line in front of the text that writeDyna builds from this instance.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    /// <summary>
    /// Wraps one *MAT_ADD_EROSION card: the failure criteria added to the material of the same id. Its two
    /// lines are MID, EXCL, MXPRES, MNEPS, EFFEPS, VOLEPS, NUMFIP, NCS and MNPRES, SIGP1, SIGVM, MXEPS, EPSSH,
    /// SIGTH, IMPULSE, FAILTM; a criterion left at 0 is not applied.
    /// </summary>
    public class MatAddErosion : FEM.Material, IKeyWordSubset
    {
        /// <summary>
        /// NUMFIP and NCS start at 1, while every other criterion and EXCL stay at the double
        /// default of 0.
        /// </summary>
        public MatAddErosion()
        {
            numfip = 1;
            ncs = 1;
        }

        /// <summary>
        /// The header line carries no options, and the card body starts on the next line.
        /// </summary>
        public override string ToString() => "*MAT_ADD_EROSION\n" + this.writeDyna();

        /// <summary>
        /// Field order here must match GetDefinition2: two lines of 8 fields, each 10 wide.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;

        /// <summary>
        /// Every instance shares this one list, and GetDefinition returns the list itself, so a
        /// change to it alters the layout for all cards. Sixteen fields of width 10 make 160
        /// columns, which split after NCS into two 80-column lines.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof(long), "ID", 10),
            Tuple.Create(typeof(double), "excl", 10),
            Tuple.Create(typeof(double), "mxpres", 10),
            Tuple.Create(typeof(double), "mneps", 10),
            Tuple.Create(typeof(double), "effeps", 10),
            Tuple.Create(typeof(double), "voleps", 10),
            Tuple.Create(typeof(double), "numfip", 10),
            Tuple.Create(typeof(double), "ncs", 10),
            Tuple.Create(typeof(double), "mnpres", 10),
            Tuple.Create(typeof(double), "sigp1", 10),
            Tuple.Create(typeof(double), "sigvm", 10),
            Tuple.Create(typeof(double), "mxeps", 10),
            Tuple.Create(typeof(double), "epssh", 10),
            Tuple.Create(typeof(double), "sigth", 10),
            Tuple.Create(typeof(double), "impulse", 10),
            Tuple.Create(typeof(double), "failtm", 10),
        };

        /// <summary>
        /// Each call builds fresh lambdas that capture this instance, so a value is read when its
        /// getter runs, not when the list is built. ID is the inherited material id.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
            new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<Object>, string, int>(() => ID, "ID", 10),
                Tuple.Create<Func<Object>, string, int>(() => excl, "excl", 10),
                Tuple.Create<Func<Object>, string, int>(() => mxpres, "mxpres", 10),
                Tuple.Create<Func<Object>, string, int>(() => mneps, "mneps", 10),
                Tuple.Create<Func<Object>, string, int>(() => effeps, "effeps", 10),
                Tuple.Create<Func<Object>, string, int>(() => voleps, "voleps", 10),
                Tuple.Create<Func<Object>, string, int>(() => numfip, "numfip", 10),
                Tuple.Create<Func<Object>, string, int>(() => ncs, "ncs", 10),
                Tuple.Create<Func<Object>, string, int>(() => mnpres, "mnpres", 10),
                Tuple.Create<Func<Object>, string, int>(() => sigp1, "sigp1", 10),
                Tuple.Create<Func<Object>, string, int>(() => sigvm, "sigvm", 10),
                Tuple.Create<Func<Object>, string, int>(() => mxeps, "mxeps", 10),
                Tuple.Create<Func<Object>, string, int>(() => epssh, "epssh", 10),
                Tuple.Create<Func<Object>, string, int>(() => sigth, "sigth", 10),
                Tuple.Create<Func<Object>, string, int>(() => impulse, "impulse", 10),
                Tuple.Create<Func<Object>, string, int>(() => failtm, "failtm", 10),
            };

        /// <summary>
        /// The criteria, NUMFIP and NCS are all doubles, matching the typeof(double) entries in
        /// Mydef.
        /// </summary>
        public double excl { get; set; }
        public double mxpres { get; set; }
        public double mneps { get; set; }
        public double effeps { get; set; }
        public double voleps { get; set; }
        public double numfip { get; set; }
        public double ncs { get; set; }
        public double mnpres { get; set; }
        public double sigp1 { get; set; }
        public double sigvm { get; set; }
        public double mxeps { get; set; }
        public double epssh { get; set; }
        public double sigth { get; set; }
        public double impulse { get; set; }
        public double failtm { get; set; }
    }
}
