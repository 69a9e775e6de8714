/*
 * Models one node-temperature card over time: nid, ts, tb and lcid take 10 columns each and
 * unused1 fills the last 40, giving an 80-column line. GetDefinition gives the static types and
 * widths, GetDefinition2 gives getters in that same order, and ToString puts the
 * *LOAD_THERMAL_VARIABLE_NODE header in front of the text from writeDyna.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Load
{
    /*
        * LOAD_THERMAL_VARIABLE_NODE, Table 215.7: THERMAL_VARIABLE_NODE
        Nodal ID.
        Nodal temperature.
        Time curve ID(see *DEFINE_CURVE) for defining nodal temperature versus time.
    */
    public class LoadThermalVariableNode : FemLoad, IKeyWord, IKeyWordSubset
    {
        public long nid { get; set; }
        
        public  double ts { get; set; }
        public  double tb { get; set; }
        
        public long lcid { get; set; }

        public string unused1 { get; set; }

        /// <summary>
        /// Static and returned by reference from GetDefinition, so a caller that changes it changes
        /// the layout for every instance.
        /// </summary>
        static readonly List<Tuple<Type, string,int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long), "nid",10),
            Tuple.Create(typeof(double), "ts",10),
            Tuple.Create(typeof(double), "tb",10),
            Tuple.Create(typeof(long), "lcid",10),
            Tuple.Create(typeof(string), "unused1",40),
        };

        public List<Tuple<Type, string,int>> GetDefinition()
        {
            return Mydef;
        }

        public List<string> Names => _names;

        /// <summary>
        /// The setter stores the caller's list itself rather than a copy; the default is an empty
        /// list.
        /// </summary>
        public List<string> Options
        {
            get => _options;
            set => _options = value;
        }

        public override string ToString()
        {
            return "*LOAD_THERMAL_VARIABLE_NODE\n" + this.writeDyna();
        }

        public List<Tuple<Func<object>, string,int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string,int>>()
            {
            Tuple.Create(new Func<object>(() => nid), "nid",10),
            Tuple.Create(new Func<object>(() => ts), "ts",10),
            Tuple.Create(new Func<object>(() => tb), "tb",10),
            Tuple.Create(new Func<object>(() => lcid), "lcid",10),
            Tuple.Create(new Func<object>(() => unused1), "unused1",40),
            };
        }
    
        private List<string> _options = new List<string>();
        /// <summary>
        /// Holds THERMAL_VARIABLE_NODE, without the *LOAD_ prefix used in ToString.
        /// </summary>
        private readonly List<string> _names = new List<string> { @"THERMAL_VARIABLE_NODE" };
    }
}
