using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;

namespace LSDynaSolverExtension.KeyWords.Load
{
    /*
    * LOAD_BODY_PARTS
        Body force load set ID. A unique ID must be specified.The part set ID refers to an set defined with*SET_PART_LIST.
    */
    public class LoadBodyParts : FemLoad, IKeyWord, IKeyWordSubset
    {
        // Body force load set ID. A unique ID must be specified.The part set ID refers to an set defined with*SET_PART_LIST.
        
        public long psid { get; set; }
        /// <summary>
        /// unused1 is 70 wide and pads the line after psid: 10 + 70 = 80 columns.
        /// </summary>
        public string unused1 { get; set; }

        readonly List<string> _names = new List<string> { @"LOAD_BODY_PARTS" };
        List<string> _options = new List<string>();
        /// <summary>
        /// This is a single line holding only psid and padding.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long), "psid", 10),
            Tuple.Create(typeof(string), "unused1", 70),
        };


        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
            Tuple.Create(new Func<object>(() => psid), "psid",10),
            Tuple.Create(new Func<object>(() => unused1), "unused1",70),
            };
        }

        public List<string> Names => _names;

        public List<string> Options
        {
            get => _options;
            set => _options = value;
        }

        public override string ToString()
        {
            // This keyword keeps the LOAD_ prefix, which matches the name in Names except for the
            // asterisk.
            return "*LOAD_BODY_PARTS\n" + this.writeDyna();
        }


    }
}
