/*
 * Models the *DEFINE_COORDINATE_SYSTEM keyword as an ID, two groups of three Double coordinates
 * with suffixes O and L, a spacer string, a third group with suffix P, and a trailing spacer. The
 * static Mydef list gives each field's type, name and width, and GetDefinition2 gives a live
 * getter for each field in the same order. ToString prefixes the keyword header to the output of
 * KeyWordExtensionMethodClass.writeDyna for this instance.
 */
namespace LSDynaSolverExtension.KeyWords.Define
{
    using System;
    using System.Collections.Generic;
    using global::LSDynaSolverExtension.FEM;

    /// <summary>
    /// Widths total 160: ID through unused1 take 8 × 10 = 80 columns, and xP through unused2 take 3
    /// × 10 + 50 = 80, so each spacer string brings its group up to 80.
    /// </summary>
    public class DefineCoordinateSystem : Coordinate, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// List of the names of the keywords
        /// </summary>
        private readonly List<String> _names = new List<String>() { 
            "*DEFINE_COORDINATE_SYSTEM"};

        /// <summary>
        /// List of the options of the keyword
        /// </summary>
        private List<String> _options = new List<String>() { };

        /// <summary>
        /// Definition of the cams
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
                Tuple.Create(typeof(Int64), "ID", 10),
                Tuple.Create(typeof(Double), "xO", 10),
                Tuple.Create(typeof(Double), "yO", 10),
                Tuple.Create(typeof(Double), "zO", 10),
                Tuple.Create(typeof(Double), "xL", 10),
                Tuple.Create(typeof(Double), "yL", 10),
                Tuple.Create(typeof(Double), "zL", 10),
                Tuple.Create(typeof(String), "unused1", 10),
                Tuple.Create(typeof(Double), "xP", 10),
                Tuple.Create(typeof(Double), "yP", 10),
                Tuple.Create(typeof(Double), "zP", 10),
                Tuple.Create(typeof(String), "unused2", 50)
        };


        /// <summary>
        /// Returns the shared static Mydef itself, so edits through the returned list affect every
        /// instance.
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        public Int64 id {get; set;}

        public Double xO {get; set;}

        public Double yO {get; set;}

        public Double zO {get; set;}

        public Double xL {get; set;}

        public Double yL {get; set;}

        public Double zL {get; set;}

        /// <summary>
        /// unused1 and unused2 are null unless set; they appear in both field tables at widths 10
        /// and 50 and hold no value that this class reads.
        /// </summary>
        public String unused1 {get; set;}

        public Double xP {get; set;}

        public Double yP {get; set;}

        public Double zP {get; set;}

        public String unused2 {get; set;}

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
            // Setting Options swaps the list reference, so a list the caller keeps and later edits
            // stays linked to this instance.
            set { _options = value; }
        }

        ///// <summary>
        ///// Override the ToString method to return the Melmedex
        ///// standard for writing the keyword
        ///// </summary>
        ///// <returns>The keyword as String</returns>
        public override string ToString()
        {
            return "*DEFINE_COORDINATE_SYSTEM\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        /// <summary>
        /// Each call returns a new list whose lambdas read the properties when invoked; the names
        /// and widths here must match Mydef entry for entry.
        /// </summary>
        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, String, int>>
			{
			    Tuple.Create(new Func<object> (() => this.ID),"ID",10),
			    Tuple.Create(new Func<object> (() => this.xO),"xO",10),
			    Tuple.Create(new Func<object> (() => this.yO),"yO",10),
			    Tuple.Create(new Func<object> (() => this.zO),"zO",10),
			    Tuple.Create(new Func<object> (() => this.xL),"xL",10),
			    Tuple.Create(new Func<object> (() => this.yL),"yL",10),
			    Tuple.Create(new Func<object> (() => this.zL),"zL",10),
			    Tuple.Create(new Func<object> (() => this.unused1),"unused1",10),
			    Tuple.Create(new Func<object> (() => this.xP),"xP",10),
			    Tuple.Create(new Func<object> (() => this.yP),"yP",10),
			    Tuple.Create(new Func<object> (() => this.zP),"zP",10),
			    Tuple.Create(new Func<object> (() => this.unused2),"unused2",50)
			};
        }
    }
}
