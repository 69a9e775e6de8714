using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Load
{
    public class LoadBeam : FemLoad, IKeyWord, IKeyWordSubset
    {
        /*
            EID. Element ID or *ELEMENT ID.
            DAL. Distance from first node as used in the mesh section, see Figure 108.2.
            LCID. Load curve ID defining the load acting on the beam element.These load curves can also be referenced in the*INITIAL_STRESS_BEAM definition.
            SF. Scale factor for load curve(on curve definition with LCID.).
        */
        public long eid { get; set; }
        /// <summary>
        /// dal is typed long, so any fractional distance cannot be held here.
        /// </summary>
        public long dal { get; set; }
        public long lcid { get; set; }
        public double sf { get; set; } 
        /// <summary>
        /// unused1 is 40 wide and pads the line: 4 x 10 + 40 = 80 columns.
        /// </summary>
        public string unused1 { get; set; }

        readonly List<string> _names = new List<string> { @"*LOAD_BEAM_ELEMENT" };
        List<string> _options = new List<string>();
        
        static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long), "eid", 10),
            Tuple.Create(typeof(long), "dal", 10),
            Tuple.Create(typeof(long), "lcid", 10),
            Tuple.Create(typeof(double), "sf", 10),
            Tuple.Create(typeof(string), "unused1", 40),
        };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
            Tuple.Create(new Func<object>(() => eid), "eid",10),
            Tuple.Create(new Func<object>(() => dal), "dal",10),
            Tuple.Create(new Func<object>(() => lcid), "lcid",10),
            Tuple.Create(new Func<object>(() => sf), "sf",10),
            Tuple.Create(new Func<object>(() => unused1), "unused1",40),
            };
        }

        public List<string> Names => _names;

        public List<string> Options
        {
            get => _options;
            set => _options = value;
        }

        public override string ToString()
        {
            // This keyword string starts with one asterisk, matching Names, which holds
            // "*LOAD_BEAM_ELEMENT".
            return "*LOAD_BEAM_ELEMENT\n" + this.writeDyna();
        }
    }
}
