/*
 * Models a per-part mass damping card with two integer ids, two floating point values and a
 * 40-column string filler; the widths 10+10+10+10+40 make 80 columns. The static table and the
 * getter list from GetDefinition2 give these five fields in the same order. ToString writes the
 * fixed heading line before the text that KeyWordExtensionMethodClass.writeDyna produces for the
 * object.
 */
using System;
using System.Collections.Generic;
using Melmedex.ACT.Automation;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Common;
using LSDynaSolverExtension.FEM;
using LSDynaSolverExtension.KeyWords;
using Melmedex.ACT.Math;



namespace LSDynaSolverExtension.KeyWords.Damping
{
    public class DampingPartMass : FemDamping, IKeyWord, IKeyWordSubset
    {
        private static readonly List<Tuple<Type, String, int>> Mydef;

        // Extent line 0
        public long pid { get; set; }
        public long lcid { get; set; }
        public double sf { get; set; }
        public double flag { get; set; }
        /// <summary>
        /// Takes the last 40 columns of the card, four times the width of each of the other fields.
        /// </summary>
        public string unused1 { get; set; }

        static DampingPartMass()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                 // Def line 0
                 Tuple.Create(typeof(long), "pid", 10),
                 Tuple.Create(typeof(long), "lcid", 10),
                 Tuple.Create(typeof(double), "sf", 10),
                 Tuple.Create(typeof(double), "flag", 10),
                 Tuple.Create(typeof(string), "unused1", 40),

            };
        }

        /// <summary>
        /// Hands back the shared static list, not a copy, so edits made through it affect every
        /// instance.
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        private readonly List<String> _names = new List<string> { "*DAMPING_PART_MASS" };
        public List<string> Names { get { return _names; } }
        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// Declared after the Options property that uses it; this order does not matter, because
        /// the initializer runs during construction, before any property access.
        /// </summary>
        private List<String> _options = new List<string>();

        public override string ToString()
        {
            return "*DAMPING_PART_MASS\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        /// <summary>
        /// Builds a new list per call; each getter reads its property when invoked, in the same
        /// order and widths as Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                 // Def line 0
                 Tuple.Create(new Func<object>(() => pid), "pid", 10),
                 Tuple.Create(new Func<object>(() => lcid), "lcid", 10),
                 Tuple.Create(new Func<object>(() => sf), "sf", 10),
                 Tuple.Create(new Func<object>(() => flag), "flag", 10),
                 Tuple.Create(new Func<object>(() => unused1), "unused1", 40),
            };
        }

    }
}
