/*
 * Models a global damping card: one integer load curve id followed by seven floating point values,
 * laid out as eight 10-column fields that total 80 columns. A static table of type, name and width
 * is shared by every instance. GetDefinition2 pairs the same names and widths with getters over
 * the current property values. ToString prefixes the fixed heading and a newline to the output of
 * KeyWordExtensionMethodClass.writeDyna for this object.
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
    public class DampingGlobal: FemDamping, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Filled once by the static constructor before first use; GetDefinition returns this same
        /// instance to all callers.
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef;

        // Extent line 0
        public long lcid { get; set; }
        public double valdmp { get; set; }
        public double stx { get; set; }
        public double sty { get; set; }
        public double stz { get; set; }
        public double srx { get; set; }
        public double sry { get; set; }
        public double srz { get; set; }

        static DampingGlobal()
        {
            Mydef = new List<Tuple<Type, string, int>>
            {
                 // Def line 0
                 Tuple.Create(typeof(long), "lcid", 10),
                 Tuple.Create(typeof(double), "valdmp", 10),
                 Tuple.Create(typeof(double), "stx", 10),
                 Tuple.Create(typeof(double), "sty", 10),
                 Tuple.Create(typeof(double), "stz", 10),
                 Tuple.Create(typeof(double), "srx", 10),
                 Tuple.Create(typeof(double), "sry", 10),
                 Tuple.Create(typeof(double), "srz", 10),
            };
        }

        /// <summary>
        /// No copy is made, so edits by a caller reach every DampingGlobal.
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        private List<String> _options = new List<string>();
        private readonly List<String> _names = new List<string> { "*DAMPING_GLOBAL" };
        public List<string> Names { get { return _names; } }
        public List<string> Options { get { return _options; } set { _options = value; } }


        public override string ToString()
        {
            return "*DAMPING_GLOBAL\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        /// <summary>
        /// Each call allocates a new list. The lambdas read lcid, valdmp and the other properties
        /// at the moment they are invoked, so the list tracks later changes to this object and
        /// follows Mydef entry for entry.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                 // Def line 0
                 Tuple.Create(new Func<object>(() => lcid), "lcid", 10),
                 Tuple.Create(new Func<object>(() => valdmp), "valdmp", 10),
                 Tuple.Create(new Func<object>(() => stx), "stx", 10),
                 Tuple.Create(new Func<object>(() => sty), "sty", 10),
                 Tuple.Create(new Func<object>(() => stz), "stz", 10),
                 Tuple.Create(new Func<object>(() => srx), "srx", 10),
                 Tuple.Create(new Func<object>(() => sry), "sry", 10),
                 Tuple.Create(new Func<object>(() => srz), "srz", 10),
            };
        }

    }
}
