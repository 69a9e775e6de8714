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
    /// Control accuracy card: three integer flags and a 50-column filler on one 80-column line.
    /// </summary>
    public class ControlAccuracy : FemControl, IKeyWord, IKeyWordSubset
    {
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> {
        	Tuple.Create(typeof(long), "osu", 10),  
        	Tuple.Create(typeof(long), "inn", 10),  
        	Tuple.Create(typeof(long), "pidosu", 10),  
        	Tuple.Create(typeof(string), "unused", 50),  
        };
        
        /// <summary>
        /// The name includes the leading asterisk, matching the text written by ToString.
        /// </summary>
        private readonly List<string> _names = new List<string>() { "*CONTROL_ACCURACY"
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
        
        public long osu { get; set; }
        
        public long inn { get; set; }
        
        public long pidosu { get; set; }
        
        /// <summary>
        /// Declared long, while Mydef types this field as a string. The filler is written from this
        /// value.
        /// </summary>
        public long unused { get; set; }
        
        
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
            // The keyword text is fixed here. Options are stored but never written.
            return "*CONTROL_ACCURACY\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        /// <summary>
        /// Getters in Mydef order. The widths 10, 10, 10 and 50 add up to 80 columns.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create((Func<object>)(() => osu), "osu", (int) 10),
                Tuple.Create((Func<object>)(() => inn), "inn", (int) 10),
                Tuple.Create((Func<object>)(() => pidosu), "pidosu", (int) 10),
                Tuple.Create((Func<object>)(() => unused), "unused", (int) 50)
            };
        }
        #endregion Properties

        #region Fields (1)

        private List<string> _options = new List<string>();

        #endregion Fields

    }
}
