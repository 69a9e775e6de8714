/*
 * Holds the eight fields of an *HOURGLASS keyword and renders them as solver input text. The
 * fields are plain settable values with no derivation or checks. ToString puts the keyword line
 * before the writeDyna output, and GetDefinition and GetDefinition2 describe the same one-line
 * layout by type and by live getter.
 */
using System;
using System.Collections.Generic;


namespace LSDynaSolverExtension.KeyWords.Hourglass
{

    /// <summary>
    /// Keyword: HourGlass
    /// </summary>
    public class Hourglass : FEM.FemHourglass, IKeyWordSubset
    {
        #region Members

        public long id { get; set; }
        public long ihq { get; set; }
        public double qm { get; set; }
        public long ibq { get; set; }
        public double q1 { get; set; }
        public double q2 { get; set; }
        public double qb { get; set; }
        public double qw { get; set; }
        #endregion
        /// <summary>
        /// Eight fields of width 10 fill exactly one 80-character line. The names are string
        /// literals rather than nameof, so renaming a property does not update them.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "ID", 10),
            Tuple.Create(typeof (long), "ihq", 10),
            Tuple.Create(typeof (double), "qm", 10),
            Tuple.Create(typeof (long), "ibq", 10),
            Tuple.Create(typeof (double), "q1", 10),
            Tuple.Create(typeof (double), "q2", 10),
            Tuple.Create(typeof (double), "qb", 10),
            Tuple.Create(typeof (double), "qw", 10)
        };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the one static list shared by all instances, not a copy.
            return Mydef;
        }


        #region Implementation of IKeyWord
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*HOURGLASS" };
        public List<string> Names {
            get { return _names; }
        }
        public List<string> Options {
            get { return _options; }
            set { _options = value; }
        }
        #endregion
        public override string ToString()
        {
            return "*HOURGLASS\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Creates a new list per call; each lambda reads its property when invoked, so later
            // changes to this object show through. Entries follow Mydef's order and widths.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => ID) , "ID", 10),
                Tuple.Create(new Func<object>(() => ihq) , "ihq", 10),
                Tuple.Create(new Func<object>(() => qm) , "qm", 10),
                Tuple.Create(new Func<object>(() => ibq) , "ibq", 10),
                Tuple.Create(new Func<object>(() => q1) , "q1", 10),
                Tuple.Create(new Func<object>(() => q2) , "q2", 10),
                Tuple.Create(new Func<object>(() => qb) , "qb", 10),
                Tuple.Create(new Func<object>(() => qw) , "qw", 10)
            };
        }
    }
}
