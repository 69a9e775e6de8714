namespace LSDynaSolverExtension.KeyWords.Define
{
    using System;
    using System.Collections.Generic;
    using global::LSDynaSolverExtension.FEM;

    /// <summary>
    /// Defines a coordinate system from two vectors, (xx, yx, zx) and (xv, yv, zv), plus a node ID
    /// nid.
    /// </summary>
    public class DefineCoordinateVector : Coordinate, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// List of the names of the keywords
        /// </summary>
        private readonly List<String> _names = new List<String>() { 
            "*DEFINE_COORDINATE_VECTOR"};

        /// <summary>
        /// List of the options of the keyword
        /// </summary>
        private List<String> _options = new List<String>() { };

        /// <summary>
        /// Definition of the cams
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
                Tuple.Create(typeof(Int64), "ID", 10),
                Tuple.Create(typeof(Double), "xx", 10),
                Tuple.Create(typeof(Double), "yx", 10),
                Tuple.Create(typeof(Double), "zx", 10),
                Tuple.Create(typeof(Double), "xv", 10),
                Tuple.Create(typeof(Double), "yv", 10),
                Tuple.Create(typeof(Double), "zv", 10),
                Tuple.Create(typeof(Int64), "nid", 10)
        };


        /// <summary>
        /// The layout is eight 10-column fields on one 80-column card: ID, six doubles and nid. Any
        /// extra field would overflow onto a new card.
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        public Int64 id {get; set;}

        public Double xx {get; set;}

        public Double yx {get; set;}

        public Double zx {get; set;}

        public Double xv {get; set;}

        public Double yv {get; set;}

        public Double zv {get; set;}

        public Int64 nid {get; set;}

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
            return "*DEFINE_COORDINATE_VECTOR\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            // The order and widths must match Mydef exactly.
            return new List<Tuple<Func<object>, String, int>>
			{
			    Tuple.Create(new Func<object> (() => this.ID),"ID",10),
			    Tuple.Create(new Func<object> (() => this.xx),"xx",10),
			    Tuple.Create(new Func<object> (() => this.yx),"yx",10),
			    Tuple.Create(new Func<object> (() => this.zx),"zx",10),
			    Tuple.Create(new Func<object> (() => this.xv),"xv",10),
			    Tuple.Create(new Func<object> (() => this.yv),"yv",10),
			    Tuple.Create(new Func<object> (() => this.zv),"zv",10),
			    Tuple.Create(new Func<object> (() => this.nid),"nid",10)
			};
        }
    }
}
