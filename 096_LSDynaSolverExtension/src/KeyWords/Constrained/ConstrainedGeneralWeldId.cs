/*
 * Holds the values of one *CONSTRAINED_GENERALIZED_WELD_ID keyword as sixteen typed properties and
 * describes their layout in two ways. Mydef gives each field's type, name and width once for all
 * instances. GetDefinition2 pairs the same names and widths with getters that read this instance's
 * current values. ToString writes the header line and appends whatever writeDyna produces for this
 * object. The widths sum to 240 and fall into three runs of 80: ID with unused1, nsid through
 * unused2, and tfail through unused3.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Constrained
{
    public class ConstrainedGeneralWeldId :Constraint, IKeyWord, IKeyWordSubset
    {
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string>() { "*CONSTRAINED_GENERALIZED_WELD_ID" };

        /// <summary>
        /// Static, so every instance shares this single list, and GetDefinition hands it out
        /// without copying. A caller that edits it changes the layout for all objects. Entries line
        /// up one for one with GetDefinition2 by name, position and width.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef =
            new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(long), "ID", 10),
                Tuple.Create(typeof(string), "unused1", 70),
                Tuple.Create(typeof(long), "nsid", 10),
                Tuple.Create(typeof(long), "cid", 10),
                Tuple.Create(typeof(long), "filter", 10),
                Tuple.Create(typeof(double), "window", 10),

                Tuple.Create(typeof(long), "npr", 10),
                Tuple.Create(typeof(long), "nprt", 10),
                Tuple.Create(typeof(string), "unused2", 20),
                Tuple.Create(typeof(double), "tfail", 10),

                Tuple.Create(typeof(double), "epsf", 10),
                Tuple.Create(typeof(double), "sn", 10),
                Tuple.Create(typeof(double), "ss", 10),
                Tuple.Create(typeof(double), "n", 10),
                Tuple.Create(typeof(double), "m", 10),
                Tuple.Create(typeof(string), "unused3", 20)
            };
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Numeric properties start at 0 and string ones at null. An instance that is never filled
        /// in reports exactly those values through its getters.
        /// </summary>
        public long id { get; set; }
        public string unused1 { get; set; }
        public long nsid { get; set; }
        public long cid { get; set; }
        public long filter { get; set; }
        public double window { get; set; }

        public long npr { get; set; }
        public long nprt { get; set; }
        public string unused2 { get; set; }
        public double tfail { get; set; }

        public double epsf { get; set; }
        public double sn { get; set; }
        public double ss { get; set; }
        public double n { get; set; }
        public double m { get; set; }
        public string unused3 { get; set; }






        public List<string> Names
        {
            get { return _names; }
        }
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        public override string ToString()
        {
            string intro = "*CONSTRAINED_GENERALIZED_WELD_ID\n";
            return intro + this.writeDyna();
        }

        /// <summary>
        /// Builds a new list on every call. Each lambda captures this, so a value is read when the
        /// getter is invoked, not when the list is built. Adding or reordering a field here without
        /// the same change in Mydef leaves the two descriptions out of step.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
                {
                    Tuple.Create<Func<object>, string, int>(() => ID, "ID", 10),
                    Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 70),
                    Tuple.Create<Func<object>, string, int>(() => nsid, "nsid", 10),
                    Tuple.Create<Func<object>, string, int>(() => cid, "cid", 10),
                    Tuple.Create<Func<object>, string, int>(() => filter, "filter", 10),
                    Tuple.Create<Func<object>, string, int>(() => window, "window", 10),

                    Tuple.Create<Func<object>, string, int>(() => npr, "npr", 10),
                    Tuple.Create<Func<object>, string, int>(() => nprt, "nprt", 10),
                    Tuple.Create<Func<object>, string, int>(() => unused2, "unused2", 20),
                    Tuple.Create<Func<object>, string, int>(() => tfail, "tfail", 10),

                    Tuple.Create<Func<object>, string, int>(() => epsf, "epsf", 10),
                    Tuple.Create<Func<object>, string, int>(() => sn, "sn", 10),
                    Tuple.Create<Func<object>, string, int>(() => ss, "ss", 10),
                    Tuple.Create<Func<object>, string, int>(() => n, "n", 10),
                    Tuple.Create<Func<object>, string, int>(() => m, "m", 10),
                    Tuple.Create<Func<object>, string, int>(() => unused3, "unused3", 20)
                };
        }
    }
}
