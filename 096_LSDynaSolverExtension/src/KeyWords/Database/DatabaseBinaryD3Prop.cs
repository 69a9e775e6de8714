namespace LSDynaSolverExtension.KeyWords.Database
{
    using global::LSDynaSolverExtension.FEM;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Class that represents the *DATABASE_BINARY_D3PROP keyword
    /// </summary>
    public class DatabaseBinaryD3Prop : DatabaseItem, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// List of the names of the keywords
        /// </summary>
        private readonly List<String> _names = new List<String>() { "*DATABASE_BINARY_D3PROP" };

        /// <summary>
        /// List of the options of the keyword
        /// </summary>
        private List<String> _options = new List<String>() { };

        /// <summary>
        /// Definition of the cams
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
            Tuple.Create(typeof(double), "dt", 10),
            Tuple.Create(typeof(double), "lcdt", 10),
            Tuple.Create(typeof(long), "beam", 10),
            Tuple.Create(typeof(long), "npltc", 10),
            Tuple.Create(typeof(long), "psetid", 10),
            Tuple.Create(typeof(string), "unused1", 30),
            Tuple.Create(typeof(long), "ifile", 10),
            Tuple.Create(typeof(long), "imatl", 10),
            Tuple.Create(typeof(long), "iwall", 10),
            Tuple.Create(typeof(string), "unused2", 50),
        };

        /// <summary>
        /// Field layout for the two cards. The first card is five 10-column fields plus a 30-column
        /// blank (80 columns). The second is three 10-column fields plus a 50-column blank (80
        /// columns).
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        public Double dt { get; set; }

        public Double lcdt { get; set; }

        public Int64 beam { get; set; }

        public Int64 npltc { get; set; }

        public Int64 psetid { get; set; }

        /// <summary>
        /// Fills the 30-column gap on the first card. It is written as text and carries no setting
        /// of its own.
        /// </summary>
        public String unused1 { get; set; }

        public Int64 ifile { get; set; }

        public Int64 imatl { get; set; }

        public Int64 iwall { get; set; }

        /// <summary>
        /// Pads the second card from column 31 to column 80.
        /// </summary>
        public String unused2 { get; set; }

        /// <summary>
        /// Property that returns the list of names of the keyword
        /// </summary>
        public List<string> Names
        {
            get { return _names; }
        }

        /// <summary>
        /// Property that returns and sets 
        /// the list of options of the keyword
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            set { _options = value; }
        }

        ///// <summary>
        ///// Override the ToString method to return the Melmedex
        ///// standard for writing the keyword
        ///// </summary>
        ///// <returns>The keyword as String</returns>
        public override string ToString()
        {
            // The keyword header goes on its own line ahead of the cards, so the card text starts
            // on the line after it.
            return "*DATABASE_BINARY_D3PROP\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            // The order, names and widths here must match Mydef entry for entry, or the values are
            // written under the wrong columns. The lambdas read the properties at write time, so
            // the text reflects the values when ToString is called.
            return new List<Tuple<Func<object>, String, int>>
			{
			    Tuple.Create(new Func<object> (() => this.dt),"dt",10),
			    Tuple.Create(new Func<object> (() => this.lcdt),"lcdt",10),
			    Tuple.Create(new Func<object> (() => this.beam),"beam",10),
			    Tuple.Create(new Func<object> (() => this.npltc),"npltc",10),
			    Tuple.Create(new Func<object> (() => this.psetid),"psetid",10),
			    Tuple.Create(new Func<object> (() => this.unused1),"unused1",30),
			    Tuple.Create(new Func<object> (() => this.ifile),"ifile",10),
			    Tuple.Create(new Func<object> (() => this.imatl),"imatl",10),
			    Tuple.Create(new Func<object> (() => this.iwall),"iwall",10),
			    Tuple.Create(new Func<object> (() => this.unused2),"unused2",50)
			};
        }
    }
}
