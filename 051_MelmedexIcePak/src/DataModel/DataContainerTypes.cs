namespace Melmedex.IcePak.DataModel
{
    using Melmedex.Core.DataModel.DataObjects;

    /// <summary>
    /// Determines which containers are registered as candidates for persistence.
    /// </summary>
    public class DataContainerTypes
    {        
        /// <summary>
        /// Setup container type
        /// </summary>
        public const string SetupContainerType = @"Melmedex.IcePak.Core.Addin:SetupContainer";
        
        /// <summary>
        /// Solver container type
        /// </summary>
        public const string SolutionContainerType = @"Melmedex.IcePak.Core.Addin:SolutionContainer";
    }
}
