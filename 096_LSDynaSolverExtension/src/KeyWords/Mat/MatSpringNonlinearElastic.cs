/*
 * Describes the nonlinear elastic spring card as a static table of field types, names and widths,
 * plus GetDefinition2's delegates, which read the live values of ID, lcd, lcr and unused in the
 * same order. Both curve ids are longs, so an lcr that is never set stays 0.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    /// <summary>
    /// Nonlinear elastic spring card (*MAT_SPRING_NONLINEAR_ELASTIC): MID, the load curve LCD of force against displacement and the optional load curve LCR of the rate effect.
    /// </summary>
    public class MatSpringNonlinearElastic : Material, IKeyWord
    {
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long lcd { get; set; }
        public long lcr { get; set; }
        public string unused { get; set; }

        private List<string> _options = new List<string>();
        /// <summary>
        /// Filled once by the static constructor before first use; the four widths add to 10 + 10 +
        /// 10 + 50 = 80 columns.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef;

        static MatSpringNonlinearElastic()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (Int64), "ID", 10),
                Tuple.Create(typeof (Int64), "lcd", 10),
                Tuple.Create(typeof (Int64), "lcr", 10),
                Tuple.Create(typeof (string), "unused", 50)
            };
        }

        /// <summary>
        /// The single keyword this class answers to; ToString repeats the same text rather than
        /// reading this list.
        /// </summary>
        private readonly List<string> _names = new List<string> { "*MAT_SPRING_NONLINEAR_ELASTIC" };
        public List<string> Names
        {
            get { return _names; }
        }

        public override string ToString()
        {
            return "*MAT_SPRING_NONLINEAR_ELASTIC" + "\n" + this.writeDyna();
        }

        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// Same field order and widths as Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Adding a field means adding it both here and in Mydef at the same position, since
            // the two lists describe the same columns.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(  ()=> ID), "ID", 10),
                Tuple.Create(new Func<object>(  ()=> lcd), "lcd", 10),
                Tuple.Create(new Func<object>(  ()=> lcr), "lcr", 10),
                Tuple.Create(new Func<object>(  ()=> unused), "unused", 50)
            };
        }
    }
}
