using System;
using System.ComponentModel;

namespace LSDynaSolverExtension.Constants
{
    /// <summary>
    /// Enum class for time history outputs
    /// </summary>    
    public enum TimeHistoryOutput
    {
        /// <summary>
        /// Global Data
        /// </summary>
        [Description("Global Data")]       
        Glstat,

        /// <summary>
        /// Boundary Condition Forces and Energy
        /// </summary>
        [Description("Boundary Condition Forces and Energy")]  
        Bndout,

        /// <summary>
        /// Wall Forces
        /// </summary>
        [Description("Wall Forces")]
        Rwforc,

        /// <summary>
        /// Discrete Elements Data
        /// </summary>
        [Description("Discrete Elements Data")]
        Deforc,

        /// <summary>
        /// Material energies Data
        /// </summary>
        [Description("Material energies Data")]
        Matsum,

        /// <summary>
        /// Nodal Interface Forces
        /// </summary>
        [Description("Nodal Interface Forces")]
        Ncforc,

        /// <summary>
        /// Resultant Interface Force Data
        /// </summary>  
        [Description("Resultant Interface Force Data")]        
        Rcforc,

        /// <summary>
        /// Deformed Geometry Data
        /// </summary>
        [Description("Deformed Geometry Data")]
        Defgeo,

        /// <summary>
        /// Spc Reaction Forces Data
        /// </summary>
        [Description("Spc Reaction Forces Data")]
        Spcforc,

        /// <summary>
        /// Nodal Constraint Reaction Force Data (spotwelds and rivets)
        /// </summary>
        [Description("Nodal Constraint Reaction Force Data (spotwelds and rivets)")]
        Swforc,

        /// <summary>
        /// Rigid Body Data
        /// </summary>
        [Description("Rigid Body Data")]
        Rbdout,

        /// <summary>
        /// Geometry Contact Entities
        /// </summary>
        [Description("Geometry Contact Entities")]
        Gceout,

        /// <summary>
        /// Sliding Interface Energy
        /// </summary>
        [Description("Sliding Interface Energy")]  
        Sleout,

        /// <summary>
        /// Joint Force Data
        /// </summary>
        [Description("Joint Force Data")]
        Jntforc,

        /// <summary>
        /// Nodal Data
        /// </summary>
        [Description("Nodal Data")]
        Nodout,

        /// <summary>
        /// Element Data
        /// </summary>
        [Description("Element Data")]
        Elout
    }
}
