using System;
using System.ComponentModel;

namespace LSDynaSolverExtension.Constants
{
    /// <summary>
    /// Enum class for the all translational components
    /// </summary>    
    public enum TranslationalComponents    
    { 
        /// <summary>
        /// X Component
        /// </summary>
        [Description("X Component")]  
        XComponent =1,

        /// <summary>
        /// Y Component
        /// </summary>
        [Description("Y Component")]
        YComponent, 

        /// <summary>
        /// Z Component
        /// </summary>
        [Description("Z Component")]
        ZComponent
    }
}
