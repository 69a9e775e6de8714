/*
 * Describes one segment row of eight long fields: n1 to n4, then a1 to a4, each 10 wide. Mydef
 * gives the static type, name and width. GetDefinition2 gives the same names and widths with
 * delegates that read current values. Here a1 to a4 are long, while in the column rows they are
 * double.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Set.Detail
{
    /// <summary>
    /// Segment
    /// </summary>
    public class SetSegmentListAtom : IKeyWordSubset
    {
        /// <summary>
        /// The eight widths of 10 add up to 80. The order n1 to n4, then a1 to a4, must be kept in
        /// GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef
       = new List<Tuple<Type, string, int>>()
        {
                Tuple.Create(typeof(long), "n1", 10),
                Tuple.Create(typeof(long), "n2", 10),
                Tuple.Create(typeof(long), "n3", 10),
                Tuple.Create(typeof(long), "n4", 10),
                Tuple.Create(typeof(long), "a1", 10),
                Tuple.Create(typeof(long), "a2", 10),
                Tuple.Create(typeof(long), "a3", 10),
                Tuple.Create(typeof(long), "a4", 10)
            };
        /// <summary>
        /// An explicit IKeyWordSubset member that returns the single static list shared by all
        /// instances.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }
        /// <summary>
        /// All eight values default to 0. Because a1 to a4 are long here, a fractional value cannot
        /// be stored in them.
        /// </summary>
        public long  n1 { get; set; } 
        public long  n2 { get; set; } 
        public long  n3 { get; set; } 
        public long  n4 { get; set; } 
        public long  a1 { get; set; } 
        public long  a2 { get; set; } 
        public long  a3 { get; set; } 
        public long  a4 { get; set; } 
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A new list on each call. Each lambda captures this and returns the boxed long
            // current at the time it is called.
            return new List<Tuple<Func<object>, string, int>> { 
                Tuple.Create<Func<object>, string, int>(() => n1, "n1", 10), 
                Tuple.Create<Func<object>, string, int>(() => n2, "n2", 10), 
                Tuple.Create<Func<object>, string, int>(() => n3, "n3", 10), 
                Tuple.Create<Func<object>, string, int>(() => n4, "n4", 10), 
                Tuple.Create<Func<object>, string, int>(() => a1, "a1", 10), 
                Tuple.Create<Func<object>, string, int>(() => a2, "a2", 10), 
                Tuple.Create<Func<object>, string, int>(() => a3, "a3", 10), 
                Tuple.Create<Func<object>, string, int>(() => a4, "a4", 10)
          };
        }
    } /* class */
}
