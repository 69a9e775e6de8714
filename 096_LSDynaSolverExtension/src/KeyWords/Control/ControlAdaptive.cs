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
    /// Adaptive remeshing control: eight 10-column fields filling one 80-column card.
    /// </summary>
    public class ControlAdaptive : FemControl, IKeyWord, IKeyWordSubset
    {
        /// <summary>
        /// The mix of real and integer types decides how writeDyna formats each column. Keep it in
        /// step with the property types.
        /// </summary>
        private static readonly List<Tuple<Type, string, int>> Mydef = new List<Tuple<Type, string, int>> {
        	Tuple.Create(typeof(double), "adpfreq", 10),  
        	Tuple.Create(typeof(double), "adptol", 10),  
        	Tuple.Create(typeof(long), "adpopt", 10),  
        	Tuple.Create(typeof(long), "maxvl", 10),  
        	Tuple.Create(typeof(double), "tbirth", 10),  
        	Tuple.Create(typeof(double), "tdeath", 10),  
        	Tuple.Create(typeof(long), "lcadp", 10),  
        	Tuple.Create(typeof(long), "ioflag", 10),  
        };
        
        /// <summary>
        /// Two accepted spellings of the keyword, yet ToString always writes the long form.
        /// </summary>
        private readonly List<string> _names = new List<string>() { "*CONTROL_ADAPTIVE",
                         "*CONTROL_ADAPT"
};
        #region Properties (9)
        /// <summary>
        /// GET: Returns the definition of the keyword.
        /// </summary>
        /// <returns>The card definition.</returns>
        // ReSharper disable CoVariantArrayConversion
        public List<Tuple<Type, string, int>> GetDefinition()
        {
            return Mydef;
        }
        
        public double adpfreq { get; set; }
        
        public double adptol { get; set; }
        
        public long adpopt { get; set; }
        
        public long maxvl { get; set; }
        
        public double tbirth { get; set; }
        
        public double tdeath { get; set; }
        
        public long lcadp { get; set; }
        
        public long ioflag { get; set; }
        
        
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
            // Always writes *CONTROL_ADAPTIVE, whichever name matched, and ignores Options.
            return "*CONTROL_ADAPTIVE\n" + KeyWordExtensionMethodClass.writeDyna(this);
        }
        /// <summary>
        /// Must match Mydef in order and widths so that values land in the right columns.
        /// </summary>
        public List<Tuple<Func<object>, string, int>> GetDefinition2()
        {
            return new List<Tuple<Func<object>, string, int>>
            {
                Tuple.Create((Func<object>)(() => adpfreq), "adpfreq", (int) 10),
                Tuple.Create((Func<object>)(() => adptol), "adptol", (int) 10),
                Tuple.Create((Func<object>)(() => adpopt), "adpopt", (int) 10),
                Tuple.Create((Func<object>)(() => maxvl), "maxvl", (int) 10),
                Tuple.Create((Func<object>)(() => tbirth), "tbirth", (int) 10),
                Tuple.Create((Func<object>)(() => tdeath), "tdeath", (int) 10),
                Tuple.Create((Func<object>)(() => lcadp), "lcadp", (int) 10),
                Tuple.Create((Func<object>)(() => ioflag), "ioflag", (int) 10)
            };
        }
        #endregion Properties

        #region Fields (1)

        private List<string> _options = new List<string>();

        #endregion Fields

    }
}
