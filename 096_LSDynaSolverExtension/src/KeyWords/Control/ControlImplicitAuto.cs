/*
 * Models the implicit automatic time step control keyword as eight typed fields, with _DYN and
 * _SPR variants, and turns them into keyword text. Mydef gives each field's type, name and column
 * width. GetDefinition2 pairs the same names and widths with getters that read the current values.
 * ToString writes the keyword header, a newline and then whatever writeDyna returns; the two
 * subclasses change only that header.
 */
namespace LSDynaSolverExtension.KeyWords.Control
{
    using System;
    using System.Collections.Generic;
    using global::LSDynaSolverExtension.FEM;

    public class ControlImplicitAuto : FemControl, IKeyWord, IKeyWordSubset
        {
            private List<string> _options = new List<string>();

            private readonly List<string> _names = new List<string> { "*CONTROL_IMPLICIT_AUTO" };
            /// <summary>
            /// Declared with new, so these hide the base members rather than override them. Code
            /// holding a FemControl reference reaches the base Names and Options, not these.
            /// </summary>
            public new List<string> Names { get { return _names; } }
            public new List<string> Options { set { _options = value; } get { return _options; } }



            public long iauto { get; set; }
            public long iteopt { get; set; }
            public long itewin { get; set; }
            public double dtmin { get; set; }
            public double dtmax { get; set; }
            public double dtexp { get; set; }
            public long kfail { get; set; }
            public long kcycle { get; set; }


            /// <summary>
            /// One static list is shared by all instances, and GetDefinition returns it by
            /// reference, so altering the returned list changes the layout for every
            /// ControlImplicitAuto. Eight fields of width 10 fill 80 columns.
            /// </summary>
            readonly static List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> { 
        new Tuple<Type, string, int>(typeof(long), "iauto", 10),
        new Tuple<Type, string, int>(typeof(long), "iteopt", 10),
        new Tuple<Type, string, int>(typeof(long), "itewin", 10),
        new Tuple<Type, string, int>(typeof(double), "dtmin", 10),
        new Tuple<Type, string, int>(typeof(double), "dtmax", 10),
        new Tuple<Type, string, int>(typeof(double), "dtexp", 10),
        new Tuple<Type, string, int>(typeof(long), "kfail", 10),
        new Tuple<Type, string, int>(typeof(long), "kcycle", 10),
         };
            new public List<Tuple<Type, string, int>> GetDefinition()
            {

                return Mydef;
            }
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_AUTO" + "\n" + this.writeDyna();
        }
        /// <summary>
        /// Builds a new list on each call. Each lambda captures this and reads the property only
        /// when invoked, so the values reflect changes made after the list was built.
        /// </summary>
        public new List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>{ 
        new Tuple<Func<object>, string, int>(()=>{return iauto;}, "iauto", 10),
        new Tuple<Func<object>, string, int>(()=>{return iteopt;}, "iteopt", 10),
        new Tuple<Func<object>, string, int>(()=>{return itewin;}, "itewin", 10),
        new Tuple<Func<object>, string, int>(()=>{return dtmin;}, "dtmin", 10),
        new Tuple<Func<object>, string, int>(()=>{return dtmax;}, "dtmax", 10),
        new Tuple<Func<object>, string, int>(()=>{return dtexp;}, "dtexp", 10),
        new Tuple<Func<object>, string, int>(()=>{return kfail;}, "kfail", 10),
        new Tuple<Func<object>, string, int>(()=>{return kcycle;}, "kcycle", 10),
         };
        }
    }

    /// <summary>
    /// Inherits every field and both definitions; only the header line gains _DYN.
    /// </summary>
    public class ControlImplicitAutoDyn : ControlImplicitAuto
    {
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_AUTO_DYN" + "\n" + this.writeDyna();
        }
    }
    public class ControlImplicitAutoSpr : ControlImplicitAuto
    {
        public override string ToString()
        {
            return "*CONTROL_IMPLICIT_AUTO_SPR" + "\n" + this.writeDyna();
        }
    }
}
