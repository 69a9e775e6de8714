/*
 * Describes the inelastic spring card as one line of fixed-width fields, kept in two forms: a
 * static type-name-width table, and a per-call list of delegates that read ID, lcfd, ku, ctf and
 * unused. ToString writes the keyword, a newline, then the writeDyna output.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    /// <summary>
    /// Inelastic spring card (*MAT_SPRING_INELASTIC): MID, the load curve LCFD of force against displacement, the unloading stiffness KU and CTF, -1.0 for a tension-only and 1.0 for a compression-only spring.
    /// </summary>
    public class MatSpringInelastic : Material, IKeyWord
    {
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public long lcfd { get; set; }
        public double ku { get; set; }
        public double ctf { get; set; }
        public string unused { get; set; }

        private List<string> _options = new List<string>();
        /// <summary>
        /// Shared by all instances and returned by reference from GetDefinition, so a caller that
        /// edits it alters it for every instance; the widths add to 10 × 4 + 40 = 80.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef;

        static MatSpringInelastic()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (Int64), "ID", 10),
                Tuple.Create(typeof (Int64), "lcfd", 10),
                Tuple.Create(typeof (Double), "ku", 10),
                Tuple.Create(typeof (Double), "ctf", 10),
                Tuple.Create(typeof (string), "unused", 40)
            };
        }

        private readonly List<string> _names = new List<string> { "*MAT_SPRING_INELASTIC" };
        public List<string> Names
        {
            get { return _names; }
        }

        public override string ToString()
        {
            return "*MAT_SPRING_INELASTIC" + "\n" + this.writeDyna();
        }

        /// <summary>
        /// Starts empty; the setter replaces the list rather than copying into it.
        /// </summary>
        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// Same field order and widths as Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Each call builds a new list whose delegates read the properties when invoked, so
            // later assignments to ku or ctf show up through a list already returned.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(  ()=> ID), "ID", 10),
                Tuple.Create(new Func<object>(  ()=> lcfd), "lcfd", 10),
                Tuple.Create(new Func<object>(  ()=> ku), "ku", 10),
                Tuple.Create(new Func<object>(  ()=> ctf), "ctf", 10),
                Tuple.Create(new Func<object>(  ()=> unused), "unused", 40)
            };
        }
    }
}
