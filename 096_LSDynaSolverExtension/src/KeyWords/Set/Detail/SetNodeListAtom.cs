/*
 * Describes a row of eight long node ids, nid1 to nid8, each 10 wide. Mydef gives the static type,
 * name and width for each slot. GetDefinition2 gives the same names and widths with delegates that
 * read the live property values. A row always carries all eight slots, whether or not they are
 * set.
 */
using System;
using System.Collections.Generic;
namespace LSDynaSolverExtension.KeyWords.Set.Detail
{
    ///   node id's
    public class SetNodeListAtom : IKeyWordSubset
    {
        /// <summary>
        /// Mydef
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef
       = new List<Tuple<Type, string, int>>()
        {
                Tuple.Create(typeof(long), "nid1", 10),
                Tuple.Create(typeof(long), "nid2", 10),
                Tuple.Create(typeof(long), "nid3", 10),
                Tuple.Create(typeof(long), "nid4", 10),
                Tuple.Create(typeof(long), "nid5", 10),
                Tuple.Create(typeof(long), "nid6", 10),
                Tuple.Create(typeof(long), "nid7", 10),
                Tuple.Create(typeof(long), "nid8", 10)
            };
        /// <summary>
        /// Reachable only through IKeyWordSubset, because it is an explicit implementation. It
        /// hands back the one static list shared by all instances, so a change made to it affects
        /// them all.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }
        /// <summary>
        /// Each id defaults to 0. A slot left unset is reported as 0 by GetDefinition2, not
        /// skipped.
        /// </summary>
        public long nid1 { get; set; }
        public long nid2 { get; set; }
        public long nid3 { get; set; }
        public long nid4 { get; set; }
        public long nid5 { get; set; }
        public long nid6 { get; set; }
        public long nid7 { get; set; }
        public long nid8 { get; set; }
        /// <summary>
        /// GetDefinition2
        /// </summary>
        /// <returns>define</returns>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // The eight widths of 10 add up to 80. The order nid1 to nid8 must match Mydef. Each
            // lambda captures this and returns a boxed long when called.
            return new List<Tuple<Func<object>, string, int>> { 
                Tuple.Create<Func<object>, string, int>(() => nid1, "nid1", 10), 
                Tuple.Create<Func<object>, string, int>(() => nid2, "nid2", 10), 
                Tuple.Create<Func<object>, string, int>(() => nid3, "nid3", 10), 
                Tuple.Create<Func<object>, string, int>(() => nid4, "nid4", 10), 
                Tuple.Create<Func<object>, string, int>(() => nid5, "nid5", 10), 
                Tuple.Create<Func<object>, string, int>(() => nid6, "nid6", 10), 
                Tuple.Create<Func<object>, string, int>(() => nid7, "nid7", 10), 
                Tuple.Create<Func<object>, string, int>(() => nid8, "nid8", 10)
          };
        }
    } /* class */
}
