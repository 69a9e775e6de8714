/*
 * Models a one-line damper card. Mydef fixes the layout, GetDefinition2 supplies getters for the
 * same fields, and ToString puts the keyword in front of the writeDyna text. Names and Options
 * give callers the keyword and its option list through IKeyWord.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    /// <summary>
    /// Linear viscous damper card (*MAT_DAMPER_VISCOUS): MID and the damping constant DC (force per unit velocity).
    /// </summary>
    public class MatDamperViscous : Material, IKeyWord
    {
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public double DC { get; set; }

        /// <summary>
        /// This is a padding text field; with a width of 60 it makes the card fill 10 + 10 + 60 =
        /// 80 columns.
        /// </summary>
        public string unused { get; set; }

        private List<string> _options = new List<string>();
        static readonly List<Tuple<Type, string, int>> Mydef;

        /// <summary>
        /// This runs once, before the type is first used, so every instance shares one layout list.
        /// </summary>
        static MatDamperViscous()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof (Int64), "ID", 10),
                Tuple.Create(typeof (Double), "DC", 10),
                Tuple.Create(typeof (string), "unused", 60)
            };
        }

        private readonly List<string> _names = new List<string> { "*MAT_DAMPER_VISCOUS" };
        public List<string> Names
        {
            get { return _names; }
        }

        public override string ToString()
        {
            return "*MAT_DAMPER_VISCOUS" + "\n" + this.writeDyna();
        }

        /// <summary>
        /// The setter replaces the list object itself rather than copying its items.
        /// </summary>
        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// Same field order and widths as Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(  ()=> ID), "ID", 10),
                Tuple.Create(new Func<object>(  ()=> DC), "DC", 10),
                Tuple.Create(new Func<object>(  ()=> unused), "unused", 60)
            };
        }
    }
}
