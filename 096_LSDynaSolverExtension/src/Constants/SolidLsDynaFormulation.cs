using System;
using System.ComponentModel;

namespace LSDynaSolverExtension.Constants
{
    /// <summary>
    /// Enum class for the all Ls-Dyna solid formulation
    /// </summary>
    public enum SolidLsDynaFormulation
    {
        /// <summary>
        /// Poor Aspect Ratio, Fully Integrated S/R Solid , Accurate Formulation
        /// </summary>
        [Description("Poor Aspect Ratio, Fully Integrated S/R Solid , Accurate Formulation")]
        SolidFullyIntegratedSrPoorRatioAccurate = -2,

        /// <summary>
        /// Poor Aspect Ratio, Fully Integrated S/R Solid , Efficient Formulation
        /// </summary>
        [Description("Poor Aspect Ratio, Fully Integrated S/R Solid , Efficient Formulation")]
        SolidFullyIntegratedSrPoorRatioEfficient,

        /// <summary>
        /// 1 Point Corotational
        /// </summary>
        [Description("1 Point Corotational")]    
        SolidPointCorotational,

        /// <summary>
        /// Constant Stress Solid Element
        /// </summary>
        [Description("Constant Stress Solid Element")]
        SolidConstantStress,

        /// <summary>
        /// Fully Integrated S/R Solid
        /// </summary>
        [Description("Fully Integrated S/R Solid")]        
        SolidFullyIntegratedSr,

        /// <summary>
        /// Fully Integrated Quadratic 8 node Element with Nodal Rotations
        /// </summary>
        [Description("Fully Integrated Quadratic 8 node Element with Nodal Rotations")]
        SolidFullyIntegratedQuadratic,

        /// <summary>
        /// S/R Quadratic Tetrahedron
        /// </summary>
        [Description("S/R Quadratic Tetrahedron")]        
        SolidSrTetrahedron,

        /// <summary>
        /// 1 point tetrahedron
        /// </summary>
        [Description("1 point tetrahedron")]    
        SolidPointTetrahedron = 10,

        /// <summary>
        /// 1 point Nodal Pressure Tetrahedron
        /// </summary>
        [Description("1 point Nodal Pressure Tetrahedron")]  
        SolidNodalPressureTetrahedron = 13,

        /// <summary>
        /// 2 point Pentahedron Element
        /// </summary>
        [Description("2 point Pentahedron Element")]
        SolidTwoPointPentahedron = 15,

        /// <summary>
        /// 4 or 5 point 10-noded Tetrahedron
        /// </summary>
        [Description("4 or 5 point 10-noded Tetrahedron")] 
        SolidTenNodeTetrahedron,  

        /// <summary>
        /// 10-noded Composite Tetrahedron
        /// </summary>
        [Description("10-noded Composite Tetrahedron")]  
        SolidTenNodeCompositeTetrahedron
    }
}
