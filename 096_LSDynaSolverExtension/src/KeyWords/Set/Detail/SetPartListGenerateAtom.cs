/*
 * Describes a row of four begin/end pairs of long part values, b1beg/b1end through b4beg/b4end,
 * each 10 wide. Mydef gives the static type, name and width. GetDefinition2 gives the same names
 * and widths with delegates reading current values. The layout matches the node and shell range
 * rows.
 */
using System;
using System.Collections.Generic;
namespace LSDynaSolverExtension.KeyWords.Set.Detail
{
    ///Part ID's (range generate)
    public class SetPartListGenerateAtom : IKeyWordSubset
    {
        /// <summary>
        /// The eight widths of 10 add up to 80. Each pair is listed beg before end, in the same
        /// order as GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef
       = new List<Tuple<Type, string, int>>()
        {
                Tuple.Create(typeof(long), "b1beg", 10),
                Tuple.Create(typeof(long), "b1end", 10),
                Tuple.Create(typeof(long), "b2beg", 10),
                Tuple.Create(typeof(long), "b2end", 10),
                Tuple.Create(typeof(long), "b3beg", 10),
                Tuple.Create(typeof(long), "b3end", 10),
                Tuple.Create(typeof(long), "b4beg", 10),
                Tuple.Create(typeof(long), "b4end", 10)
            };
        /// <summary>
        /// Explicit implementation, callable only through IKeyWordSubset. It returns the shared
        /// static list.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }
        /// <summary>
        /// All eight values default to 0. For example, setting only b2beg and b2end leaves b1 and
        /// b3 to b4 reported as 0.
        /// </summary>
        public long b1beg { get; set; } 
        public long b1end { get; set; } 
        public long b2beg { get; set; } 
        public long b2end { get; set; } 
        public long b3beg { get; set; } 
        public long b3end { get; set; } 
        public long b4beg { get; set; } 
        public long b4end { get; set; } 
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A fresh list per call. The delegates read the properties when invoked, not when the
            // list is built.
            return new List<Tuple<Func<object>, string, int>> { 
                Tuple.Create<Func<object>, string, int>(() => b1beg, "b1beg", 10), 
                Tuple.Create<Func<object>, string, int>(() => b1end, "b1end", 10), 
                Tuple.Create<Func<object>, string, int>(() => b2beg, "b2beg", 10), 
                Tuple.Create<Func<object>, string, int>(() => b2end, "b2end", 10), 
                Tuple.Create<Func<object>, string, int>(() => b3beg, "b3beg", 10), 
                Tuple.Create<Func<object>, string, int>(() => b3end, "b3end", 10), 
                Tuple.Create<Func<object>, string, int>(() => b4beg, "b4beg", 10), 
                Tuple.Create<Func<object>, string, int>(() => b4end, "b4end", 10)
          };
        }
    } /* class */
}
