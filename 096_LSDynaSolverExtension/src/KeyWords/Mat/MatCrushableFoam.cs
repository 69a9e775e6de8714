/*
 * Models the *MAT_CRUSHABLE_FOAM keyword as a set of settable properties and turns it into text.
 * GetDefinition returns the static field schema of type, name and width. GetDefinition2 pairs the
 * same names and widths, in the same order, with getters for the current values. ToString puts the
 * keyword line before whatever writeDyna produces from this object. No method here fills the
 * values from an engineering material, so callers assign the properties directly.
 */
using LSDynaSolverExtension;
using LSDynaSolverExtension.FEM;
using Melmedex.EngineeringData.Material;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Mat
{
    public class MatCrushableFoam : Material, IKeyWord, IKeyWordSubset
    {
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*MAT_CRUSHABLE_FOAM" };

        /// <summary>
        /// Eight 10-wide fields make one 80-character run, and unused is a string that fills the
        /// last slot. The order and widths must match GetDefinition2 entry for entry.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> {
                Tuple.Create(typeof (long), "ID", 10),    
                Tuple.Create(typeof (double), "ro", 10),
                Tuple.Create(typeof (double), "E", 10),
                Tuple.Create(typeof (double), "pr", 10),
                Tuple.Create(typeof (long), "lcid", 10),     
                Tuple.Create(typeof (double), "tsc", 10), 
                Tuple.Create(typeof (double), "damp", 10 ),
                Tuple.Create(typeof (string), "unused", 10)
               
        };
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }
        public double ro { get; set; }
        public double E { get; set; }
        public double pr { get; set; }
        /// <summary>
        /// lcid is a long, which matches the typeof(long) entry in Mydef; the other numeric fields
        /// are doubles.
        /// </summary>
        public long lcid { get; set; }
        public double tsc { get; set; }
        public double damp { get; set; }
        public string unused { get; set; }

        public List<string> Names
        {
            get { return _names; }
        }


        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        public override string ToString()
        {
            return "*MAT_CRUSHABLE_FOAM\n" + this.writeDyna();
        }
        /// <summary>
        /// Builds a new list on every call. Each lambda captures this, so it returns the property's
        /// value at the moment it is invoked, not when the list was built.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(()=>ID, "ID", 10),
                Tuple.Create<Func<object>, string, int>(()=>ro, "ro", 10),
                Tuple.Create<Func<object>, string, int>(()=>E, "E", 10),
                Tuple.Create<Func<object>, string, int>(()=>pr, "pr", 10),
                Tuple.Create<Func<object>, string, int>(()=>lcid, "lcid", 10),
                Tuple.Create<Func<object>, string, int>(()=>tsc, "tsc", 10),
                Tuple.Create<Func<object>, string, int>(()=>damp, "damp", 10),
                Tuple.Create<Func<object>, string, int>(()=>unused, "unused", 10),
            };
        }
        
    }
}
