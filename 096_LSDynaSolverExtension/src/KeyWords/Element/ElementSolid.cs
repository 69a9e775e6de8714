/*
 * Describes one *ELEMENT_SOLID record: an element ID, a part ID, a 64-character unused field and
 * ten node IDs. The class derives from FemElement, so it sits in the DatabaseEntity hierarchy
 * while also acting as a keyword. Every field is 8 characters wide except the unused slot. The
 * static list gives the types and the per-instance list gives getters, both in the same order.
 * ToString writes the header line and then the writeDyna output for this element.
 */
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Element
{
    public class ElementSolid : FemElement, IKeyWord, IKeyWordSubset 
    {
        /// <summary>
        /// The widths add up to 160. ID 8 + pid 8 + unused 64 make 80, and the ten node fields of 8
        /// make another 80. The list is static and shared by every element.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create<Type, string, int>(typeof(Int64), "ID", 8),
            Tuple.Create<Type, string, int>(typeof(Int64), "pid", 8),
            Tuple.Create<Type, string, int>(typeof(String), "unused", 64),

            Tuple.Create<Type, string, int>(typeof(Int64), "n1", 8),
            Tuple.Create<Type, string, int>(typeof(Int64), "n2", 8),
            Tuple.Create<Type, string, int>(typeof(Int64), "n3", 8),
            Tuple.Create<Type, string, int>(typeof(Int64), "n4", 8),
            Tuple.Create<Type, string, int>(typeof(Int64), "n5", 8),
            Tuple.Create<Type, string, int>(typeof(Int64), "n6", 8),
            Tuple.Create<Type, string, int>(typeof(Int64), "n7", 8),
            Tuple.Create<Type, string, int>(typeof(Int64), "n8", 8),
            Tuple.Create<Type, string, int>(typeof(Int64), "n9", 8),
            Tuple.Create<Type, string, int>(typeof(Int64), "n10", 8),
        };

        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        /*************** Keyword Container ***************/

        public Int64 id { get; set; }
        public Int64 pid { get; set; }
        public String unused { get; set; }
        /// <summary>
        /// Node IDs stay 0 unless they are set, for example when fewer than ten nodes are assigned.
        /// </summary>
        public Int64 n1 { get; set; }
        public Int64 n2 { get; set; }
        public Int64 n3 { get; set; }
        public Int64 n4 { get; set; }
        public Int64 n5 { get; set; }
        public Int64 n6 { get; set; }
        public Int64 n7 { get; set; }
        public Int64 n8 { get; set; }
        public Int64 n9 { get; set; }
        public Int64 n10 { get; set; }

        /// <summary>
        /// Names returns this same list instance on every read.
        /// </summary>
        readonly private List<string> _names = new List<string> { "*ELEMENT_SOLID" };
        public List<string> Names { get { return _names; } }
        private List<string> _options = new List<string>();
        public List<string> Options { get { return _options; } set { _options = value; } }



        public override string ToString()
        {
            return "*ELEMENT_SOLID\n" + this.writeDyna();
        }
        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            // The getters are evaluated when they are called. If this list is built once and n1 is
            // changed afterwards, reading n1 through the list yields the new value.
            return new List<Tuple<Func<object>, String, int>>
            {
                Tuple.Create<Func<object>, String, int>(()=>ID ,"ID", 8),
                Tuple.Create<Func<object>, String, int>(()=>pid ,"pid", 8),
                Tuple.Create<Func<object>, String, int>(()=>unused ,"unused", 64),
                Tuple.Create<Func<object>, String, int>(()=>n1 ,"n1", 8),
                Tuple.Create<Func<object>, String, int>(()=>n2 ,"n2", 8),
                Tuple.Create<Func<object>, String, int>(()=>n3 ,"n3", 8),
                Tuple.Create<Func<object>, String, int>(()=>n4 ,"n4", 8),
                Tuple.Create<Func<object>, String, int>(()=>n5 ,"n5", 8),
                Tuple.Create<Func<object>, String, int>(()=>n6 ,"n6", 8),
                Tuple.Create<Func<object>, String, int>(()=>n7 ,"n7", 8),
                Tuple.Create<Func<object>, String, int>(()=>n8 ,"n8", 8),
                Tuple.Create<Func<object>, String, int>(()=>n9 ,"n9", 8),
                Tuple.Create<Func<object>, String, int>(()=>n10 ,"n10", 8)
            };
        }

    }     /* ElementSolid */

}
