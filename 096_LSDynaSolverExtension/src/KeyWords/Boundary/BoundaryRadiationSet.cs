/*
 * Carries the fields of a *BOUNDARY_RADIATION_SET entry and renders them as keyword text. Mydef
 * records the type, name and width of each field. GetDefinition2 lists the same fields in the same
 * order as closures over the live properties. ToString prefixes the fixed header line to the
 * writeDyna output, and neither Options nor MainOption affects that output.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Boundary
{
    public class BoundaryRadiationSet : FEM.Boundary, IComplexKeyWord
    {
        private List<string> _options = new List<string>();
        /// <summary>
        /// MainOption defaults to "SET", unlike the empty default in BoundaryConvectionSet and
        /// BoundaryTemperature.
        /// </summary>
        private string _mainoption = "SET";
        private readonly List<string> _names = new List<string>(new[] { "*BOUNDARY_RADIATION_SET" });



        /// <summary>
        /// ssid, type and unused1 give 10 + 10 + 60 = 80 columns. The next six give 10 × 5 + 30 =
        /// 80, matching the 80-column keyword line.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(Int64), "ssid",   10),
                Tuple.Create(typeof(Int64), "type",   10),
                Tuple.Create(typeof(string), "unused1", 60),
                Tuple.Create(typeof(Int64), "rflcid", 10),
                Tuple.Create(typeof(double), "rfmult",  10),
                Tuple.Create(typeof(Int64), "tilcid", 10),
                Tuple.Create(typeof(double), "timult",  10),
                Tuple.Create(typeof(Int64), "loc",    10),
                Tuple.Create(typeof(string), "unused2", 30)
            };
        public Int64 ssid { get; set; }
        public Int64 type { get; set; }
        public string unused1 { get; set; }
        public Int64 rflcid { get; set; }
        public double rfmult { get; set; }
        public Int64 tilcid { get; set; }
        public double timult { get; set; }
        public Int64 loc { get; set; }
        public string unused2 { get; set; }

        public string MainOption { get => _mainoption; set => _mainoption = value; }
        public List<string> Names => _names;
        public List<string> Options { get => _options; set => _options = value; }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public override string ToString()
        {
            // The header is always the same, since no option is checked.
            return "*BOUNDARY_RADIATION_SET"
                       + "\n"
                       + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Kept parallel to Mydef: index i here describes the same field, with the same width,
            // as index i there.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => ssid,    "ssid",   10),
                Tuple.Create<Func<object>, string, int>(() => type,    "type",   10),
                Tuple.Create<Func<object>, string, int>(() => unused1, "unused1",  60),
                Tuple.Create<Func<object>, string, int>(() => rflcid,  "rflcid", 10),
                Tuple.Create<Func<object>, string, int>(() => rfmult,   "rfmult",  10),
                Tuple.Create<Func<object>, string, int>(() => tilcid,  "tilcid", 10),
                Tuple.Create<Func<object>, string, int>(() => timult,   "timult",  10),
                Tuple.Create<Func<object>, string, int>(() => loc,     "loc",    10),
                Tuple.Create<Func<object>, string, int>(() => unused2, "unused2", 30),
            };
        }
    }
}
