/*
 * Extends the thermal solver keyword with seven more settings from msglvl to tsf. Its text is
 * built in two steps: first the base card from a fresh ControlThermalSolver, then this object's
 * writeDyna output.
 */
namespace LSDynaSolverExtension.KeyWords.Control
{
    using System;
    using System.Collections.Generic;

    public class ControlThermalSolver2 : ControlThermalSolver, IKeyWord, IKeyWordSubset
    {


        public long msglvl { get; set; }
        public long maxitr { get; set; }
        public double abstol { get; set; }
        public double reltol { get; set; }
        public double omega { get; set; }
        public string unused { get; set; }
        public double tsf { get; set; }

        /// <summary>
        /// Widths 5 × 10 + 20 + 10 = 80. This private list is separate from the base class's Mydef,
        /// which still describes the first eight fields.
        /// </summary>
        readonly static List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> { 
        new Tuple<Type, string, int>(typeof(long), "msglvl", 10),
        new Tuple<Type, string, int>(typeof(long), "maxitr", 10),
        new Tuple<Type, string, int>(typeof(double), "abstol", 10),
        new Tuple<Type, string, int>(typeof(double), "reltol", 10),
        new Tuple<Type, string, int>(typeof(double), "omega", 10),
        new Tuple<Type, string, int>(typeof(string), "unused", 20),
        new Tuple<Type, string, int>(typeof(double), "tsf", 10),
         };
        new public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// The base fields are copied onto a new ControlThermalSolver so that its ToString runs on
        /// an object whose runtime type is the base class. The + operator calls that ToString, and
        /// no separator is inserted between the two parts.
        /// </summary>
        public override string ToString()
        {
            ControlThermalSolver baseCloned = new ControlThermalSolver();
            baseCloned.DeepCloneFields( this);

            return baseCloned + this.writeDyna();
        }
        public new List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>{ 
        new Tuple<Func<object>, string, int>(()=>{return msglvl;}, "msglvl", 10),
        new Tuple<Func<object>, string, int>(()=>{return maxitr;}, "maxitr", 10),
        new Tuple<Func<object>, string, int>(()=>{return abstol;}, "abstol", 10),
        new Tuple<Func<object>, string, int>(()=>{return reltol;}, "reltol", 10),
        new Tuple<Func<object>, string, int>(()=>{return omega;}, "omega", 10),
        new Tuple<Func<object>, string, int>(()=>{return unused;}, "unused", 20),
        new Tuple<Func<object>, string, int>(()=>{return tsf;}, "tsf", 10),
         };
        }
    }
}
