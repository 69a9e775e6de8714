/*
 * Holds eight double values, B1 to B8, laid out as one 80-column run of ten columns each and
 * exposed only as an IKeyWordSubset.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Section
{
    /// <summary>
    /// Not directly used 
    /// </summary>
    public class SectionShellIcomp : IKeyWordSubset

    {
        /// <summary>
        /// Names here are string literals, not nameof, so renaming a property does not update this
        /// list and the names would then no longer match.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof(double), "B1", 10),
            Tuple.Create(typeof(double), "B2", 10),
            Tuple.Create(typeof(double), "B3", 10),
            Tuple.Create(typeof(double), "B4", 10),
            Tuple.Create(typeof(double), "B5", 10),
            Tuple.Create(typeof(double), "B6", 10),
            Tuple.Create(typeof(double), "B7", 10),
            Tuple.Create(typeof(double), "B8", 10),
        };

        /// <summary>
        /// Implemented explicitly, so GetDefinition is reachable only through an IKeyWordSubset
        /// reference, while GetDefinition2 stays public on the class.
        /// </summary>
        List<Tuple<Type, string, int>> IKeyWordSubset.GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Each value defaults to 0 until set. The closures in GetDefinition2 read these properties
        /// when they are invoked, not when the list is built.
        /// </summary>
        public double B1 { get; set; }
        public double B2 { get; set; }
        public double B3 { get; set; }       
        public double B4 { get; set; }      
        public double B5 { get; set; }    
        public double B6 { get; set; }  
        public double B7 { get; set; }   
        public double B8 { get; set; }

        /// <summary>
        /// Creates a new line for the current class.
        /// </summary>
        /// <returns></returns>
        public List<Tuple<Func<object>, string, int>> GetDefinition2() =>
            new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => B1), nameof(B1), 10),
                Tuple.Create(new Func<object>(() => B2), nameof(B2), 10),
                Tuple.Create(new Func<object>(() => B3), nameof(B3), 10),
                Tuple.Create(new Func<object>(() => B4), nameof(B4), 10),
                Tuple.Create(new Func<object>(() => B5), nameof(B5), 10),
                Tuple.Create(new Func<object>(() => B6), nameof(B6), 10),
                Tuple.Create(new Func<object>(() => B7), nameof(B7), 10),
                Tuple.Create(new Func<object>(() => B8), nameof(B8), 10),
            };

    }
}
