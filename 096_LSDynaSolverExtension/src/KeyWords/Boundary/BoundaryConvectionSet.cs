/*
 * Models one *BOUNDARY_CONVECTION_SET entry as typed properties and turns it into keyword text.
 * Mydef gives the static type, name and column width of each field. GetDefinition2 pairs the same
 * names and widths with closures over the live property values. ToString writes the header and an
 * optional ID line, then passes the object to KeyWordExtensionMethodClass.writeDyna for the field
 * text.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Boundary
{
    public class BoundaryConvectionSet : FEM.Boundary, IComplexKeyWord
    {
        private List<string> _options = new List<string>();
        private string _mainoption = "";
        private readonly List<string> _names = new List<string>(new[] { "*BOUNDARY_CONVECTION_SET" });


        /// <summary>
        /// Field layout as (type, name, width) tuples. sid plus unused1 fill 10 + 70 = 80 columns,
        /// and the remaining six entries fill 10 × 5 + 30 = 80, matching the 80-column line of
        /// LS-DYNA keyword input.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(System.Int64), "sid",    10),
                Tuple.Create(typeof(string), "unused1", 70),
                Tuple.Create(typeof(System.Int64), "hlcid",  10),
                Tuple.Create(typeof(double), "hmult",   10),
                Tuple.Create(typeof(System.Int64), "tlcid",  10),
                Tuple.Create(typeof(double), "tmult",   10),
                Tuple.Create(typeof(System.Int64), "loc",    10),
                Tuple.Create(typeof(string), "unused2", 30)
            };
        public Int64 sid { get; set; }
        public string unused1 { get; set; }
        public Int64 hlcid { get; set; }
        public double hmult { get; set; }
        public Int64 tlcid { get; set; }
        public double tmult { get; set; }
        public Int64 loc { get; set; }
        public string unused2 { get; set; }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public List<string> Names => _names;
        public List<string> Options { get => _options; set => _options = value; }
        public string MainOption { get => _mainoption; set => _mainoption = value; }

        public override string ToString()
        {
            string melviren = "*BOUNDARY_CONVECTION_SET";
            // Only an exact, case-sensitive "ID" entry in Options selects the _ID header. The ID
            // line uses invariant formatting and is right-aligned to 10 columns, so an ID of 42 is
            // written as eight spaces followed by 42; PadLeft never truncates a longer value.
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
            // Mirrors Mydef entry for entry. Each lambda reads its property when invoked, so
            // values set after this list is built still appear.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => sid,    "sid",    10),
                Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 70),
                Tuple.Create<Func<object>, string, int>(() => hlcid,  "hlcid",  10),
                Tuple.Create<Func<object>, string, int>(() => hmult,   "hmult",   10),
                Tuple.Create<Func<object>, string, int>(() => tlcid,  "tlcid",  10),
                Tuple.Create<Func<object>, string, int>(() => tmult,   "tmult",   10),
                Tuple.Create<Func<object>, string, int>(() => loc,    "loc",    10),
                Tuple.Create<Func<object>, string, int>(() => unused2, "unused2", 30),
            };
        }
    }
}
