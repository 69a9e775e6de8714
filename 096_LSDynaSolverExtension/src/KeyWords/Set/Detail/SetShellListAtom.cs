/*
 * Describes a row of eight long element ids, eid1 to eid8, each 10 wide. Mydef gives the static
 * type, name and width for each slot. GetDefinition2 gives the same names and widths with
 * delegates reading the live values. All eight slots appear in both lists, whether or not they are
 * set.
 */
using System;
using System.Collections.Generic;
namespace LSDynaSolverExtension.KeyWords.Set.Detail
{
    ///   eid's

    public class SetShellListAtom : IKeyWordSubset
    {
        /// <summary>
        /// The eight widths of 10 add up to 80. The order eid1 to eid8 must match GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef
       = new List<Tuple<Type, string, int>>()
        {
                Tuple.Create(typeof(long), "eid1", 10),
                Tuple.Create(typeof(long), "eid2", 10),
                Tuple.Create(typeof(long), "eid3", 10),
                Tuple.Create(typeof(long), "eid4", 10),
                Tuple.Create(typeof(long), "eid5", 10),
                Tuple.Create(typeof(long), "eid6", 10),
                Tuple.Create(typeof(long), "eid7", 10),
                Tuple.Create(typeof(long), "eid8", 10)
            };
        /// <summary>
        /// Returns the static list shared by every instance, reachable only through an
        /// IKeyWordSubset reference. A change made to it would affect all instances.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }
        /// <summary>
        /// Every id defaults to 0. Unset slots are reported by GetDefinition2 as 0, not omitted.
        /// </summary>
        public long eid1 { get; set; } 
        public long eid2 { get; set; } 
        public long eid3 { get; set; }
        public long eid4 { get; set; } 
        public long eid5 { get; set; } 
        public long eid6 { get; set; } 
        public long eid7 { get; set; } 
        public long eid8 { get; set; } 
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A new list per call. The lambdas capture this and return the boxed long current at
            // the time of invocation.
            return new List<Tuple<Func<object>, string, int>> { 
                Tuple.Create<Func<object>, string, int>(() => eid1, "eid1", 10), 
                Tuple.Create<Func<object>, string, int>(() => eid2, "eid2", 10), 
                Tuple.Create<Func<object>, string, int>(() => eid3, "eid3", 10), 
                Tuple.Create<Func<object>, string, int>(() => eid4, "eid4", 10), 
                Tuple.Create<Func<object>, string, int>(() => eid5, "eid5", 10), 
                Tuple.Create<Func<object>, string, int>(() => eid6, "eid6", 10), 
                Tuple.Create<Func<object>, string, int>(() => eid7, "eid7", 10), 
                Tuple.Create<Func<object>, string, int>(() => eid8, "eid8", 10)
                        };
        }
    } /* class */
}
