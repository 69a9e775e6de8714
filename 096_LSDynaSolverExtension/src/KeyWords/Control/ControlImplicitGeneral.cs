/*
 * Describes the implicit general control keyword, holding eight settings from imflag to zero_v and
 * turning them into keyword text. The static Mydef table gives each field's type, name and width.
 * GetDefinition2 gives getters for the same fields in the same order, so the two lists describe
 * one layout and have to change together. ToString emits the header line and then writeDyna's
 * text; ControlImplicitGeneralDyn and ControlImplicitGeneralSpr differ only in that header.
 */
namespace LSDynaSolverExtension.KeyWords.Control
{
    using System;
    using System.Collections.Generic;
    using global::LSDynaSolverExtension.FEM;

    public class ControlImplicitGeneral : FemControl, IKeyWord, IKeyWordSubset
        {
            private List<string> _options = new List<string>();

            private readonly List<string> _names = new List<string> { "*CONTROL_IMPLICIT_GENERAL" };
            /// <summary>
            /// These hide, rather than override, the base members, so which one runs depends on the
            /// static type of the reference.
            /// </summary>
            public new List<string> Names { get { return _names; } }
            public new List<string> Options { set { _options = value; } get { return _options; } }



            public long imflag { get; set; }
            public double dt0 { get; set; }
            public long imform { get; set; }
            public long nsbs { get; set; }
            public long igs { get; set; }
            public long cnstn { get; set; }
            public long form { get; set; }
            public long zero_v { get; set; }


            /// <summary>
            /// One list per type, shared across all instances; 8 fields × 10 columns give an
            /// 80-column layout.
            /// </summary>
            readonly static List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> { 
        new Tuple<Type, string, int>(typeof(long), "imflag", 10),
        new Tuple<Type, string, int>(typeof(double), "dt0", 10),
        new Tuple<Type, string, int>(typeof(long), "imform", 10),
        new Tuple<Type, string, int>(typeof(long), "nsbs", 10),
        new Tuple<Type, string, int>(typeof(long), "igs", 10),
        new Tuple<Type, string, int>(typeof(long), "cnstn", 10),
        new Tuple<Type, string, int>(typeof(long), "form", 10),
        new Tuple<Type, string, int>(typeof(long), "zero_v", 10),
         };
            new public List<Tuple<Type, string, int>> GetDefinition()
            {

                return Mydef;
            }
        /// <summary>
        /// This literal matches the single entry in _names, so a keyword rename has to change both.
        /// </summary>
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_GENERAL" + "\n" + this.writeDyna();
        }
        public new List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>{ 
        new Tuple<Func<object>, string, int>(()=>{return imflag;}, "imflag", 10),
        new Tuple<Func<object>, string, int>(()=>{return dt0;}, "dt0", 10),
        new Tuple<Func<object>, string, int>(()=>{return imform;}, "imform", 10),
        new Tuple<Func<object>, string, int>(()=>{return nsbs;}, "nsbs", 10),
        new Tuple<Func<object>, string, int>(()=>{return igs;}, "igs", 10),
        new Tuple<Func<object>, string, int>(()=>{return cnstn;}, "cnstn", 10),
        new Tuple<Func<object>, string, int>(()=>{return form;}, "form", 10),
        new Tuple<Func<object>, string, int>(()=>{return zero_v;}, "zero_v", 10),
         };
        }
    }

    /// <summary>
    /// Reuses every field, Names and both definitions; only the header written by ToString gains
    /// the _DYN suffix.
    /// </summary>
    public class ControlImplicitGeneralDyn : ControlImplicitGeneral
    {
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_GENERAL_DYN" + "\n" + this.writeDyna();
        }
    }
    public class ControlImplicitGeneralSpr : ControlImplicitGeneral
    {
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_GENERAL_SPR" + "\n" + this.writeDyna();
        }
    }
}
