/*
 * Describes one beam element as a fixed-width keyword record. A shared static layout gives each
 * field's type, name and column width, and a getter list built per call pairs the same names and
 * widths with lambdas that read this instance's current values. ToString writes the *ELEMENT_BEAM
 * header line and then the text that writeDyna produces. Options can be set, but it does not
 * change the header here.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Element
{
    public class ElementBeam : FemElement, IKeyWord, IKeyWordSubset
    {

        /// <summary>
        /// Every instance shares this list. Its ten 8-column fields give 10 × 8 = 80 columns. Keep
        /// the names and widths in step with GetDefinition2, which repeats them.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "ID", 8),
            Tuple.Create(typeof (long), "pid", 8),
            Tuple.Create(typeof (long), "n1", 8),
            Tuple.Create(typeof (long), "n2", 8),
            Tuple.Create(typeof (long), "n3", 8),
            Tuple.Create(typeof (long), "rt1", 8),
            Tuple.Create(typeof (long), "rr1", 8),
            Tuple.Create(typeof (long), "rt2", 8),
            Tuple.Create(typeof (long), "rr2", 8),
            Tuple.Create(typeof (long), "local", 8)
        };

        /// <summary>
        /// Returns the static list itself rather than a copy, so a caller that edits it changes the
        /// layout for every beam instance.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long id { get; set; }
        public long pid { get; set; }
        public long n1 { get; set; }
        public long n2 { get; set; }
        public long n3 { get; set; }
        public long rt1 { get; set; }
        public long rr1 { get; set; }
        public long rt2 { get; set; }
        public long rr2 { get; set; }
        public long local { get; set; }

        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*ELEMENT_BEAM" };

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
            return "*ELEMENT_BEAM\n" + this.writeDyna();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A new list is built on each call. Each lambda reads its property when it is invoked,
            // not when the list is built, so later edits to the element still appear in the
            // output.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(()=> ID, "ID", 8),
                Tuple.Create<Func<object>, string, int>(()=> pid, "pid", 8),
                Tuple.Create<Func<object>, string, int>(()=> n1, "n1", 8),
                Tuple.Create<Func<object>, string, int>(()=> n2, "n2", 8),
                Tuple.Create<Func<object>, string, int>(()=> n3, "n3", 8),
                Tuple.Create<Func<object>, string, int>(()=> rt1, "rt1", 8),
                Tuple.Create<Func<object>, string, int>(()=> rr1, "rr1", 8),
                Tuple.Create<Func<object>, string, int>(()=> rt2, "rt2", 8),
                Tuple.Create<Func<object>, string, int>(()=> rr2, "rr2", 8),
                Tuple.Create<Func<object>, string, int>(()=> local, "local", 8)
            };
        }
    }
}
