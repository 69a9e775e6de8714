/*
 * Holds a *BOUNDARY_TEMPERATURE entry and builds its keyword text. Unlike the fixed-header
 * boundary classes, ToString composes the header from Options: it chooses a NODE or SET suffix and
 * an optional _ID suffix with an ID line. The field text from
 * KeyWordExtensionMethodClass.writeDyna follows. Mydef and GetDefinition2 describe the same five
 * fields in the same order.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Boundary
{
    public class BoundaryTemperature : FEM.Boundary, IComplexKeyWord
    {
        private List<string> _options = new List<string>();
        private string _mainoption = "";
        private readonly List<string> _names = new List<string>(new[] { "*BOUNDARY_TEMPERATURE" });



        /// <summary>
        /// Four 10-wide fields plus a 40-wide unused1 total 80 columns.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(System.Int64), "sid",  10),
                Tuple.Create(typeof(System.Int64), "lcid", 10),
                Tuple.Create(typeof(double), "cmult",  10),
                Tuple.Create(typeof(System.Int64), "loc",  10),
                Tuple.Create(typeof(string), "unused1", 40)
            };
        public Int64 sid { get; set; }
        public Int64 lcid { get; set; }
        public double cmult { get; set; }
        public Int64 loc { get; set; }
        public string unused1 { get; set; }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public List<string> Names => _names;
        public List<string> Options { get => _options; set => _options = value; }
        public string MainOption { get => _mainoption; set => _mainoption = value; }

        public override string ToString()
        {
            string melviren = "*BOUNDARY_TEMPERATURE_";
            string set = "";
            // NODE is checked before SET, and each match overwrites set, so if both are present
            // SET wins. With neither, the header ends in a bare underscore:
            // "*BOUNDARY_TEMPERATURE_".
            foreach (var opt in new List<string> {"NODE", "SET"})
            {
                if (Options.Contains(opt))
                {
                    set = opt;
                }
            }

            melviren = melviren + set;

            // For Options {"SET", "ID"} the header becomes "*BOUNDARY_TEMPERATURE_SET_ID",
            // followed by the ID right-aligned in 10 columns with invariant formatting.
            if (Options.Contains("ID"))
            { // with ID
                melviren = melviren + "_ID";
                return melviren + "\n"
                           + ID.ToString("D", System.Globalization.CultureInfo.InvariantCulture).PadLeft(10) + "\n"
                           + KeyWordExtensionMethodClass.writeDyna(this);
            }
            // without ID
            return melviren + "\n"
                       + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Same order, names and widths as Mydef, with values read lazily through closures.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => sid, "sid",  10),
                Tuple.Create<Func<object>, string, int>(() => lcid, "lcid", 10),
                Tuple.Create<Func<object>, string, int>(() => cmult, "cmult",  10),
                Tuple.Create<Func<object>, string, int>(() => loc, "loc",  10),
                Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 40),
            };
        }
    }
}
