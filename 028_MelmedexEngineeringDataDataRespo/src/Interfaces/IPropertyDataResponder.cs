using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.DataResponder.Interfaces
{
    /// <summary>
    /// Implementations need a public parameterless constructor and a SupportedDataAttribute to be
    /// found and created by the controller.
    /// </summary>
    public interface IPropertyDataResponder
    {
        /// <summary>
        /// Performs the response to the given property data.
        /// </summary>
        /// <param name="cmdContext">The command context.</param>
        /// <param name="drPropertyData">The reference to the property data.</param>
        /// <param name="fromResume">Whether the call happens while resuming.</param>
        void    Execute(IFullContext cmdContext, DataReference drPropertyData, bool fromResume);
    }
}
