/*
 * Models the implicit solution control keyword as twenty-four settings from nsolvr to arctim, with
 * _DYN and _SPR header variants. Callers set the properties. Mydef and GetDefinition2 describe
 * those properties by name and width, and ToString writes the header followed by writeDyna's text.
 * Every field is 10 columns wide, so the 24 fields span 240 columns, three groups of eight
 * ten-column fields.
 */
namespace LSDynaSolverExtension.KeyWords.Control
{
    using System;
    using System.Collections.Generic;
    using global::LSDynaSolverExtension.FEM;

    public class ControlImplicitSolution : FemControl, IKeyWord, IKeyWordSubset
        {
            private List<string> _options = new List<string>();

            private readonly List<string> _names = new List<string> { "*CONTROL_IMPLICIT_SOLUTION" };
            /// <summary>
            /// Options' setter replaces the whole list, and the list starts out empty rather than
            /// null.
            /// </summary>
            public new List<string> Names { get { return _names; } }
            public new List<string> Options { set { _options = value; } get { return _options; } }



            /// <summary>
            /// Mydef's type entries mirror these property types (long or double), so a type changed
            /// here has to change there too.
            /// </summary>
            public long nsolvr { get; set; }
            public long ilimit { get; set; }
            public double maxref { get; set; }
            public double dctol { get; set; }
            public double ectol { get; set; }
            public double rctol { get; set; }
            public double lstol { get; set; }
            public double abstol { get; set; }
            public long dnorm { get; set; }
            public long diverg { get; set; }
            public long istif { get; set; }
            public long nlprint { get; set; }
            public long nlnorm { get; set; }
            public long d3itctl { get; set; }
            public long cpchk { get; set; }
            /// <summary>
            /// unused1 is a string but takes a normal 10-column slot between cpchk and arcctl,
            /// which keeps arcctl and the fields after it in their positions. Like any unset string
            /// property, it is null by default.
            /// </summary>
            public string unused1 { get; set; }
            public long arcctl { get; set; }
            public long arcdir { get; set; }
            public double arclen { get; set; }
            public long arcmth { get; set; }
            public long arcdmp { get; set; }
            public double arcpsi { get; set; }
            public double arcalf { get; set; }
            public double arctim { get; set; }


