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
    /// Bulk viscosity control: two reals, an integer type and a 50-column filler, 80 columns in
    /// all.
    /// </summary>
    public class ControlBulkViscosity : FemControl, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// Layout must match GetDefinition2. Here the filler is a string in both the definition and
        /// the property.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> {
        	Tuple.Create(typeof(double), "q1", 10),  
        	Tuple.Create(typeof(double), "q2", 10),  
        	Tuple.Create(typeof(long), "type", 10),  
        	Tuple.Create(typeof(string), "unused", 50),  
        };
        
        private readonly List<string> _names = new List<string>() { "*CONTROL_BULK_VISCOSITY"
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
        
        public double q1 { get; set; }
        
        public double q2 { get; set; }
        
        public long type { get; set; }
        
        public string unused { get; set; }
        
        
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
            // The keyword is fixed, and Options never affect the written text.
            return "*CONTROL_BULK_VISCOSITY\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        /// <summary>
        /// Getters in Mydef order with matching widths.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create((Func<object>)(() => q1), "q1", (int) 10),
                Tuple.Create((Func<object>)(() => q2), "q2", (int) 10),
                Tuple.Create((Func<object>)(() => type), "type", (int) 10),
                Tuple.Create((Func<object>)(() => unused), "unused", (int) 50)
            };
        }
        #endregion Properties

        #region Fields (1)

        private List<string> _options = new List<string>();

        #endregion Fields

    }
}
