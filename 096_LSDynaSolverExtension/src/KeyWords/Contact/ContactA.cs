/*
 * Describes eight fields as a subset with no header or name list of its own, each ten columns wide
 * for eighty in all. Mydef gives the type of each field and GetDefinition2 gives a getter for its
 * current value, in the same order. ToString returns only the writeDyna text, with no keyword line
 * in front, unlike the Constrained classes.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Contact
{
    public class ContactA : IKeyWordSubset
    {
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(long), "soft", 10),
                Tuple.Create(typeof(double), "softscl", 10),
                Tuple.Create(typeof(long), "lcidab", 10),
                Tuple.Create(typeof(double), "maxpar", 10),
                Tuple.Create(typeof(double), "sbopt", 10),
                Tuple.Create(typeof(long), "depth", 10),
                Tuple.Create(typeof(long), "bsort", 10),
                Tuple.Create(typeof(long), "frcfrq", 10),
            };

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IKeyWordSubset reference. Calling GetDefinition on a ContactA-typed variable does not
        /// compile. It returns the shared static list, not a copy.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }

        public long soft { get; set; }
        public double softscl { get; set; }
        public long lcidab { get; set; }
        public double maxpar { get; set; }
        public double sbopt { get; set; }
        public long depth { get; set; }
        public long bsort { get; set; }
        public long frcfrq { get; set; }
        public override string ToString()
        {
            return this.writeDyna();
        }
        /// <summary>
        /// Public, unlike GetDefinition. It builds a fresh list whose getters read soft through
        /// frcfrq at the moment they are called.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => soft, "soft", 10),
                Tuple.Create<Func<object>, string, int>(() => softscl, "softscl", 10),
                Tuple.Create<Func<object>, string, int>(() => lcidab, "lcidab", 10),
                Tuple.Create<Func<object>, string, int>(() => maxpar, "maxpar", 10),
                Tuple.Create<Func<object>, string, int>(() => sbopt, "sbopt", 10),
                Tuple.Create<Func<object>, string, int>(() => depth, "depth", 10),
                Tuple.Create<Func<object>, string, int>(() => bsort, "bsort", 10),
                Tuple.Create<Func<object>, string, int>(() => frcfrq, "frcfrq", 10)
            };
        }
    }
}
