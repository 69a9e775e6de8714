/*
 * Models a per-part stiffness damping card: an integer part id, a floating point coefficient and a
 * 60-column string filler, so 10+10+60 gives 80 columns. As in the other keyword classes, a shared
 * static table and a per-call getter list describe the same three fields. ToString adds the fixed
 * heading line before writeDyna's output.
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
    public class DampingPartStiffness : FemDamping, IKeyWord, IKeyWordSubset
    {
        private static readonly List<Tuple<Type, String, int>> Mydef;

        // Extent line 0
        public long pid { get; set; }
        public double coef { get; set; }
        public string unused1 { get; set; }

        static DampingPartStiffness()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                 // Def line 0
                 Tuple.Create(typeof(long), "pid", 10),
                 Tuple.Create(typeof(double), "coef", 10),
                 Tuple.Create(typeof(string), "unused1", 60),

            };
        }

        /// <summary>
        /// Returns the static list itself, shared by all instances; nothing copies it.
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        private readonly List<String> _names = new List<string> { "*DAMPING_PART_STIFFNESS" };
        public List<string> Names { get { return _names; } }
        public List<string> Options { get { return _options; } set { _options = value; } }

        private List<String> _options = new List<string>();

        public override string ToString()
        {
            return "*DAMPING_PART_STIFFNESS\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        /// <summary>
        /// Built anew on each call; the getters read pid, coef and unused1 when invoked and match
        /// Mydef entry for entry.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                 // Def line 0
                 Tuple.Create(new Func<object>(() => pid), "pid", 10),
                 Tuple.Create(new Func<object>(() => coef), "coef", 10),
                 Tuple.Create(new Func<object>(() => unused1), "unused1", 60),
            };
        }
    }
}
