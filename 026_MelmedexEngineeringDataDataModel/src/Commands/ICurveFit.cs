// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>A curve-fit engine: fits a property's coefficients to experimental test data.</summary>
    public interface ICurveFit
    {
        /// <summary>
        /// Whether the property data can be fitted; gives the test-data property types it takes
        /// (dependent), their independents and the dependent variable types.
        /// </summary>
        bool CanFitData(IFullContext context, DataReference property, DataReference propertyData, out IListCpp dependent,
            out IListCpp independent, out IListCpp dependentTypes, out bool hasDefinition);
    }
}
