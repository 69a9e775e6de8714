/*
 * Describes one node-temperature card as three fixed-width fields (nid, ts and a 60-wide unused1,
 * 80 columns in all) and renders it as text under a *LOAD_THERMAL_CONSTANT_NODE header.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Load
{
    /*
        Nodal ID.
        Nodal temperature.
        Declared but not used.
    */
    public class LoadThermalConstantNode : FemLoad, IKeyWord, IKeyWordSubset
    {
        public long nid { get; set; }
        
        public  double ts { get; set; }
   
        public string unused1 { get; set; }
 
        /// <summary>
        /// Order and widths here must match GetDefinition2 entry for entry; the list is static, so
        /// every object shares one instance.
        /// </summary>
        static readonly List<Tuple<Type, string,int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long), "nid",10),
            Tuple.Create(typeof(double), "ts",10),
            Tuple.Create(typeof(string), "unused1",60),
        };

        public List<Tuple<Type, string,int>> GetDefinition()
        {
            return Mydef;
        }

        public List<string> Names => _names;

        public List<string> Options
        {
            get => _options;
            set => _options = value;
        }

        public override string ToString()
        {

            return "*LOAD_THERMAL_CONSTANT_NODE\n" + this.writeDyna();
        }

        /// <summary>
        /// Each getter reads its property when it is invoked, not when this list is built, so later
        /// edits to nid or ts still show up.
        /// </summary>
        public List<Tuple<Func<object>, string,int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string,int>>()
            {
            Tuple.Create(new Func<object>(() => nid), "nid",10),
            Tuple.Create(new Func<object>(() => ts), "ts",10),
            Tuple.Create(new Func<object>(() => unused1), "unused1",60),
            };
        }
    
        private List<string> _options = new List<string>();
        /// <summary>
        /// Holds THERMAL_CONSTANT_NODE without the *LOAD_ prefix that ToString writes.
        /// </summary>
        private readonly List<string> _names = new List<string> { @"THERMAL_CONSTANT_NODE" };
    }
}
