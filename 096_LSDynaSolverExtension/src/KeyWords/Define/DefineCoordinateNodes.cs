namespace LSDynaSolverExtension.KeyWords.Define
{
    using System;
    using System.Collections.Generic;
    using global::LSDynaSolverExtension.FEM;

    /// <summary>
    /// Defines a local coordinate system by three node IDs (n1, n2, n3) plus flag and A, all on one
    /// 80-column card.
    /// </summary>
    public class DefineCoordinateNodes : Coordinate, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// List of the names of the keywords
        /// </summary>
        private readonly List<String> _names = new List<String>() { 
            "*DEFINE_COORDINATE_NODES"};

        /// <summary>
        /// List of the options of the keyword
        /// </summary>
        private List<String> _options = new List<String>() { };

        /// <summary>
        /// Definition of the cams
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
                Tuple.Create(typeof(Int64), "ID", 10),
                Tuple.Create(typeof(Int64), "n1", 10),
                Tuple.Create(typeof(Int64), "n2", 10),
                Tuple.Create(typeof(Int64), "n3", 10),
                Tuple.Create(typeof(Int64), "flag", 10),
                Tuple.Create(typeof(Double), "A", 10),
                Tuple.Create(typeof(String), "unused1", 20),
        };


        /// <summary>
        /// The layout is five 10-column integers, one 10-column double and a 20-column blank, for a
        /// total of 80 columns.
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        public Int64 id {get; set;}

        public Int64 n1 {get; set;}

        public Int64 n2 {get; set;}

        public Int64 n3 {get; set;}

        public Int64 flag {get; set;}

        public Double A {get; set;}

        /// <summary>
        /// This pads the card to 80 columns after A.
        /// </summary>
        public String unused1 {get; set;}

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
            // The header line comes first, then the single card.
            return "*DEFINE_COORDINATE_NODES\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            // This list must stay parallel to Mydef. A width change here without the same change
            // in Mydef shifts the columns.
            return new List<Tuple<Func<object>, String, int>>
			{
			    Tuple.Create(new Func<object> (() => this.ID),"ID",10),
			    Tuple.Create(new Func<object> (() => this.n1),"n1",10),
			    Tuple.Create(new Func<object> (() => this.n2),"n2",10),
			    Tuple.Create(new Func<object> (() => this.n3),"n3",10),
			    Tuple.Create(new Func<object> (() => this.flag),"flag",10),
			    Tuple.Create(new Func<object> (() => this.A),"A",10),
			    Tuple.Create(new Func<object> (() => this.unused1),"unused1",20)
			};
        }
    }
}