            /// <summary>
            /// GetDefinition returns this list as is, so every instance and caller sees the same
            /// one. Its order and widths match GetDefinition2 entry for entry.
            /// </summary>
            readonly static List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> { 
        new Tuple<Type, string, int>(typeof(long), "nsolvr", 10),
        new Tuple<Type, string, int>(typeof(long), "ilimit", 10),
        new Tuple<Type, string, int>(typeof(double), "maxref", 10),
        new Tuple<Type, string, int>(typeof(double), "dctol", 10),
        new Tuple<Type, string, int>(typeof(double), "ectol", 10),
        new Tuple<Type, string, int>(typeof(double), "rctol", 10),
        new Tuple<Type, string, int>(typeof(double), "lstol", 10),
        new Tuple<Type, string, int>(typeof(double), "abstol", 10),
        new Tuple<Type, string, int>(typeof(long), "dnorm", 10),
        new Tuple<Type, string, int>(typeof(long), "diverg", 10),
        new Tuple<Type, string, int>(typeof(long), "istif", 10),
        new Tuple<Type, string, int>(typeof(long), "nlprint", 10),
        new Tuple<Type, string, int>(typeof(long), "nlnorm", 10),
        new Tuple<Type, string, int>(typeof(long), "d3itctl", 10),
        new Tuple<Type, string, int>(typeof(long), "cpchk", 10),
        new Tuple<Type, string, int>(typeof(string), "unused1", 10),
        new Tuple<Type, string, int>(typeof(long), "arcctl", 10),
        new Tuple<Type, string, int>(typeof(long), "arcdir", 10),
        new Tuple<Type, string, int>(typeof(double), "arclen", 10),
        new Tuple<Type, string, int>(typeof(long), "arcmth", 10),
        new Tuple<Type, string, int>(typeof(long), "arcdmp", 10),
        new Tuple<Type, string, int>(typeof(double), "arcpsi", 10),
        new Tuple<Type, string, int>(typeof(double), "arcalf", 10),
        new Tuple<Type, string, int>(typeof(double), "arctim", 10),
         };
            /// <summary>
            /// Hides the base GetDefinition, so a caller typed as FemControl gets the base version
            /// instead of this table.
            /// </summary>
            new public List<Tuple<Type, string, int>> GetDefinition()
            {

                return Mydef;
            }
        /// <summary>
        /// Header text and a newline come first, then writeDyna's rendering; nothing is appended
        /// after it.
        /// </summary>
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_SOLUTION" + "\n" + this.writeDyna();
        }
        /// <summary>
        /// Creates a fresh list on each call. The getters box long and double values each time they
        /// run, and they read the object's state at that moment, not when the list was built.
        /// </summary>
        public new List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>{ 
        new Tuple<Func<object>, string, int>(()=>{return nsolvr;}, "nsolvr", 10),
        new Tuple<Func<object>, string, int>(()=>{return ilimit;}, "ilimit", 10),
        new Tuple<Func<object>, string, int>(()=>{return maxref;}, "maxref", 10),
        new Tuple<Func<object>, string, int>(()=>{return dctol;}, "dctol", 10),
        new Tuple<Func<object>, string, int>(()=>{return ectol;}, "ectol", 10),
        new Tuple<Func<object>, string, int>(()=>{return rctol;}, "rctol", 10),
        new Tuple<Func<object>, string, int>(()=>{return lstol;}, "lstol", 10),
        new Tuple<Func<object>, string, int>(()=>{return abstol;}, "abstol", 10),
        new Tuple<Func<object>, string, int>(()=>{return dnorm;}, "dnorm", 10),
        new Tuple<Func<object>, string, int>(()=>{return diverg;}, "diverg", 10),
        new Tuple<Func<object>, string, int>(()=>{return istif;}, "istif", 10),
        new Tuple<Func<object>, string, int>(()=>{return nlprint;}, "nlprint", 10),
        new Tuple<Func<object>, string, int>(()=>{return nlnorm;}, "nlnorm", 10),
        new Tuple<Func<object>, string, int>(()=>{return d3itctl;}, "d3itctl", 10),
        new Tuple<Func<object>, string, int>(()=>{return cpchk;}, "cpchk", 10),
        new Tuple<Func<object>, string, int>(()=>{return unused1;}, "unused1", 10),
        new Tuple<Func<object>, string, int>(()=>{return arcctl;}, "arcctl", 10),
        new Tuple<Func<object>, string, int>(()=>{return arcdir;}, "arcdir", 10),
        new Tuple<Func<object>, string, int>(()=>{return arclen;}, "arclen", 10),
        new Tuple<Func<object>, string, int>(()=>{return arcmth;}, "arcmth", 10),
        new Tuple<Func<object>, string, int>(()=>{return arcdmp;}, "arcdmp", 10),
        new Tuple<Func<object>, string, int>(()=>{return arcpsi;}, "arcpsi", 10),
        new Tuple<Func<object>, string, int>(()=>{return arcalf;}, "arcalf", 10),
        new Tuple<Func<object>, string, int>(()=>{return arctim;}, "arctim", 10),
         };
        }
    }

    /// <summary>
    /// Only the keyword header changes; fields, both definitions and Names come from
    /// ControlImplicitSolution.
    /// </summary>
    public class ControlImplicitSolutionDyn : ControlImplicitSolution
    {
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_SOLUTION_DYN" + "\n" + this.writeDyna();
        }
    }
    public class ControlImplicitSolutionSpr : ControlImplicitSolution
    {
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_SOLUTION_SPR" + "\n" + this.writeDyna();
        }
    }
}
