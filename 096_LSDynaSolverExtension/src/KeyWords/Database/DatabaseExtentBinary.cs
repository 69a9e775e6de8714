/*
 * Models the *DATABASE_EXTENT_BINARY keyword as twenty-four typed properties plus two parallel
 * field tables. GetDefinition returns a static list of type, name and column width for each field.
 * GetDefinition2 returns, in the same order and with the same names and widths, a getter for each
 * property's current value. ToString writes the keyword header line and appends whatever
 * KeyWordExtensionMethodClass.writeDyna produces for this instance, while Names and Options expose
 * the keyword name list and a replaceable option list.
 */
namespace LSDynaSolverExtension.KeyWords.Database
{
    using System;
    using System.Collections.Generic;
    using global::LSDynaSolverExtension.FEM;


    /// <summary>
    /// Every field is 10 columns wide, so the 24 fields span 240 columns, which is three groups of
    /// 80; sclp is the only Double, intout and nodout are the only Strings, and the rest are Int64.
    /// </summary>
    public class DatabaseExtentBinary : DatabaseItem, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// List of the names of the keywords
        /// </summary>
        private readonly List<String> _names = new List<String>() { "*DATABASE_EXTENT_BINARY" };

        /// <summary>
        /// List of the options of the keyword
        /// </summary>
        private List<String> _options = new List<String>() { };



        /// <summary>
        /// Definition of the cams
        /// </summary>
        private static readonly List<Tuple<Type, String, int>> Mydef = new List<Tuple<Type, String, int>>{
                Tuple.Create(typeof(Int64), "neiph", 10),
                Tuple.Create(typeof(Int64), "neips", 10),
                Tuple.Create(typeof(Int64), "maxint", 10),
                Tuple.Create(typeof(Int64), "strflg", 10),
                Tuple.Create(typeof(Int64), "sigflg", 10),
                Tuple.Create(typeof(Int64), "epsflg", 10),
                Tuple.Create(typeof(Int64), "rltflg", 10),
                Tuple.Create(typeof(Int64), "engflg", 10),
                Tuple.Create(typeof(Int64), "cmpflg", 10),
                Tuple.Create(typeof(Int64), "ieverp", 10),
                Tuple.Create(typeof(Int64), "beamip", 10),
                Tuple.Create(typeof(Int64), "dcomp", 10),
                Tuple.Create(typeof(Int64), "shge", 10),
                Tuple.Create(typeof(Int64), "stssz", 10),
                Tuple.Create(typeof(Int64), "n3thdt", 10),
                Tuple.Create(typeof(Int64), "ialemat", 10),
                Tuple.Create(typeof(Int64), "nintsld", 10),
                Tuple.Create(typeof(Int64), "pkp_sen", 10),
                Tuple.Create(typeof(Double), "sclp", 10),
                Tuple.Create(typeof(Int64), "hydro", 10),
                Tuple.Create(typeof(Int64), "msscl", 10),
                Tuple.Create(typeof(Int64), "therm", 10),
                Tuple.Create(typeof(String), "intout", 10),
                Tuple.Create(typeof(String), "nodout", 10)
        };


        /// <summary>
        /// Returns the one static list shared by all instances, not a copy, so a caller that edits
        /// it changes the definition for every DatabaseExtentBinary.
        /// </summary>
        public List<Tuple<Type, String, int>> GetDefinition()
        {
            return Mydef;
        }

        /// <summary>
        /// Properties hold their type defaults (0 for the Int64 fields, 0.0 for sclp, null for
        /// intout and nodout) until set, and their names and order match the entries in Mydef and
        /// GetDefinition2.
        /// </summary>
        public Int64 neiph

        { get; set; }

        public Int64 neips

        { get; set; }

        public Int64 maxint

        { get; set; }

        public Int64 strflg

        { get; set; }

        public Int64 sigflg

        { get; set; }

        public Int64 epsflg

        { get; set; }

        public Int64 rltflg

        { get; set; }

        public Int64 engflg

        { get; set; }

        public Int64 cmpflg

        { get; set; }

        public Int64 ieverp

        { get; set; }

        public Int64 beamip

        { get; set; }

        public Int64 dcomp

        { get; set; }

        public Int64 shge

