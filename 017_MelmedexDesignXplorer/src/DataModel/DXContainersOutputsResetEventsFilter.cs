using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Filter for event for the ContainerOutputsReset event raised by the Project.
    /// </summary>    
    public class DXContainersOutputsResetEventsFilter : IEventFilter
    {
        /// <summary>
        /// Determines whether the event information match the event for which this filter is registered.
        /// </summary>
        /// <param name="eventInfo"> Event to process. </param>
        /// <returns> true if this is an event to which corresponds the filter; otherwise, false. </returns>        
        public bool IsMatch(IEvent eventInfo)
        {
            // Matches on name and source strings, since this event is raised by the project and
            // has no DX type.
            if (eventInfo.Source == "Project" && eventInfo.Name == "ContainerOutputsReset")
            {
                // Check if the container is a DX container
                var context = eventInfo.GetData("CommandContext") as IFullContext; // Note: this data is present for container events only
                // A direct cast, so a Container entry of another type throws instead of giving
                // null.
                var container = (DataContainerReference)eventInfo.GetData("Container");
                // The null check must come first; IsParametricDXContainer reads context.Project
                // and cannot take a null context.
                if (container != null && container.IsParametricDXContainer(context)) // The event is a container event only
                {
                    return true;
                }
            }
            return false;
        }
    }
}
