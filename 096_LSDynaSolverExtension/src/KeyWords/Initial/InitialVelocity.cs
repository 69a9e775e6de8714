/*
 * Holds the three input lines of an *INITIAL_VELOCITY keyword as settable fields and renders them
 * as text. GetDefinition lists the layout by declared type, and GetDefinition2 by getters that
 * read this instance, with the same names, order and widths. ToString writes the keyword line
 * followed by the writeDyna output. No value is derived or checked here, so each field goes out as
 * it was set, with numeric fields starting at 0 and string fields at null.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Initial
{

    /// <summary>
    /// Dynaworkbench Keyword: Initial Velocity
    /// initial velocity will be assigned to node groups with magnitudes VX, VY, VZ.
    /// </summary>
    public class InitialVelocity : FEM.Velocity, IKeyWordSubset
    {
        /// <summary>
        /// Three groups, each summing to 80 characters: four integer ids of width 10 plus a 40-wide
        /// pad, then six doubles of width 10 plus a 20-wide pad, then the same six-plus-pad pattern
        /// for the fields ending in e. The string pad entries bring each group up to a full line.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof (long), "nsid", 10),
            Tuple.Create(typeof (long), "nsidex", 10),
            Tuple.Create(typeof (long), "boxid", 10),
            Tuple.Create(typeof (long), "irigid", 10),
            Tuple.Create(typeof (string), "unused1", 40),

            Tuple.Create(typeof (double), "vx", 10),
            Tuple.Create(typeof (double), "vy", 10),
            Tuple.Create(typeof (double), "vz", 10),
            Tuple.Create(typeof (double), "vxr", 10),
            Tuple.Create(typeof (double), "vyr", 10),
            Tuple.Create(typeof (double), "vzr", 10),
            Tuple.Create(typeof (string), "unused2", 20),

            Tuple.Create(typeof (double), "vxe", 10),
            Tuple.Create(typeof (double), "vye", 10),
            Tuple.Create(typeof (double), "vze", 10),
            Tuple.Create(typeof (double), "vxre", 10),
            Tuple.Create(typeof (double), "vyre", 10),
            Tuple.Create(typeof (double), "vzre", 10),
            Tuple.Create(typeof (string), "unused3", 20)
        };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // The static list is shared, so callers receive the same instance every time.
            return Mydef;
        }

        /// <summary>
        /// Integer fields of the first line; unused1 completes it to 80 characters.
        /// </summary>
        public long nsid { get; set; }
        public long nsidex { get; set; }
        public long boxid { get; set; }
        public long irigid { get; set; }
        public string unused1 { get; set; }

        public double vx { get; set; }
        public double vy { get; set; }
        public double vz { get; set; }
        public double vxr { get; set; }
        public double vyr { get; set; }
        public double vzr { get; set; }
        public string unused2 { get; set; }

        /// <summary>
        /// Third-line fields mirror the second line name for name with an e suffix, using the same
        /// types and widths.
        /// </summary>
        public double vxe { get; set; }
        public double vye { get; set; }
        public double vze { get; set; }
        public double vxre { get; set; }
        public double vyre { get; set; }
        public double vzre { get; set; }
        public string unused3 { get; set; }

        #region Implementation of IKeyWord

        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { "*INITIAL_VELOCITY" };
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
            var ret = "*INITIAL_VELOCITY\n" + KeyWordExtensionMethodClass.writeDyna(this);
            return ret;
        }
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Returns a new list each call; the lambdas capture this instance and read values when
            // invoked. The trailing comma after the last entry is legal in a collection
            // initializer and adds no element.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create(new Func<object>(() => nsid) , "nsid", 10),
                Tuple.Create(new Func<object>(() => nsidex) , "nsidex", 10),
                Tuple.Create(new Func<object>(() => boxid) , "boxid", 10),
                Tuple.Create(new Func<object>(() => irigid) , "irigid", 10),
                Tuple.Create(new Func<object>(() => unused1) , "unused1", 40),
                Tuple.Create(new Func<object>(() => vx) , "vx", 10),
                Tuple.Create(new Func<object>(() => vy) , "vy", 10),
                Tuple.Create(new Func<object>(() => vz) , "vz", 10),
                Tuple.Create(new Func<object>(() => vxr) , "vxr", 10),
                Tuple.Create(new Func<object>(() => vyr) , "vyr", 10),
                Tuple.Create(new Func<object>(() => vzr) , "vzr", 10),
                Tuple.Create(new Func<object>(() => unused2) , "unused2", 20),
                Tuple.Create(new Func<object>(() => vxe) , "vxe", 10),
                Tuple.Create(new Func<object>(() => vye) , "vye", 10),
                Tuple.Create(new Func<object>(() => vze) , "vze", 10),
                Tuple.Create(new Func<object>(() => vxre) , "vxre", 10),
                Tuple.Create(new Func<object>(() => vyre) , "vyre", 10),
                Tuple.Create(new Func<object>(() => vzre) , "vzre", 10),
                Tuple.Create(new Func<object>(() => unused3) , "unused3", 20),
            };
        }
    }
}
