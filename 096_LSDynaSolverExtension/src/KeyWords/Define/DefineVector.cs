namespace LSDynaSolverExtension.KeyWords.Define
{
    using System;
    using System.Collections.Generic;
    using global::LSDynaSolverExtension.FEM;

    /// <summary>
    /// Defines a vector from a tail point (xt, yt, zt) to a head point (xh, yh, zh), given in
    /// coordinate system cid.
    /// </summary>
    public class DefineVector : Coordinate, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// List of the names of the keywords
        /// </summary>
        private readonly List<String> _names = new List<String>() { 
            "*DEFINE_VECTOR"};

        /// <summary>
        /// List of the options of the keyword
        /// </summary>
        private List<String> _options = new List<String>() { };

        /// <summary>
        /// Definition of the cams
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
                Tuple.Create(typeof(Int64), "ID", 10),
                Tuple.Create(typeof(Double), "xt", 10),
                Tuple.Create(typeof(Double), "yt", 10),
                Tuple.Create(typeof(Double), "zt", 10),
                Tuple.Create(typeof(Double), "xh", 10),
                Tuple.Create(typeof(Double), "yh", 10),
                Tuple.Create(typeof(Double), "zh", 10),
                Tuple.Create(typeof(Int64), "cid", 10),
        };


        /// <summary>
        /// The layout is eight 10-column fields on one 80-column card, with ID first and cid last.
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        public Double xt {get; set;}

        public Double yt {get; set;}

        public Double zt {get; set;}

        public Double xh {get; set;}

        public Double yh {get; set;}

        public Double zh {get; set;}

        /// <summary>
        /// cid is the last field and occupies columns 71 to 80.
        /// </summary>
        public Int64 cid {get; set;}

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
            return "*DEFINE_VECTOR\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            // This list must stay parallel to Mydef.
            return new List<Tuple<Func<object>, String, int>>
			{
			    Tuple.Create(new Func<object> (() => this.ID),"ID",10),
			    Tuple.Create(new Func<object> (() => this.xt),"xt",10),
			    Tuple.Create(new Func<object> (() => this.yt),"yt",10),
			    Tuple.Create(new Func<object> (() => this.zt),"zt",10),
			    Tuple.Create(new Func<object> (() => this.xh),"xh",10),
			    Tuple.Create(new Func<object> (() => this.yh),"yh",10),
			    Tuple.Create(new Func<object> (() => this.zh),"zh",10),
			    Tuple.Create(new Func<object> (() => this.cid),"cid",10)
			};
        }
    }
}
