/*
 * Holds the values of the *CONTROL_ALE keyword and writes them as solver text. ToString emits the
 * fixed header line followed by KeyWordExtensionMethodClass.writeDyna applied to this instance.
 * The sixteen fields are described twice, in Mydef as types and widths and in GetDefinition2 as
 * getters over the properties, in the same order. A field that is added or moved must therefore
 * change in Mydef, the property list and GetDefinition2 together. The header is a literal and does
 * not use Names or Options.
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
namespace LSDynaSolverExtension.KeyWords.Control
{
    /// <summary>
    /// Derives from FemControl, whose constructor is empty, so all card state lives in this class.
    /// </summary>
    public class ControlAle : FemControl, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Sixteen 10-column fields make 160 columns in all: dct through efac are the first eight,
        /// start through nsidebc the next eight. Entry types match the property types, long for
        /// dct, nadv, meth, ebc and nsidebc and double for the rest.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> {
        	Tuple.Create(typeof(long), "dct", 10),  
        	Tuple.Create(typeof(long), "nadv", 10),  
        	Tuple.Create(typeof(long), "meth", 10),  
        	Tuple.Create(typeof(double), "afac", 10),  
        	Tuple.Create(typeof(double), "bfac", 10),  
        	Tuple.Create(typeof(double), "cfac", 10),  
        	Tuple.Create(typeof(double), "dfac", 10),  
        	Tuple.Create(typeof(double), "efac", 10),  
        	Tuple.Create(typeof(double), "start", 10),  
        	Tuple.Create(typeof(double), "end", 10),  
        	Tuple.Create(typeof(double), "aafac", 10),  
        	Tuple.Create(typeof(double), "vfact", 10),  
        	Tuple.Create(typeof(double), "prit", 10),  
        	Tuple.Create(typeof(long), "ebc", 10),  
        	Tuple.Create(typeof(double), "pref", 10),  
        	Tuple.Create(typeof(long), "nsidebc", 10),  
        };
        
        /// <summary>
        /// The single accepted name includes the leading asterisk, unlike the contact name lists.
        /// </summary>
        private readonly List<string> _names = new List<string>() { "*CONTROL_ALE"
};
        #region Properties (17)
        /// <summary>
        /// GET: Returns the definition of the keyword.
        /// </summary>
        /// <returns>The card definition.</returns>
        // ReSharper disable CoVariantArrayConversion
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            // Returns the shared static list, not a copy, so changing it changes the definition
            // for every instance.
            return Mydef;
        }
        
        /// <summary>
        /// Each property is 0 until assigned, and that value is what gets written.
        /// </summary>
        public long dct { get; set; }
        
        public long nadv { get; set; }
        
        public long meth { get; set; }
        
        public double afac { get; set; }
        
        public double bfac { get; set; }
        
        public double cfac { get; set; }
        
        public double dfac { get; set; }
        
        public double efac { get; set; }
        
        public double start { get; set; }
        
        public double end { get; set; }
        
        public double aafac { get; set; }
        
        public double vfact { get; set; }
        
        public double prit { get; set; }
        
        public long ebc { get; set; }
        
        public double pref { get; set; }
        
        public long nsidebc { get; set; }
        
        
        /// <summary>
        /// The possibilities names of the solver keyword.
        /// </summary>
        public List<string> Names
        {
            get
            {
                return _names;
            }
        }
        
        /// <summary>
        /// List with the options for a keyword (option one in the list will be prefixed first)
        /// </summary>
        public List<string> Options
        {
            get
            {
                return _options;
            }
            set
            {
                // Stores the passed list as is, null included, without copying it, so the caller
                // and this keyword share it.
                _options = value;
            }
        }
        /// <summary>
        /// Returns the keyword card containing all its dynamic attributes.
        /// </summary>
        /// <returns>
        /// The card data for the FEM solver.
        /// </returns>
        public override string ToString()
        {
            // The header is hard-coded and ends with a newline before the formatted field text.
            return "*CONTROL_ALE\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        /// <summary>
        /// Getters capture this instance and read the properties when invoked; a new list is built
        /// on every call.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create((Func<object>)(() => dct), "dct", (int) 10),
                Tuple.Create((Func<object>)(() => nadv), "nadv", (int) 10),
                Tuple.Create((Func<object>)(() => meth), "meth", (int) 10),
                Tuple.Create((Func<object>)(() => afac), "afac", (int) 10),
                Tuple.Create((Func<object>)(() => bfac), "bfac", (int) 10),
                Tuple.Create((Func<object>)(() => cfac), "cfac", (int) 10),
                Tuple.Create((Func<object>)(() => dfac), "dfac", (int) 10),
                Tuple.Create((Func<object>)(() => efac), "efac", (int) 10),
                Tuple.Create((Func<object>)(() => start), "start", (int) 10),
                Tuple.Create((Func<object>)(() => end), "end", (int) 10),
                Tuple.Create((Func<object>)(() => aafac), "aafac", (int) 10),
                Tuple.Create((Func<object>)(() => vfact), "vfact", (int) 10),
                Tuple.Create((Func<object>)(() => prit), "prit", (int) 10),
                Tuple.Create((Func<object>)(() => ebc), "ebc", (int) 10),
                Tuple.Create((Func<object>)(() => pref), "pref", (int) 10),
                Tuple.Create((Func<object>)(() => nsidebc), "nsidebc", (int) 10)
            };
        }
        #endregion Properties

        #region Fields (1)

        /// <summary>
        /// Starts empty and is reached only through Options.
        /// </summary>
        private List<string> _options = new List<string>();

        #endregion Fields

    }
}
