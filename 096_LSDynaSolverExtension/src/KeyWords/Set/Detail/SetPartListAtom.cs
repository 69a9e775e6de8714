/*
 * Describes a row of eight long part ids, pid1 to pid8, each 10 wide. Mydef gives the static type,
 * name and width for each slot. GetDefinition2 gives the same names and widths with delegates that
 * read the live values. All eight slots are present in both lists, set or not.
 */
using System;
using System.Collections.Generic;
namespace LSDynaSolverExtension.KeyWords.Set.Detail
{
    ///   part id's
    public class SetPartListAtom : IKeyWordSubset
    {
        /// <summary>
        /// The eight widths of 10 add up to 80. The order pid1 to pid8 must be the same here and in
        /// GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef
       = new List<Tuple<Type, string, int>>()
        {
                Tuple.Create(typeof(long), "pid1", 10),
                Tuple.Create(typeof(long), "pid2", 10),
                Tuple.Create(typeof(long), "pid3", 10),
                Tuple.Create(typeof(long), "pid4", 10),
                Tuple.Create(typeof(long), "pid5", 10),
                Tuple.Create(typeof(long), "pid6", 10),
                Tuple.Create(typeof(long), "pid7", 10),
                Tuple.Create(typeof(long), "pid8", 10)
            };
        /// <summary>
        /// An explicit IKeyWordSubset member. It returns the single static list that every instance
        /// shares, so a caller must not alter it.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }
        /// <summary>
        /// Every id defaults to 0. A slot left unset is reported by GetDefinition2 as 0, not
        /// dropped.
        /// </summary>
        public long pid1 { get; set; } 
        public long pid2 { get; set; } 
        public long pid3 { get; set; } 
        public long pid4 { get; set; } 
        public long pid5 { get; set; } 
        public long pid6 { get; set; } 
        public long pid7 { get; set; } 
        public long pid8 { get; set; } 
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // A new list on each call. Each lambda captures this and returns the boxed long
            // current at the time it is invoked.
            return new List<Tuple<Func<object>, string, int>> { 
                Tuple.Create<Func<object>, string, int>(() => pid1, "pid1", 10), 
                Tuple.Create<Func<object>, string, int>(() => pid2, "pid2", 10), 
                Tuple.Create<Func<object>, string, int>(() => pid3, "pid3", 10), 
                Tuple.Create<Func<object>, string, int>(() => pid4, "pid4", 10), 
                Tuple.Create<Func<object>, string, int>(() => pid5, "pid5", 10), 
                Tuple.Create<Func<object>, string, int>(() => pid6, "pid6", 10), 
                Tuple.Create<Func<object>, string, int>(() => pid7, "pid7", 10), 
                Tuple.Create<Func<object>, string, int>(() => pid8, "pid8", 10)
          };
        }
    } /* class */
}
