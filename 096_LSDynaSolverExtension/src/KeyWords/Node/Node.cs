/*
 * Represents one entry of the NODE keyword: three coordinates plus tc and rc. It pairs a static
 * layout of types, names and widths with matching getter closures for the keyword writer, and
 * ToString puts the keyword header in front of the writeDyna output.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Node
{
    public class Node : FEM.FemNode, IKeyWord
    {
        /* https://www.dynasupport.com/manuals/ls-dyna-manual-r11.0-vol-ii/node */
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create(typeof(long), "ID", 8),
            Tuple.Create(typeof(double), "x", 16),
            Tuple.Create(typeof(double), "y", 16),
            Tuple.Create(typeof(double), "z", 16),
            Tuple.Create(typeof(double), "tc", 8),
            Tuple.Create(typeof(double), "rc", 8),
            Tuple.Create(typeof(string), "unused1", 8)
        };
       

        /// <summary>
        /// The widths add up to one 80-character line: 8 + 16 × 3 + 8 + 8 + 8 = 80.
        /// </summary>
        public List<Tuple<Type, string, int>> GetDefinition() => Mydef;

        /// <summary>
        /// Neither layout reads this property; both refer to ID, so assigning id does not change
        /// what gets written.
        /// </summary>
        public long id { get; set; }
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }
        public double tc { get; set; }
        public double rc { get; set; }
        public string unused1 { get; set; }
        readonly List<string> _names = new List<string>{"*NODE"};
        private List<string> _options = new List<string>();

        public List<string> Names => _names;

        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }
        /// <summary>
        /// The header line and a newline come first, followed by the writeDyna output.
        /// </summary>
        public override string ToString() => "*NODE\n" + this.writeDyna();

        /// <summary>
        /// The closures read the live property values on every invocation, and their order and
        /// widths mirror Mydef.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
                    => new List<Tuple<Func<object>, string, int>>
                    {
                        Tuple.Create<Func<Object>, string, int>(() => ID, "ID", 8),
                        Tuple.Create<Func<Object>, string, int>(() => x, "x", 16),
                        Tuple.Create<Func<Object>, string, int>(() => y, "y", 16),
                        Tuple.Create<Func<Object>, string, int>(() => z, "z", 16),
                        Tuple.Create<Func<Object>, string, int>(() => tc, "tc", 8),
                        Tuple.Create<Func<Object>, string, int>(() => rc, "rc", 8),
                        Tuple.Create<Func<Object>, string, int>(() => unused1, "unused1", 8),
                    };

    }
}
