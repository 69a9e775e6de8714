/*
 * Holds one material card as an ID followed by seven free-text fields, each 10 columns wide, for
 * 80 columns in all. Because val1 to val7 are strings, any text can be put in a column without
 * choosing a type for it. ToString always writes the *MAT_ELASTIC header ahead of the text from
 * writeDyna, while Names holds only *MAT.
 */
using System;
namespace LSDynaSolverExtension.KeyWords.Mat
{
    using System;
    using global::LSDynaSolverExtension.FEM;
    using System.Collections.Generic;
    using System.Xml.Schema;
    using System.IO;


    public class MatGeneric: Material, IKeyWord, IKeyWordSubset
    {

        public string val1 { get; set; }
        public string val2 { get; set; }
        public string val3 { get; set; }
        public string val4 { get; set; }
        public string val5 { get; set; }
        public string val6 { get; set; }
        public string val7 { get; set; }

        /// <summary>
        /// The first entry, ID, is typed long and is not declared in this class, so it comes from
        /// Material; the rest are strings.
        /// </summary>
        static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>>()
        {
            Tuple.Create(typeof(long), "ID",10),
            Tuple.Create(typeof(string), "val1",10),
            Tuple.Create(typeof(string), "val2",10),
            Tuple.Create(typeof(string), "val3",10),
            Tuple.Create(typeof(string), "val4",10),
            Tuple.Create(typeof(string), "val5",10),
            Tuple.Create(typeof(string), "val6",10),
            Tuple.Create(typeof(string), "val7",10),
        };

        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }

        public List<string> Names
        {
            get
            {
                return _names;
            }
        }
        /// <summary>
        /// The setter swaps in the caller's list without copying it.
        /// </summary>
        public List<string> Options
        {
            get => _options;
            set => _options = value;
        }

        public override string ToString()
        {
            return "*MAT_ELASTIC\n"  + this.writeDyna();
        }

        /// <summary>
        /// Getters follow Mydef's order; each reads its property only when called.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>()
            {
            Tuple.Create(new Func<object>(() => ID), "ID",10),
            Tuple.Create(new Func<object>(() => val1), "val1",10),
            Tuple.Create(new Func<object>(() => val2), "val2",10),
            Tuple.Create(new Func<object>(() => val3), "val3",10),
            Tuple.Create(new Func<object>(() => val4), "val4",10),
            Tuple.Create(new Func<object>(() => val5), "val5",10),
            Tuple.Create(new Func<object>(() => val6), "val6",10),
            Tuple.Create(new Func<object>(() => val7), "val7",10)
            };
        }
        private List<string> _options = new List<string>();
        private readonly List<string> _names = new List<string> { @"*MAT" };
    }
}
