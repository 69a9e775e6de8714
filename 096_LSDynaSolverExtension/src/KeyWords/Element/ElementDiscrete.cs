/*
 * Holds one discrete element as a fixed-width record. A static layout of type, name and width is
 * paired with a getter list over the same fields, in the same order. ToString writes the
 * *ELEMENT_DISCRETE header line followed by the output of writeDyna. Options is stored but not
 * read here.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Element
{
    public class ElementDiscrete : FemElement, IKeyWord, IKeyWordSubset
    {

        /// <summary>
        /// Widths depend on the field type. The six long fields take 8 columns each, and the two
        /// double fields, s and offset, take 16 each, so 6 × 8 + 2 × 16 = 80 columns.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "ID", 8),
            Tuple.Create(typeof (long), "pid", 8),
            Tuple.Create(typeof (long), "n1", 8),
            Tuple.Create(typeof (long), "n2", 8),
            Tuple.Create(typeof (long), "vid", 8),
            Tuple.Create(typeof (double), "s", 16),
            Tuple.Create(typeof (long), "pf", 8),
            Tuple.Create(typeof (double), "offset", 16),
        };

        /// <summary>
        /// Hands back the shared static instance rather than a copy, so any edit to it reaches
        /// every discrete element.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long id { get; set; }
        public long pid { get; set; }
        public long n1 { get; set; }
        public long n2 { get; set; }
        public long vid { get; set; }
        public double s { get; set; }
        public long pf { get; set; }
        public double offset { get; set; }

        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*ELEMENT_DISCRETE" };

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
            return "*ELEMENT_DISCRETE\n" + this.writeDyna();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // The order and widths must match Mydef entry for entry. A new list is made on each
            // call, and each lambda reads its property at the moment it runs.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(()=> ID, "ID", 8),
                Tuple.Create<Func<object>, string, int>(()=> pid, "pid", 8),
                Tuple.Create<Func<object>, string, int>(()=> n1, "n1", 8),
                Tuple.Create<Func<object>, string, int>(()=> n2, "n2", 8),
                Tuple.Create<Func<object>, string, int>(()=> vid, "vid", 8),
                Tuple.Create<Func<object>, string, int>(()=> s, "s", 16),
                Tuple.Create<Func<object>, string, int>(()=> pf, "pf", 8),
                Tuple.Create<Func<object>, string, int>(()=> offset, "offset", 16),
            };
        }
    }
}
