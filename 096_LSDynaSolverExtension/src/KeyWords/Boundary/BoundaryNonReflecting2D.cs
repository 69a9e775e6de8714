/*
 * Represents a *BOUNDARY_NON_REFLECTING_2D entry with a sid field followed by an unused string.
 * Mydef and GetDefinition2 give the same two names and widths, and ToString prints the fixed
 * header followed by the writeDyna output.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Boundary
{
    public class BoundaryNonReflecting2D : FEM.Boundary, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Left unassigned, so Options reads null until it is set; ToString does not use it.
        /// </summary>
        private List<string> _options;
        private List<string> _names = new List<string>(new[] { "*BOUNDARY_NON_REFLECTING_2D" });

        /// <summary>
        /// sid (10) plus unused1 (70) fill exactly 80 columns.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(System.Int64), "sid", 10),
                Tuple.Create(typeof(string), "unused1", 70)
            };

        public Int64 sid { get; set; }
        public string unused1 { get; set; }

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public List<string> Names => _names;
        public List<string> Options { get => _options; set => _options = value; }


        public override string ToString()
        {
            return "*BOUNDARY_NON_REFLECTING_2D" + "\n"
                + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => sid,     "sid", 10),
                Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 70),
            };
        }

    }
}
