namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Utilities.Collections;

    /// <summary>
    /// APIP ISamplingMethodFeature
    /// </summary>
    public interface ISamplingMethodFeature : IMethodFeature
    {
        /// <summary>
        /// Gets the sampling definition.
        /// </summary>
        BaseSamplingDefinition GetSamplingDefinition();

        /// <summary>
        /// Returns true if the sampling method supports imported existing points.
        /// </summary>
        /// <returns>True if importing of existing points is possible.</returns>
        bool HasCustomTable();

        /// <summary>
        /// Returns true if the sampling method supports 'preview' capabilities.
        /// </summary>
        /// <param name="modelprops">The model properties.</param>
        /// <returns>True if the preview action (add) is possible.</returns>
        bool CanPreview(ReadOnlyDictionary<string, object> modelprops);
    }

}