        { get; set; }

        public Int64 stssz

        { get; set; }

        public Int64 n3thdt

        { get; set; }

        public Int64 ialemat

        { get; set; }

        public Int64 nintsld

        { get; set; }

        public Int64 pkp_sen

        { get; set; }

        /// <summary>
        /// sclp is the one floating-point field, and both field tables list it as Double with width
        /// 10 like the others.
        /// </summary>
        public Double sclp

        { get; set; }

        public Int64 hydro

        { get; set; }

        public Int64 msscl

        { get; set; }

        public Int64 therm

        { get; set; }

        /// <summary>
        /// intout and nodout stay null unless assigned, so the getters for them in GetDefinition2
        /// return null.
        /// </summary>
        public String intout

        { get; set; }

        public String nodout

        { get; set; }


        /// <summary>
        /// Property that returns the list of names of the keyword
        /// </summary>
        public List<string> Names
        {
            // Returns this instance's own list; the field is readonly, but the list it points to
            // can still be edited through this reference.
            get { return _names; }
        }

        /// <summary>
        /// Property that returns and sets 
        /// the list of options of the keyword
        /// </summary>
        public List<string> Options
        {
            get { return _options; }
            // Replaces the list reference outright and stores a null value as given, with no
            // check.
            set { _options = value; }
        }

        ///// <summary>
        ///// Override the ToString method to return the Melmedex
        ///// standard for writing the keyword
        ///// </summary>
        ///// <returns>The keyword as String</returns>
        public override string ToString()
        {
            // The header ends in a newline so that the writeDyna output starts on the following
            // line.
            return "*DATABASE_EXTENT_BINARY\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        /// <summary>
        /// Builds a fresh list on each call, and each lambda reads its property when invoked rather
        /// than when the list is built, so a value set after this call still shows up; Int64 and
        /// Double results come back boxed as object.
        /// </summary>
        public List<Tuple<Func<object>, String, int>> GetDefinition2()
        {
            // Entries must keep the same order, names and widths as Mydef; a new field has to be
            // added to both lists and as a property.
            return new List<Tuple<Func<object>, String, int>>
			{
			    Tuple.Create(new Func<object> (() => this.neiph),"neiph",10),
			    Tuple.Create(new Func<object> (() => this.neips),"neips",10),
			    Tuple.Create(new Func<object> (() => this.maxint),"maxint",10),
			    Tuple.Create(new Func<object> (() => this.strflg),"strflg",10),
			    Tuple.Create(new Func<object> (() => this.sigflg),"sigflg",10),
			    Tuple.Create(new Func<object> (() => this.epsflg),"epsflg",10),
			    Tuple.Create(new Func<object> (() => this.rltflg),"rltflg",10),
			    Tuple.Create(new Func<object> (() => this.engflg),"engflg",10),
			    Tuple.Create(new Func<object> (() => this.cmpflg),"cmpflg",10),
			    Tuple.Create(new Func<object> (() => this.ieverp),"ieverp",10),
			    Tuple.Create(new Func<object> (() => this.beamip),"beamip",10),
			    Tuple.Create(new Func<object> (() => this.dcomp),"dcomp",10),
			    Tuple.Create(new Func<object> (() => this.shge),"shge",10),
			    Tuple.Create(new Func<object> (() => this.stssz),"stssz",10),
			    Tuple.Create(new Func<object> (() => this.n3thdt),"n3thdt",10),
			    Tuple.Create(new Func<object> (() => this.ialemat),"ialemat",10),
			    Tuple.Create(new Func<object> (() => this.nintsld),"nintsld",10),
			    Tuple.Create(new Func<object> (() => this.pkp_sen),"pkp_sen",10),
			    Tuple.Create(new Func<object> (() => this.sclp),"sclp",10),
			    Tuple.Create(new Func<object> (() => this.hydro),"hydro",10),
			    Tuple.Create(new Func<object> (() => this.msscl),"msscl",10),
			    Tuple.Create(new Func<object> (() => this.therm),"therm",10),
			    Tuple.Create(new Func<object> (() => this.intout),"intout",10),
			    Tuple.Create(new Func<object> (() => this.nodout),"nodout",10)
			};
        }
    }
}
