/*
 * Represents the linear elastic discrete-beam material keyword as a flat set of stiffness, damping
 * and force/moment fields. It has no Create method, so every value comes from whoever sets the
 * public properties; otherwise they stay 0 or null. A static type/name/width list and a
 * per-instance getter list describe the same 22 fields in the same order. ToString prints the
 * keyword name on its own line ahead of writeDyna's output.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatLinearElasticDiscreteBeam : Material, IKeyWord
    {
        #region overwrite dans la classe mere
        /// <summary>
        /// Returns the shared static layout built once by the static constructor, not a copy.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double ro { get; set; }
        /// <summary>
        /// The tk, rk, td and rd groups each hold three values whose suffixes r, s and t are kept
        /// in that order in both definition lists.
        /// </summary>
        public double tkr { get; set; }
        public double tks { get; set; }
        public double tkt { get; set; }
        public double rkr { get; set; }
        public double rks { get; set; }
        public double rkt { get; set; }
        public double tdr { get; set; }
        public double tds { get; set; }
        public double tdt { get; set; }
        public double rdr { get; set; }
        public double rds { get; set; }
        public double rdt { get; set; }
        /// <summary>
        /// The two string fields are nested between and after the numeric groups, so they take the
        /// slots that layout needs; they are null unless assigned.
        /// </summary>
        public string unused1 { get; set; }
        public double forc { get; set; }
        public double fos { get; set; }
        public double fot { get; set; }
        public double mor { get; set; }
        public double mos { get; set; }
        public double mot { get; set; }
        public string unused2 { get; set; }
        #endregion

        /// <summary>
        /// Starts empty; the Options setter replaces this list outright, so callers holding the old
        /// list no longer see updates.
        /// </summary>
        private List<string> _options = new List<string>();
        static readonly List<Tuple<Type, string, int>> Mydef;

        static MatLinearElasticDiscreteBeam()
        {
            // Widths add up to 240: fourteen fields of 10, a 20-wide string, six more fields of
            // 10, and a final 20-wide string. Any change must be mirrored in GetDefinition2 at the
            // same position.
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (Int64), "ID", 10),
                Tuple.Create(typeof (Double), "ro", 10),
                Tuple.Create(typeof (Double), "tkr", 10),
                Tuple.Create(typeof (Double), "tks", 10),
                Tuple.Create(typeof (Double), "tkt", 10),
                Tuple.Create(typeof (Double), "rkr", 10),
                Tuple.Create(typeof (Double), "rks", 10),
                Tuple.Create(typeof (Double), "rkt", 10),
                Tuple.Create(typeof (Double), "tdr", 10),
                Tuple.Create(typeof (Double), "tds", 10),
                Tuple.Create(typeof (Double), "tdt", 10),
                Tuple.Create(typeof (Double), "rdr", 10),
                Tuple.Create(typeof (Double), "rds", 10),
                Tuple.Create(typeof (Double), "rdt", 10),
                Tuple.Create(typeof (string), "unused1", 20),
                Tuple.Create(typeof (Double), "forc", 10),
                Tuple.Create(typeof (Double), "fos", 10),
                Tuple.Create(typeof (Double), "fot", 10),
                Tuple.Create(typeof (Double), "mor", 10),
                Tuple.Create(typeof (Double), "mos", 10),
                Tuple.Create(typeof (Double), "mot", 10),
                Tuple.Create(typeof (string), "unused2", 20)
            };

        }
        /// <summary>
        /// The single keyword name returned by Names; ToString repeats the same text literally
        /// instead of reading this list.
        /// </summary>
        private readonly List<string> _names = new List<string> { "*MAT_LINEAR_ELASTIC_DISCRETE_BEAM" };
        public List<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// Output is the header line followed by writeDyna's text.
        /// </summary>
        public override string  ToString()
        {
 	         return "*MAT_LINEAR_ELASTIC_DISCRETE_BEAM" + "\n" + this.writeDyna();
       }

        public List<string> Options { get { return _options; } set { _options = value; } }
        /// <summary>
        /// A new list and new lambdas are built on every call. Each lambda reads its property only
        /// when invoked, so it reflects values set after this list was created.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(  ()=> ID), "ID", 10),
                Tuple.Create(new Func<object>(  ()=> ro), "ro", 10),
                Tuple.Create(new Func<object>(  ()=> tkr), "tkr", 10),
                Tuple.Create(new Func<object>(  ()=> tks), "tks", 10),
                Tuple.Create(new Func<object>(  ()=> tkt), "tkt", 10),
                Tuple.Create(new Func<object>(  ()=> rkr), "rkr", 10),
                Tuple.Create(new Func<object>(  ()=> rks), "rks", 10),
                Tuple.Create(new Func<object>(  ()=> rkt), "rkt", 10),
                Tuple.Create(new Func<object>(  ()=> tdr), "tdr", 10),
                Tuple.Create(new Func<object>(  ()=> tds), "tds", 10),
                Tuple.Create(new Func<object>(  ()=> tdt), "tdt", 10),
                Tuple.Create(new Func<object>(  ()=> rdr), "rdr", 10),
                Tuple.Create(new Func<object>(  ()=> rds), "rds", 10),
                Tuple.Create(new Func<object>(  ()=> rdt), "rdt", 10),
                Tuple.Create(new Func<object>(  ()=> unused1), "unused1", 20),
                Tuple.Create(new Func<object>(  ()=> forc), "forc", 10),
                Tuple.Create(new Func<object>(  ()=> fos), "fos", 10),
                Tuple.Create(new Func<object>(  ()=> fot), "fot", 10),
                Tuple.Create(new Func<object>(  ()=> mor), "mor", 10),
                Tuple.Create(new Func<object>(  ()=> mos), "mos", 10),
                Tuple.Create(new Func<object>(  ()=> mot), "mot", 10),
                Tuple.Create(new Func<object>(  ()=> unused2), "unused2", 20)
            };
        }
    }
}
