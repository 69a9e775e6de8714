/*
 * Represents the *DELETE_ELEMENT family: one element set ID is written after a header whose suffix
 * comes from MainOption. Names lists all four accepted headers. ToString builds a single header
 * from the current option, which starts as SOLID.
 */
using System;
using System.Collections.Generic;

namespace LSDynaSolverExtension.KeyWords.Delete
{

    public class DeleteElement : IComplexKeyWord, IKeyWord, IKeyWordSubset
    {
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>
        {
            Tuple.Create<Type, string, int>(typeof (Int64), "esid",10),
            Tuple.Create<Type, string, int>(typeof (String), "unused1",70)
        };

        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }


        /*************** Keyword Container ***************/

        public Int64 esid { get; set; }
        public String unused1 { get; set; }

        readonly private List<string> _names = new List<string>
        {
            "*DELETE_ELEMENT_SOLID",
            "*DELETE_ELEMENT_SHELL",
            "*DELETE_ELEMENT_BEAM",
            "*DELETE_ELEMENT_TSHELL"
        };
        public List<string> Names { get { return _names; } } // you need all the keywords here, the "definition will come later

        private List<string> _options = new List<string>();
        public List<string> Options { get { return _options; } set { _options = value; } }

        /// <summary>
        /// Defaults to SOLID, which gives the header *DELETE_ELEMENT_SOLID. The field is protected,
        /// so derived classes can set it directly.
        /// </summary>
        protected string _mainoption = "SOLID";

        /// <summary>
        /// The setter takes any string without checking it against Names. Setting SHELL, for
        /// example, makes ToString start with *DELETE_ELEMENT_SHELL.
        /// </summary>
        public string MainOption { get { return _mainoption; } set { _mainoption = value; } }

        public override string ToString()
        {
            var x = "*DELETE_ELEMENT_" + _mainoption + "\n";
            return x + this.writeDyna();
        }


        /// <summary>
        /// esid takes 10 characters and unused1 takes 70, 80 in all.
        /// </summary>
        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, String, int>>
            {
                Tuple.Create<Func<object>, String, int>(()=>esid ,"esid", 10),
                Tuple.Create<Func<object>, String, int>(()=>unused1 ,"unused1", 70)
            };
        }

    }     /* DeleteElement */
}
