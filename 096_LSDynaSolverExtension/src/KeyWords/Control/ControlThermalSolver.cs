/*
 * Models the thermal solver control keyword as eight fields and renders it as a header line plus
 * writeDyna's text. Besides the Mydef table and the GetDefinition2 getters, it offers
 * DeepCloneFields. ControlThermalSolver2 uses that method to build a plain ControlThermalSolver
 * carrying its values and to print the base card through it.
 */
namespace LSDynaSolverExtension.KeyWords.Control
{
    using System;
    using System.Collections.Generic;
    using global::LSDynaSolverExtension.FEM;

    public class ControlThermalSolver : FemControl, IKeyWord, IKeyWordSubset
        {
            private List<string> _options = new List<string>();

            private readonly List<string> _names = new List<string> { "*CONTROL_THERMAL_SOLVER" };
            public new List<string> Names { get { return _names; } }
            public new List<string> Options { set { _options = value; } get { return _options; } }



            public long atype { get; set; }
            public long ptype { get; set; }
            public long solver { get; set; }
            public double cgtol { get; set; }
            public long gpt { get; set; }
            public double eqheat { get; set; }
            public double fwork { get; set; }
            public double sbc { get; set; }


            /// <summary>
            /// 8 fields × 10 columns = 80. The static list is shared and returned by reference.
            /// </summary>
            readonly static List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> { 
        new Tuple<Type, string, int>(typeof(long), "atype", 10),
        new Tuple<Type, string, int>(typeof(long), "ptype", 10),
        new Tuple<Type, string, int>(typeof(long), "solver", 10),
        new Tuple<Type, string, int>(typeof(double), "cgtol", 10),
        new Tuple<Type, string, int>(typeof(long), "gpt", 10),
        new Tuple<Type, string, int>(typeof(double), "eqheat", 10),
        new Tuple<Type, string, int>(typeof(double), "fwork", 10),
        new Tuple<Type, string, int>(typeof(double), "sbc", 10),
         };
            new public List<Tuple<Type, string, int>> GetDefinition()
            {

                return Mydef;
            }

            /// <summary>
            /// Copies the eight values from the argument into this instance, so the parameter named
            /// copy is the source. All eight are value types, so nothing is shared afterwards.
            /// _options is not copied and stays this instance's own list. The method is internal,
            /// so only code in this assembly can call it.
            /// </summary>
            internal void DeepCloneFields(ControlThermalSolver copy)
            {
                this.atype = copy.atype;
                this.ptype = copy.ptype;
                this.solver = copy.solver;
                this.cgtol = copy.cgtol;
                this.gpt = copy.gpt;
                this.eqheat = copy.eqheat;
                this.fwork = copy.fwork;
                this.sbc = copy.sbc;
            }
        /// <summary>
        /// ControlThermalSolver2 reaches this method through string concatenation, so the header
        /// and the base fields in its output come from here.
        /// </summary>
        public override string ToString()
        {
            return "*CONTROL_THERMAL_SOLVER" + "\n" + this.writeDyna();
        }
        public new List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>{ 
        new Tuple<Func<object>, string, int>(()=>{return atype;}, "atype", 10),
        new Tuple<Func<object>, string, int>(()=>{return ptype;}, "ptype", 10),
        new Tuple<Func<object>, string, int>(()=>{return solver;}, "solver", 10),
        new Tuple<Func<object>, string, int>(()=>{return cgtol;}, "cgtol", 10),
        new Tuple<Func<object>, string, int>(()=>{return gpt;}, "gpt", 10),
        new Tuple<Func<object>, string, int>(()=>{return eqheat;}, "eqheat", 10),
        new Tuple<Func<object>, string, int>(()=>{return fwork;}, "fwork", 10),
        new Tuple<Func<object>, string, int>(()=>{return sbc;}, "sbc", 10),
         };
        }
    }
}
