/*
 * Holds a *CHANGE_VELOCITY_RIGID_BODY entry: a pid, six double values vx to vzr and an unused
 * string. Mydef gives their types, names and widths. GetDefinition2 gives the same names and
 * widths in the same order as closures over the live properties. ToString writes the fixed header
 * line, then the text that KeyWordExtensionMethodClass.writeDyna returns.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Change
{
    /// <summary>
    /// Class for the ChangeVelocityRigidBody
    /// </summary>
    public class ChangeVelocityRigidBody : Velocity, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Options starts empty and is not read by ToString. Without IComplexKeyWord, this class
        /// has no MainOption.
        /// </summary>
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string>(new[] { "*CHANGE_VELOCITY_RIGID_BODY" });



        /// <summary>
        /// Eight 10-wide fields, 10 × 8 = 80 columns, fit a single group, unlike ChangeVelocity,
        /// which spreads its fields over two 80-column groups.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(System.Int64), "pid", 10),
                Tuple.Create(typeof(double), "vx", 10),
                Tuple.Create(typeof(double), "vy", 10),
                Tuple.Create(typeof(double), "vz", 10),
                Tuple.Create(typeof(double), "vxr", 10),
                Tuple.Create(typeof(double), "vyr", 10),
                Tuple.Create(typeof(double), "vzr", 10),
                Tuple.Create(typeof(string), "unused1", 10)
            };
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public Int64 pid { get; set; }
        public double vx { get; set; }
        public double vy { get; set; }
        public double vz { get; set; }
        public double vxr { get; set; }
        public double vyr { get; set; }
        public double vzr { get; set; }
        public string unused1 { get; set; }

        public List<string> Names => _names;
        public List<string> Options { get => _options; set => _options = value; }

        public override string ToString()
        {
            // The header is fixed, so options never change the keyword name written here.
            return "*CHANGE_VELOCITY_RIGID_BODY" + "\n"
                   + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Parallel to Mydef entry for entry, with values read when each closure runs.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => pid,    "pid",    10),
                Tuple.Create<Func<object>, string, int>(() => vx,     "vx",     10),
                Tuple.Create<Func<object>, string, int>(() => vy,     "vy",     10),
                Tuple.Create<Func<object>, string, int>(() => vz,     "vz",     10),
                Tuple.Create<Func<object>, string, int>(() => vxr,    "vxr",    10),
                Tuple.Create<Func<object>, string, int>(() => vyr,    "vyr",    10),
                Tuple.Create<Func<object>, string, int>(() => vzr,    "vzr",    10),
                Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 10),
            };
        }
    }
}
