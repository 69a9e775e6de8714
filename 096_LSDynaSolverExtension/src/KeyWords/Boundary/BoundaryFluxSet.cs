/*
 * Holds the fields of a *BOUNDARY_FLUX_SET entry and writes them as keyword text. The static Mydef
 * table fixes each field's type, name and width. GetDefinition2 repeats the same names and widths
 * in the same order, with closures that read the current property values. ToString emits the fixed
 * header line followed by whatever KeyWordExtensionMethodClass.writeDyna produces for this object.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Boundary
{
    public class BoundaryFluxSet : FEM.Boundary, IComplexKeyWord
    {
        private List<string> _options = new List<string>();
        private string _mainoption = "SET";
        private readonly List<string> _names = new List<string>(new[] { "*BOUNDARY_FLUX_SET" });


        /// <summary>
        /// Widths sum to 80 over ssid and unused1 (10 + 70) and again over the other eight entries
        /// (10 × 7 + 10). This gives one 80-column group each, with the four double multipliers
        /// mlc1 to mlc4 sitting between lcid and loc.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(Int64), "ssid",    10),
                Tuple.Create(typeof(string), "unused1", 70),
                Tuple.Create(typeof(Int64), "lcid",    10),
                Tuple.Create(typeof(double), "mlc1",     10),
                Tuple.Create(typeof(double), "mlc2",     10),
                Tuple.Create(typeof(double), "mlc3",     10),
                Tuple.Create(typeof(double), "mlc4",     10),
                Tuple.Create(typeof(Int64), "loc",      10),
                Tuple.Create(typeof(Int64), "nhisv",    10),
                Tuple.Create(typeof(string), "unused2", 10)
            };
        public Int64 ssid { get; set; }
        public string unused1 { get; set; }
        public Int64 lcid { get; set; }
        public double mlc1 { get; set; }
        public double mlc2 { get; set; }
        public double mlc3 { get; set; }
        public double mlc4 { get; set; }
        public Int64 loc { get; set; }
        public Int64 nhisv { get; set; }
        public string unused2 { get; set; }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public List<string> Options { get => _options; set => _options = value; }
        public List<string> Names => _names;
        public string MainOption { get => _mainoption; set => _mainoption = value; }

        public override string ToString()
        {
            // Options and MainOption are not consulted here, so the header never gains an _ID or
            // any other suffix.
            return "*BOUNDARY_FLUX_SET"
                   + "\n"
                   + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Same order, names and widths as Mydef. The lambdas capture this instance and yield
            // the property values at the moment they are called.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => ssid,    "ssid",    10),
                Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 70),
                Tuple.Create<Func<object>, string, int>(() => lcid,    "lcid",    10),
                Tuple.Create<Func<object>, string, int>(() => mlc1,     "mlc1",    10),
                Tuple.Create<Func<object>, string, int>(() => mlc2,     "mlc2",    10),
                Tuple.Create<Func<object>, string, int>(() => mlc3,     "mlc3",    10),
                Tuple.Create<Func<object>, string, int>(() => mlc4,     "mlc4",    10),
                Tuple.Create<Func<object>, string, int>(() => loc,      "loc",     10),
                Tuple.Create<Func<object>, string, int>(() => nhisv,    "nhisv",   10),
                Tuple.Create<Func<object>, string, int>(() => unused2,  "unused2", 10),
            };
        }
    }
}
