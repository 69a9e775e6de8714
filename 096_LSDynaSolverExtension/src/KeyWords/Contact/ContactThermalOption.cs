/*
 * Holds eight thermal values for a contact, each in a 10-column field, 80 in all.
 * Contact.writeCard writes it after every other card, and only when IsThermal is true. It is not a
 * Contact itself and writes no header of its own. Both of its tables must list the same fields in
 * the same order and widths.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Contact
{
    public class ContactThermalOption : IKeyWordSubset
    {
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(double), "k", 10),
            Tuple.Create(typeof(double), "frad", 10),
            Tuple.Create(typeof(double), "h0", 10),
            Tuple.Create(typeof(double), "lmin", 10),
            Tuple.Create(typeof(double), "lmax", 10),
            Tuple.Create(typeof(double), "chlm", 10),
            Tuple.Create(typeof(long), "bc_flg", 10),
            Tuple.Create(typeof(long), "algo", 10)
        };

        /// <summary>
        /// Explicit implementation, so it can be called only through IKeyWordSubset, unlike the
        /// public GetDefinition2.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }

        public double k { set; get; }

        public double frad { set; get; }

        public double h0 { set; get; }

        public double lmin { set; get; }

        public double lmax { set; get; }

        public double chlm { set; get; }

        public long bc_flg { set; get; }

        public long algo { set; get; }

        /// <summary>
        /// Builds a new list on each call; the lambdas read the values when invoked, not when the
        /// list is built.
        /// </summary>
        public List<Tuple<Func<Object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<Object>, string, int>>()
            {
                 Tuple.Create((Func<Object>)(()=>k), "k", 10),
                 Tuple.Create((Func<Object>)(()=>frad), "frad", 10),
                 Tuple.Create((Func<Object>)(()=>h0), "h0", 10),
                 Tuple.Create((Func<Object>)(()=>lmin), "lmin", 10),
                 Tuple.Create((Func<Object>)(()=>lmax), "lmax", 10),
                 Tuple.Create((Func<Object>)(()=>chlm), "chlm", 10),
                 Tuple.Create((Func<Object>)(()=>bc_flg), "bc_flg", 10),
                 Tuple.Create((Func<Object>)(()=>algo), "algo", 10)

            };
        }
    }
}
