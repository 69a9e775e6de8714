/*
 * Represents a *CHANGE_ entry whose header is built from MainOption rather than from a fixed
 * string. Mydef gives each of the nine fields its type, name and width. GetDefinition2 repeats
 * them in order as closures over the current property values. ToString joins the composed header
 * with the text produced by KeyWordExtensionMethodClass.writeDyna.
 */
using LSDynaSolverExtension.FEM;
using System.Collections.Generic;
using System;

namespace LSDynaSolverExtension.KeyWords.Change
{
    /// <summary>
    /// Class for the ChangeVelocity
    /// </summary>
    public class ChangeVelocity : Velocity, IComplexKeyWord
    {
        /// <summary>
        /// Empty by default, which makes ToString emit just "*CHANGE_"; setting MainOption to
        /// "VELOCITY" yields the header "*CHANGE_VELOCITY".
        /// </summary>
        private string _mainoption = "";
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string>(new[] { "*CHANGE_VELOCITY" });

        /// <summary>
        /// nsid and unused1 make 10 + 70 = 80 columns. The six doubles vx to vzr and unused2 make
        /// 10 × 6 + 20 = 80.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
            {
                Tuple.Create(typeof(System.Int64) , "nsid",    10),
                Tuple.Create(typeof(string)     , "unused1", 70),
                Tuple.Create(typeof(double)     , "vx",      10),
                Tuple.Create(typeof(double)     , "vy",      10),
                Tuple.Create(typeof(double)     , "vz",      10),
                Tuple.Create(typeof(double)     , "vxr",     10),
                Tuple.Create(typeof(double)     , "vyr",     10),
                Tuple.Create(typeof(double)     , "vzr",     10),
                Tuple.Create(typeof(string)     , "unused2", 20)
            };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public Int64 nsid { get; set; }
        public string unused1 { get; set; }
        public double vx { get; set; }
        public double vy { get; set; }
        public double vz { get; set; }
        public double vxr { get; set; }
        public double vyr { get; set; }
        public double vzr { get; set; }
        public string unused2 { get; set; }

        public List<string> Names => _names;
        public List<string> Options { get => _options; set => _options = value; }

        public override string ToString()
        {
            // Options is not read, so no _ID or other suffix is added. The header line ends with a
            // newline before the field text.
            string melviren = "*CHANGE_" + _mainoption + "\n";
            return melviren + KeyWordExtensionMethodClass.writeDyna(this);
        }

        public string MainOption { get => _mainoption; set => _mainoption = value; }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Lists the fields in the Mydef order with the same widths, and each lambda reads its
            // property at call time.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create<Func<object>, string, int>(() => nsid, "nsid",    10),
                Tuple.Create<Func<object>, string, int>(() => unused1, "unused1", 70),
                Tuple.Create<Func<object>, string, int>(() => vx, "vx",      10),
                Tuple.Create<Func<object>, string, int>(() => vy, "vy",      10),
                Tuple.Create<Func<object>, string, int>(() => vz, "vz",      10),
                Tuple.Create<Func<object>, string, int>(() => vxr, "vxr",     10),
                Tuple.Create<Func<object>, string, int>(() => vyr, "vyr",     10),
                Tuple.Create<Func<object>, string, int>(() => vzr, "vzr",     10),
                Tuple.Create<Func<object>, string, int>(() => unused2, "unused2", 20),
            };
        }
    }
}
