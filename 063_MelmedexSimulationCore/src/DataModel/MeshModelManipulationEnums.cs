namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// The user defined time option for shape checking.
    /// </summary>
    public enum TimeOption
    {
        /// <summary>
        /// Declared first, so it is the zero value and the default for an unset field; reordering
        /// members changes that default and any stored numeric values.
        /// </summary>
        EndTime,
        UserDefined
    }
    
    /// <summary>
    /// The ShellorSolid property select shell or solid this option before meshing.
    /// </summary>
    public enum TransferType
    {
        /// <summary>
        /// Create shell thickness property
        /// </summary>
        Shell,
        
        /// <summary>
        /// Solid element to maintain volume
        /// </summary>
        Solid,
        
        /// <summary>
        /// No transfer type
        /// </summary>
        None
        ,
        // The transfer types the code names that the first commit's enum lacks.
        CompositeShell,
        SolidSectionData,
        EnhancedModel,
        EnhancedModelData
    }
}
