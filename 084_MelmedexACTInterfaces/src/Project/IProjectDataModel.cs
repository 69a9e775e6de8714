using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Project
{
    /// <summary>
    /// ACT project Data model class.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Project")]
    public interface IProjectDataModel : IWorkflowDataModel
    {
        /// <summary>
        /// Return the unit label for the specified quantity name.
        /// </summary>
        /// <param name="quantityName">Quantity name</param>
        [PublishedAttribute]
        string CurrentUnitFromQuantityName(string quantityName);
    }
}
