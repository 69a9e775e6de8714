/*
 * Describes a linear spring material card as fixed-width fields. A static table gives each field's
 * type, name and column width, and GetDefinition2 pairs the same names and widths with delegates
 * that read the current property values. ToString puts the keyword line ahead of whatever
 * writeDyna produces for the instance.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    /// <summary>
    /// Linear elastic spring card (*MAT_SPRING_ELASTIC): MID and the stiffness K (force per length, or moment per radian for a torsional spring).
    /// </summary>
    public class MatSpringElastic : Material, IKeyWord
    {
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double K { get; set; }

        public string unused { get; set; }

        private List<string> _options = new List<string>();
        /// <summary>
        /// Built once by the static constructor and shared by every instance; the widths add to 10
        /// + 10 + 60 = 80 columns.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef;

        static MatSpringElastic()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (Int64), "ID", 10),
                Tuple.Create(typeof (Double), "K", 10),
                Tuple.Create(typeof (string), "unused", 60)
            };
        }

        private readonly List<string> _names = new List<string> { "*MAT_SPRING_ELASTIC" };
        public List<string> Names
        {
            get { return _names; }
        }

        public override string ToString()
        {
            return "*MAT_SPRING_ELASTIC" + "\n" + this.writeDyna();
        }

        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// Same field order and widths as Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // The lambdas capture this, so each value is read when the delegate runs, not when the
            // list is built.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(  ()=> ID), "ID", 10),
                Tuple.Create(new Func<object>(  ()=> K), "K", 10),
                Tuple.Create(new Func<object>(  ()=> unused), "unused", 60)
            };
        }
    }
}
