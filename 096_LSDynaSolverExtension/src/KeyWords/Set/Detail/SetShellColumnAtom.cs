/*
 * Describes one row of attribute data: a long element id, four double attributes a1 to a4, and a
 * trailing string. Mydef fixes each field's type, name and width. GetDefinition2 repeats the names
 * and widths with delegates that read the live values.
 */
using System;
using System.Collections.Generic;


namespace LSDynaSolverExtension.KeyWords.Set.Detail
{
    ///Shell element , attribute column
    public class SetShellColumnAtom : IKeyWordSubset
    {
        /// <summary>
        /// Widths 10 + 4 × 10 + 30 add up to 80. Names, order and widths must match GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef
       = new List<Tuple<Type, string, int>>()
        {
                Tuple.Create(typeof(long), "eid", 10),
                Tuple.Create(typeof(double), "a1", 10),
                Tuple.Create(typeof(double), "a2", 10),
                Tuple.Create(typeof(double), "a3", 10),
                Tuple.Create(typeof(double), "a4", 10),
                Tuple.Create(typeof(string), "unused1", 30)
            };
        /// <summary>
        /// Explicit implementation, visible only through IKeyWordSubset. It returns the shared
        /// static list.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }
        /// <summary>
        /// eid and a1 to a4 default to 0, and unused1 defaults to null.
        /// </summary>
        public long eid { get; set; }
        public double a1 { get; set; }
        public double a2 { get; set; }
        public double a3 { get; set; }
        public double a4 { get; set; }
        public string unused1 { get; set; }
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Rebuilt on each call. The delegates report values as of the time they are invoked.
            return new List<Tuple<Func<object>, string, int>> { 
                Tuple.Create<Func<object>, string, int>(() => eid, "eid", 10), 
                Tuple.Create<Func<object>, string, int>(() => a1, "a1", 10), 
                Tuple.Create<Func<object>, string, int>(() => a2, "a2", 10), 
                Tuple.Create<Func<object>, string, int>(() => a3, "a3", 10), 
                Tuple.Create<Func<object>, string, int>(() => a4, "a4", 10), 
                Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 30)
          };
        }
    } /* class */
}
