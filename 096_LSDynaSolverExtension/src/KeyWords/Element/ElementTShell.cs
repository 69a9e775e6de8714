/*
 * Holds one TSHELL element record with the same ten 8-column long fields as the shell keyword;
 * only the header text differs. ToString emits *ELEMENT_TSHELL followed by writeDyna's output. The
 * Options list is kept for callers, but this method ignores it. GetDefinition returns the static
 * type layout, and GetDefinition2 returns getters that read this instance.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Element
{
    public class ElementTShell : FemElement, IKeyWord, IKeyWordSubset
    {

        /// <summary>
        /// Ten fields × 8 columns = 80. Repeat any change here in GetDefinition2, which holds its
        /// own copy of the names and widths.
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
        /// Every caller gets the same static instance, so mutating it alters all TShell records.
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

        /// <summary>
        /// The Options setter replaces this list wholesale, and the setter accepts null without a
        /// check.
        /// </summary>
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*ELEMENT_TSHELL" };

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
            return "*ELEMENT_TSHELL\n" + this.writeDyna();
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // The lambdas defer the read: whatever value a property holds when its getter runs is
            // what gets written, even if it was set after this call.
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
