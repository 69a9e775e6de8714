/*
 * Represents one shell element as a fixed-width record: ID, part id and eight node ids, each 8
 * columns wide. The static layout describes the fields by type, and the list from GetDefinition2
 * describes the same fields, in the same order, by live value. ToString writes the *ELEMENT_SHELL
 * header line and then the text that writeDyna builds. Options is not consulted.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Element
{
    public class ElementShell : FemElement, IKeyWord, IKeyWordSubset
    {

        /// <summary>
        /// Ten long fields × 8 columns = 80 columns. The field is static and readonly, but readonly
        /// fixes only the reference, so the list's entries can still be changed.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "ID", 8),
            Tuple.Create(typeof (long), "pid", 8),
            Tuple.Create(typeof (long), "n1", 8),
            Tuple.Create(typeof (long), "n2", 8),
            Tuple.Create(typeof (long), "n3", 8),
            Tuple.Create(typeof (long), "n4", 8),
            Tuple.Create(typeof (long), "n5", 8),
            Tuple.Create(typeof (long), "n6", 8),
            Tuple.Create(typeof (long), "n7", 8),
            Tuple.Create(typeof (long), "n8", 8)
        };

        /// <summary>
        /// Returns the shared list itself; no element gets its own copy.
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
        public long n4 { get; set; }
        public long n5 { get; set; }
        public long n6 { get; set; }
        public long n7 { get; set; }
        public long n8 { get; set; }

        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*ELEMENT_SHELL" };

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
            return "*ELEMENT_SHELL\n" + this.writeDyna();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A new list is built on each call. Each lambda captures this element and reads its
            // property when invoked, so the writer sees the values current at write time.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(()=>ID, "ID", 8),
                Tuple.Create<Func<object>, string, int>(()=>pid, "pid", 8),
                Tuple.Create<Func<object>, string, int>(()=>n1, "n1", 8),
                Tuple.Create<Func<object>, string, int>(()=>n2, "n2", 8),
                Tuple.Create<Func<object>, string, int>(()=>n3, "n3", 8),
                Tuple.Create<Func<object>, string, int>(()=>n4, "n4", 8),
                Tuple.Create<Func<object>, string, int>(()=>n5, "n5", 8),
                Tuple.Create<Func<object>, string, int>(()=>n6, "n6", 8),
                Tuple.Create<Func<object>, string, int>(()=>n7, "n7", 8),
                Tuple.Create<Func<object>, string, int>(()=>n8, "n8", 8)};
        }
    }
}
