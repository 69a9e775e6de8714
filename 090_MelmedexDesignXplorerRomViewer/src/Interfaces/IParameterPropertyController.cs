namespace Melmedex.DesignXplorer.RomViewer.Interfaces
{
    /// <summary>
    /// Represent a ParameterPropertyController used with Melmedex.ACT.Core.SimData.
    /// </summary>
    public interface IParameterPropertyController
    {
        /// <summary>
        /// Get or set the property value.
        /// </summary>
        double ConvertedValue { get; set; }
        
        /// <summary>
        /// Get the property parameter's short id.
        /// </summary>
        string ParameterShortId { get; }
        
        /// <summary>
        /// Get or set if the property should ignore the ConvertedValue changes.
        /// </summary>
        bool IgnoreChange { get; set; }
    }
}
