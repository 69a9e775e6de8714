#region Using Directives
using System;
using System.Collections.Generic;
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
    /// Stand-alone guided cable contact card. It does not derive from Contact, so ToString writes
    /// the keyword line itself.
    /// </summary>
    public class ContactGuidedCableSet : IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Single card layout: two integer ids, three reals and a 30-column filler, 80 columns in
        /// all. It must agree with GetDefinition2.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> {
        	Tuple.Create(typeof(long), "nsid", 10),  
        	Tuple.Create(typeof(long), "pid", 10),  
        	Tuple.Create(typeof(double), "soft", 10),  
        	Tuple.Create(typeof(double), "ssfac", 10),  
        	Tuple.Create(typeof(double), "fric", 10),  
        	Tuple.Create(typeof(string), "unused1", 30),  
        };
        
        
        #region Properties (6)
        /// <summary>
        /// GET: Returns the definition of the keyword.
        /// </summary>
        /// <returns>The card definition.</returns>
        // ReSharper disable CoVariantArrayConversion
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }
        
        public long nsid { get; set; }
        
        public long pid { get; set; }
        
        public double soft { get; set; }
        
        public double ssfac { get; set; }
        
        public double fric { get; set; }
        
        public string unused1 { get; set; }
        
        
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
            // Only the fixed keyword is written. Options are kept but never appended here, so
            // setting them does not change the output.
            return "*CONTACT_GUIDED_CABLE\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }

        /// <summary>
        /// Same fields, order and widths as Mydef. The lambdas read the current property values at
        /// write time.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create((Func<object>)(() => nsid), "nsid", (int) 10),
                Tuple.Create((Func<object>)(() => pid), "pid", (int) 10),
                Tuple.Create((Func<object>)(() => soft), "soft", (int) 10),
                Tuple.Create((Func<object>)(() => ssfac), "ssfac", (int) 10),
                Tuple.Create((Func<object>)(() => fric), "fric", (int) 10),
                Tuple.Create((Func<object>)(() => unused1), "unused1", (int) 30)
            };
        }
        #endregion Properties

        #region Fields (1)

        private List<string> _options = new List<string>();
        /// <summary>
        /// Unlike the Contact subclasses, this name carries the leading asterisk.
        /// </summary>
        private readonly List<string> _names = new List<string>() { "*CONTACT_GUIDED_CABLE"};

        #endregion Fields
    }
}
