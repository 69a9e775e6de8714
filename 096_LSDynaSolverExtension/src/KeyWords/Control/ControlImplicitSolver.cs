/*
 * Represents the implicit linear solver control keyword as ten numeric settings plus a trailing
 * 70-column string, with _DYN and _SPR subclasses that change only the header. Callers set the
 * properties. Mydef describes their types, names and widths, and GetDefinition2 exposes matching
 * getters. ToString joins the header, a newline and writeDyna's output.
 */
namespace LSDynaSolverExtension.KeyWords.Control
{
    using System;
    using System.Collections.Generic;
    using global::LSDynaSolverExtension.FEM;

    public class ControlImplicitSolver : FemControl, IKeyWord, IKeyWordSubset
        {
            private List<string> _options = new List<string>();

            private readonly List<string> _names = new List<string> { "*CONTROL_IMPLICIT_SOLVER" };
            public new List<string> Names { get { return _names; } }
            public new List<string> Options { set { _options = value; } get { return _options; } }



            public long lsolvr { get; set; }
            public long lprint { get; set; }
            public long negev { get; set; }
            public long order { get; set; }
            public long drcm { get; set; }
            public double drcprm { get; set; }
            public long autospc { get; set; }
            public double autotol { get; set; }
            public long lcpack { get; set; }
            public long mtxdmp { get; set; }
            /// <summary>
            /// unused is the only string field and the only one wider than 10 columns. It stays
            /// null unless a caller sets it.
            /// </summary>
            public string unused { get; set; }


            /// <summary>
            /// Widths total 170: ten fields of 10, where the first eight fill 80, plus 70 for
            /// unused. The list is static and shared, so edits to the list GetDefinition returns
            /// affect all instances.
            /// </summary>
            readonly static List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> { 
        new Tuple<Type, string, int>(typeof(long), "lsolvr", 10),
        new Tuple<Type, string, int>(typeof(long), "lprint", 10),
        new Tuple<Type, string, int>(typeof(long), "negev", 10),
        new Tuple<Type, string, int>(typeof(long), "order", 10),
        new Tuple<Type, string, int>(typeof(long), "drcm", 10),
        new Tuple<Type, string, int>(typeof(double), "drcprm", 10),
        new Tuple<Type, string, int>(typeof(long), "autospc", 10),
        new Tuple<Type, string, int>(typeof(double), "autotol", 10),
        new Tuple<Type, string, int>(typeof(long), "lcpack", 10),
        new Tuple<Type, string, int>(typeof(long), "mtxdmp", 10),
        new Tuple<Type, string, int>(typeof(string), "unused", 70),
         };
            new public List<Tuple<Type, string, int>> GetDefinition()
            {

                return Mydef;
            }
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_SOLVER" + "\n" + this.writeDyna();
        }
        /// <summary>
        /// Each entry pairs a getter with the same name and width as in Mydef. The getter for
        /// unused yields null if the property was never set.
        /// </summary>
        public new List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>{ 
        new Tuple<Func<object>, string, int>(()=>{return lsolvr;}, "lsolvr", 10),
        new Tuple<Func<object>, string, int>(()=>{return lprint;}, "lprint", 10),
        new Tuple<Func<object>, string, int>(()=>{return negev;}, "negev", 10),
        new Tuple<Func<object>, string, int>(()=>{return order;}, "order", 10),
        new Tuple<Func<object>, string, int>(()=>{return drcm;}, "drcm", 10),
        new Tuple<Func<object>, string, int>(()=>{return drcprm;}, "drcprm", 10),
        new Tuple<Func<object>, string, int>(()=>{return autospc;}, "autospc", 10),
        new Tuple<Func<object>, string, int>(()=>{return autotol;}, "autotol", 10),
        new Tuple<Func<object>, string, int>(()=>{return lcpack;}, "lcpack", 10),
        new Tuple<Func<object>, string, int>(()=>{return mtxdmp;}, "mtxdmp", 10),
        new Tuple<Func<object>, string, int>(()=>{return unused;}, "unused", 70),
         };
        }
    }

    /// <summary>
    /// Inherits everything from ControlImplicitSolver; only the header gains _DYN.
    /// </summary>
    public class ControlImplicitSolverDyn : ControlImplicitSolver
    {
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_SOLVER_DYN" + "\n" + this.writeDyna();
        }
    }
    public class ControlImplicitSolverSpr : ControlImplicitSolver
    {
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_SOLVER_SPR" + "\n" + this.writeDyna();
        }
    }
}
