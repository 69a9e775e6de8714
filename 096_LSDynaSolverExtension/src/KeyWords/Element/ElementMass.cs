/*
 * Models one mass element as an 80-column fixed-width record and picks its header from Options.
 * When Options holds a NODE_SET entry, the header becomes *ELEMENT_MASS_NODE_SET; otherwise it is
 * *ELEMENT_MASS. The field layout and the live getters share one order: ID, nid, mass, pid, then a
 * 40-column filler.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Element
{
    public class ElementMass : FemElement, IKeyWord, IKeyWordSubset
    {

        /// <summary>
        /// The widths give 8 + 8 + 16 + 8 + 40 = 80 columns. mass is the only double and takes the
        /// wider field.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "ID", 8),
            Tuple.Create(typeof (long), "nid", 8),
            Tuple.Create(typeof (double), "mass", 16),
            Tuple.Create(typeof (long), "pid", 8),
            Tuple.Create(typeof (string), "unused", 40)
        };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long id { get; set; }
        public long nid { get; set; }
        public double mass { get; set; }
        public long pid { get; set; }
        public string unused { get; set; }

        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*ELEMENT_MASS" };

        public List<string> Names
        {
            get { return _names; }
        }

        public List<string> Options
        {
            get
            {
                return _options;
            }
            set
            {
                _options = value;
            }
        }

        public override string ToString()
        {
            var c = "*ELEMENT_MASS";
            // This is an exact, case-sensitive match on a whole list entry, so "node_set" or
            // "NODE_SET " leaves the plain header. Options must not be null here, because Contains
            // is called on it directly.
            if (_options.Contains("NODE_SET")) { c += "_NODE_SET"; }
            // The newline ends the header line, so writeDyna's text starts on the next line.
            var d = string.Format("{0}\n", c);
            return d + this.writeDyna();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(()=> ID, "ID", 8),
                Tuple.Create<Func<object>, string, int>(()=> nid, "nid", 8),
                Tuple.Create<Func<object>, string, int>(()=> mass, "mass", 16),
                Tuple.Create<Func<object>, string, int>(()=> pid, "pid", 8),
                Tuple.Create<Func<object>, string, int>(()=> unused, "unused", 40)
            };
        }
    }
}
