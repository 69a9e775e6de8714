namespace Melmedex.DesignXplorer.DataModel
{
    using System.Linq;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.DesignXplorer.Utils;
    using Melmedex.Utilities;

    /// <summary>
    /// Interface for the parameter value.
    /// </summary>
    public interface IParameterValue
    {
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns>the value</returns>
        object GetValue();

        /// <summary>
        /// Returns the effect of the value as a percentage relative to a reference point.
        /// The reference point should have been specified earlier by passing in the reference parameter value 
        /// via the CalculateVariationToReference method.
        /// </summary>
        /// <returns>the variation to the reference in percent</returns>
        double? GetVariationToReference();

        /// <summary>
        /// Give the ability to compute variation to reference from the parameter value left as parameter.
        /// </summary>
        /// <param name="referenceParameterValue">The reference parameter value to calculate the variation.</param>
        /// <param name="userUnit">The user unit if any.</param>
        /// <param name="quantityName">The quantity name if any (column title).</param>
        void CalculateVariationToReference(IParameterValue referenceParameterValue, string userUnit, string quantityName);

        /// <summary>
        /// Clears the variation to reference.
        /// </summary>
        void ClearVariationToReference();
    }

}
