/*
 * Represents a *BOUNDARY_NON_REFLECTING entry. Mydef and GetDefinition2 describe its four fields
 * with matching names and widths, and ToString writes the fixed header plus the field text
 * produced by KeyWordExtensionMethodClass.writeDyna.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Boundary
{
    public class BoundaryNonReflecting : FEM.Boundary, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// No initial list is assigned, so Options is null until a caller sets it; ToString does
        /// not read it.
        /// </summary>
        private List<string> _options;
        private List<string> _names = new List<string>(new[] { "*BOUNDARY_NON_REFLECTING" });

        /// <summary>
        /// The widths 10 + 10 + 10 + 50 add up to a single 80-column group.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(Int64), "sid", 10),
                Tuple.Create(typeof(Int64), "AD",  10),
                Tuple.Create(typeof(double), "AS",  10),
                Tuple.Create(typeof(string), "unused1", 50)
            };

        public Int64 sid { get; set; }
        public Int64 AD { get; set; }
        public Int64 AS { get; set; }
        public string unused1 { get; set; }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public List<string> Names => _names;
        public List<string> Options { get => _options; set => _options = value; }


        public override string ToString()
        {
            // The header is a constant string, so neither Options nor any option suffix affects
            // it.
            return "*BOUNDARY_NON_REFLECTING" + "\n"
            + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Each closure reads its property on invocation, and the entries follow the Mydef
            // order with the same widths.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => sid,     "sid", 10),
                Tuple.Create<Func<object>, string, int>(() => AD,       "AD",  10),
                Tuple.Create<Func<object>, string, int>(() => AS,       "AS",  10),
                Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 50),
            };
        }

    }
}
