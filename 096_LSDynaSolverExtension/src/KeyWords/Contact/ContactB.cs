/*
 * Holds eight fields, penmax through sldstf, each ten columns wide, as a subset with no keyword
 * header or Names list. Mydef types the fields once for all instances. GetDefinition2 pairs the
 * same names and widths with getters over this object. ToString yields only what writeDyna
 * produces.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Contact
{
    public class ContactB : IKeyWordSubset
    {
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(double), "penmax", 10),
                Tuple.Create(typeof(long), "tkhopt", 10),
                Tuple.Create(typeof(long), "shlthk", 10),
                Tuple.Create(typeof(long), "snlog", 10),
                Tuple.Create(typeof(long), "isym", 10),
                Tuple.Create(typeof(long), "i2d3d", 10),
                Tuple.Create(typeof(double), "sldthk", 10),
                Tuple.Create(typeof(double), "sldstf", 10),
            };

        /// <summary>
        /// Explicit interface implementation, so it is visible only when the object is used as
        /// IKeyWordSubset. It returns the same static list on every call, so edits to it reach
        /// every ContactB.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Unset properties are 0 for long and 0.0 for double, and GetDefinition2 reports exactly
        /// those values until assignments are made.
        /// </summary>
        public double penmax { get; set; }
        public long tkhopt { get; set; }
        public long shlthk { get; set; }
        public long snlog { get; set; }
        public long isym { get; set; }
        public long i2d3d { get; set; }
        public double sldthk { get; set; }
        public double sldstf { get; set; }

        public override string ToString()
        {
            return this.writeDyna();
        }
        /// <summary>
        /// Returns a new list on each call with lambdas bound to this instance. Order and widths
        /// mirror Mydef, so penmax comes first and sldstf last.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => penmax, "penmax", 10),
                Tuple.Create<Func<object>, string, int>(() => tkhopt, "tkhopt", 10),
                Tuple.Create<Func<object>, string, int>(() => shlthk, "shlthk", 10),
                Tuple.Create<Func<object>, string, int>(() => snlog, "snlog", 10),
                Tuple.Create<Func<object>, string, int>(() => isym, "isym", 10),
                Tuple.Create<Func<object>, string, int>(() => i2d3d, "i2d3d", 10),
                Tuple.Create<Func<object>, string, int>(() => sldthk, "sldthk", 10),
                Tuple.Create<Func<object>, string, int>(() => sldstf, "sldstf", 10)
            };
        }
    }
}
