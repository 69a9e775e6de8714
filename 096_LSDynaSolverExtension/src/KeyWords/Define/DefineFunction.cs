/*
 * Represents a *DEFINE_FUNCTION keyword: a card holding an ID 10 characters wide and a heading 70
 * wide, followed by free text kept in FunctionBody. ToString writes the header, then the writeDyna
 * output, then FunctionBody unchanged.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Define
{
    public class DefineFunction : IKeyWord, IKeyWordSubset
    {
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create<Type, string, int>(typeof (Int64), "ID",10),
            Tuple.Create<Type, string, int>(typeof (String), "heading",70)

        };
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        /*************** Keyword Container ***************/

        readonly private List<string> _names = new List<string> { "*DEFINE_FUNCTION" };
        public List<string> Names { get { return _names; } }

        private List<string> _options = new List<string>();
        public List<string> Options { get { return _options; } set { _options = value; } }
        
        public Int64 ID { get; set; }
        public String heading { get; set; }
        public String FunctionBody { get; set; } // this is a string where all the code is saved

        public override string ToString()
        {
            // FunctionBody is appended as it is, with no line break added. If it is null, string
            // concatenation treats it as empty and only the header and card remain.
            return "*DEFINE_FUNCTION\n" + this.writeDyna() + this.FunctionBody;
        }

        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            // The widths 10 and 70 add up to 80, the same as in the static list.
            return new List<Tuple<Func<object>, String, int>>
            {
                Tuple.Create<Func<object>, String, int>(()=>ID ,"ID", 10),
                Tuple.Create<Func<object>, String, int>(()=>heading ,"heading", 70)
            };
        }
    }
}
