/*
 * Models a two-dimensional contact keyword and turns it into solver card text. ToString calls
 * writeCard, which builds the header from Mainoption and the Options list. It then copies the card
 * fields into a fresh Contact2D through DeepCloneFields, formats that copy with
 * KeyWordExtensionMethodClass.writeDyna and appends whatever writeSubOption returns. Mydef and
 * GetDefinition2 describe the same eighteen fields in the same order and widths, one as types and
 * one as live getters, so both must change together. A derived type can set Mainoption and
 * override Names and writeSubOption to add its own card.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using LSDynaSolverExtension.FEM;
// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMember.Global
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable ParameterHidesMember
// ReSharper disable AccessToStaticMemberViaDerivedType
// ReSharper disable EmptyNamespace
// ReSharper disable UnusedParameter.Local
// ReSharper disable RedundantArgumentName
#endregion // Using Directives
namespace LSDynaSolverExtension.KeyWords.Contact
{
    /// <summary>
    /// Clone is shallow, so a clone shares the Options list with its source.
    /// </summary>
    public class Contact2D : FemContact, IComplexKeyWord, IKeyWord, IKeyWordSubset, ICloneable
    {
        /// <summary>
        /// The fields split into cards by width: ID plus heading fill 80, then rows of eight
        /// 10-column fields.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> {
        	Tuple.Create(typeof(long), "ID", 10),  
        	Tuple.Create(typeof(string), "heading", 70),  
        	Tuple.Create(typeof(long), "sids", 10),  
        	Tuple.Create(typeof(long), "sidm", 10),  
        	Tuple.Create(typeof(double), "sfact", 10),  
        	Tuple.Create(typeof(double), "freq", 10),  
        	Tuple.Create(typeof(double), "fs", 10),  
        	Tuple.Create(typeof(double), "fd", 10),  
        	Tuple.Create(typeof(double), "dc", 10),  
        	Tuple.Create(typeof(string), "unused1", 10),  
        	Tuple.Create(typeof(double), "tbirth", 10),  
        	Tuple.Create(typeof(double), "tdeath", 10),  
        	Tuple.Create(typeof(double), "sos", 10),  
        	Tuple.Create(typeof(double), "som", 10),  
        	Tuple.Create(typeof(double), "nds", 10),  
        	Tuple.Create(typeof(double), "ndm", 10),  
        	Tuple.Create(typeof(double), "cof", 10),  
        	Tuple.Create(typeof(double), "init", 10),  
        };
        
        /// <summary>
        /// Every entry already carries the 2D_ prefix, so assigning one of these to MainOption
        /// makes writeCard emit the prefix once and not as 2D_2D_.
        /// </summary>
        private readonly List<string> _names = new List<string>() { "2D_SLIDING_ONLY",
                         "2D_TIED_SLIDING",
                         "2D_SLIDING_VOIDS",
                         "2D_PENALTY_FRICTION",
                         "2D_PENALTY",
                         "2D_AUTOMATIC_SINGLE_SURFACE",
                         "2D_AUTOMATIC_SURFACE_TO_SURFACE",
                         "2D_AUTOMATIC_NODE_TO_SURFACE",
                         "2D_AUTOMATIC_SURFACE_IN_CONTINUUM",
                         "2D_AUTOMATIC_TIED",
                         "2D_AUTOMATIC_TIED_ONE_WAY"};


        #region Properties (18)
        /// <summary>
        /// GET: Returns the definition of the keyword.
        /// </summary>
        /// <returns>The card definition.</returns>
        // ReSharper disable CoVariantArrayConversion
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list itself, not a copy, so a change to it alters the
            // definition seen by every Contact2D.
            return Mydef;
        }
        
        /// <summary>
        /// GET/SET: _options My option.
        /// </summary>
        public List<string> Options
        {
            get
            {
                return _options;
            }
            set
            {
                // Accepts null; writeCard skips a null or empty list.
                _options = value;
            }
        }
        
        /// <summary>
        /// GET/SET: Mainoption For sec keyword. (default:"AUTOMATIC_SURFACE_TO_SURFACE")
        /// </summary>
        public string MainOption
        {
            get
            {
                return Mainoption;
            }
            set
            {
                // No check is made here; writeCard adds the 2D_ prefix only when the value lacks
                // it, so "PENALTY" is written as *CONTACT_2D_PENALTY_ID.
                Mainoption = value;
            }
        }
        
        /// <summary>
        /// Card fields: the numeric ones are 0 and the strings heading and unused1 are null until
        /// set. DeepCloneFields and GetDefinition2 must list any field added here.
        /// </summary>
        public string heading { get; set; }
        
        public long sids { get; set; }
        
        public long sidm { get; set; }
        
        public double sfact { get; set; }
        
        public double freq { get; set; }
        
        public double fs { get; set; }
        
        public double fd { get; set; }
        
        public double dc { get; set; }
        
        public string unused1 { get; set; }
        
        public double tbirth { get; set; }
        
        public double tdeath { get; set; }
        
        public double sos { get; set; }
        
        public double som { get; set; }
        
        public double nds { get; set; }
        
        public double ndm { get; set; }
        
        public double cof { get; set; }
        
        public double init { get; set; }
        
        
        /// <summary>
        /// Virtual so a derived type can supply its own name list; this base list holds eleven
        /// names.
        /// </summary>
        public virtual List<string> Names
        {
            get
            {
                return _names;
            }
        }
        #endregion Properties

        #region Constructors and Destructors (1)
        public Contact2D()
        {
        }

        #endregion

        #region Methods (3)

        // Public Methods (2) 

        public Contact2D Clone()
        {
            // MemberwiseClone copies field values only. The clone and the source share the same
            // _options list object, so adding an option to one shows in the other until Options is
            // reassigned.
            return (Contact2D)MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            // Forwards to the typed Clone, so interface callers and direct callers get the same
            // shallow copy.
            return Clone();
        }

        // Internal Methods (1) 

        internal void DeepCloneFields( Contact2D copy )
        {
            // Despite the parameter name, this copies from the argument into this instance.
            // Mainoption and _options are not copied, so the target keeps its own.
            this.ID = copy.ID;
            this.heading = copy.heading;
            this.sids = copy.sids;
            this.sidm = copy.sidm;
            this.tbirth = copy.tbirth;
            this.tdeath = copy.tdeath;
            this.unused1 = copy.unused1;
            this.sfact = copy.sfact;
            this.freq = copy.freq;
            this.fs = copy.fs;
            this.fd = copy.fd;
            this.dc = copy.dc;
            this.sos = copy.sos;
            this.som = copy.som;
            this.nds = copy.nds;
            this.ndm = copy.ndm;
            this.cof = copy.cof;
            this.init = copy.init;
        }

        // Protected Methods (2) 

        protected virtual string writeSubOption()
        {
            // The base keyword has no extra card; an override's text is appended directly after
            // the main card.
            return "";
        }

        protected string writeCard()
        {
            // With the default Mainoption AUTOMATIC_SURFACE_TO_SURFACE this gives
            // *CONTACT_2D_AUTOMATIC_SURFACE_TO_SURFACE, while 2D_PENALTY from Names stays
            // *CONTACT_2D_PENALTY. The check is ordinal and case-sensitive, so 2d_PENALTY gains a
            // second prefix, and a null Mainoption yields *CONTACT_2D_.
            string t = "*CONTACT_" + (Mainoption != null && Mainoption.StartsWith("2D_", StringComparison.Ordinal) ? "" : "2D_") + Mainoption;

            if ( _options != null && _options.Count > 0 )
            {
                // Options are joined in list order, each after an underscore: options A and B turn
                // *CONTACT_2D_PENALTY into *CONTACT_2D_PENALTY_A_B.
                foreach ( string current in _options )
                {
                    t = t + "_" + current;
                }
            }

		// The _ID suffix is added on every path, after any options; the field list likewise starts
		// with ID and heading.
		t += "_ID";
            t += "\n";
            // writeDyna receives a fresh object whose runtime type is exactly Contact2D, with this
            // instance's eighteen card fields copied in. It does not receive this instance, which
            // may be a derived type with extra properties.
            Contact2D copy = new Contact2D();
            copy.DeepCloneFields(this);

            t += KeyWordExtensionMethodClass.writeDyna(copy);
            string t3 = "";
            // The optional card from writeSubOption follows the main card; t3 stays empty.
            return t + writeSubOption() + t3;
        }

        // Public Methods (1) 

        /// <summary>
        /// Returns the keyword card containing all its dynamic attributes.
        /// </summary>
        /// <returns>
        /// The card data for the FEM solver.
        /// </returns>
        public override string ToString()
        {
            string text2 = "";
            // The output is exactly writeCard's text, because text2 is empty.
            return writeCard() + text2;
        }
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            // Each getter reads its property when invoked, not when the list is built, so a list
            // obtained earlier still reflects later assignments. A new list is created on each
            // call.
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create((Func<object>)(() => ID), "ID", (int) 10),
                Tuple.Create((Func<object>)(() => heading), "heading", (int) 70),
                Tuple.Create((Func<object>)(() => sids), "sids", (int) 10),
                Tuple.Create((Func<object>)(() => sidm), "sidm", (int) 10),
                Tuple.Create((Func<object>)(() => sfact), "sfact", (int) 10),
                Tuple.Create((Func<object>)(() => freq), "freq", (int) 10),
                Tuple.Create((Func<object>)(() => fs), "fs", (int) 10),
                Tuple.Create((Func<object>)(() => fd), "fd", (int) 10),
                Tuple.Create((Func<object>)(() => dc), "dc", (int) 10),
                Tuple.Create((Func<object>)(() => unused1), "unused1", (int) 10),
                Tuple.Create((Func<object>)(() => tbirth), "tbirth", (int) 10),
                Tuple.Create((Func<object>)(() => tdeath), "tdeath", (int) 10),
                Tuple.Create((Func<object>)(() => sos), "sos", (int) 10),
                Tuple.Create((Func<object>)(() => som), "som", (int) 10),
                Tuple.Create((Func<object>)(() => nds), "nds", (int) 10),
                Tuple.Create((Func<object>)(() => ndm), "ndm", (int) 10),
                Tuple.Create((Func<object>)(() => cof), "cof", (int) 10),
                Tuple.Create((Func<object>)(() => init), "init", (int) 10)
            };
        }
        #endregion Methods

        #region Fields (2)

        /// <summary>
        /// Starts empty, so a keyword with no options ends its header in _ID directly after
        /// Mainoption.
        /// </summary>
        private List<string> _options = new List<string>();
        /// <summary>
        /// Protected so a derived constructor can replace the default before anything is written.
        /// </summary>
        protected string Mainoption = "AUTOMATIC_SURFACE_TO_SURFACE";

        #endregion Fields
    }
}
