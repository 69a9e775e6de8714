/*
 * Moves a container's component to the up-to-date or modified state on request. Execute finds the
 * container's components, reads the state of the first one, and signals the project only when the
 * requested state differs from the current one. Each signal is made under a write lock on the
 * container.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.ObjectModel;

namespace Melmedex.ICEngine.Commands
{
    /// <summary>
    /// This command will send a coomand to Mesh command script engine
    /// </summary>
    [Command("ICEUpdateComponentCell", Namespace = "ICEngine", Exposure = Core.DataSpecs.ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICESetupContainer", "UpdateComponentCell")]
    public partial class ICEUpdateComponentCell : ICommand
    {
        /// <summary>
        /// Reference to dataContainer
        /// </summary>
        [Parameter]
        public DataContainerReference contRef;

        /// <summary>
        /// Only "UpToDate" and "Modified" are acted on, compared case-sensitively; any other value
        /// leaves the project unchanged.
        /// </summary>
        [Parameter]
        public string command;

        /// <summary>
        /// Execute the Command. 
        /// </summary>
        /// <param name="context">The context under which to run this command. </param>
        public void Execute(IFullContext context)
        {
            ReadOnlyCollection<DataReference> components = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, contRef, false);//For retrieving Components
            // Only the first component's state is checked; an empty component collection makes
            // this index throw.
            State state = Melmedex.ProjectSchematic.Queries.GetSystemComponentStateQuery.InvokeAndWait(context, components[0]).State;
            // The state check means repeating a request for the current state sends no further
            // signals.
            if (command == "UpToDate" && state != State.UpToDate)
            {
                // The refresh is signalled before outputs are generated, each under its own write
                // lock.
                using (context.ContainerWriteLock(contRef))
                {
                    context.Project.SignalRefreshed(contRef);
                }

                using (context.ContainerWriteLock(contRef))
                {
                    context.Project.SignalOutputsGenerated(contRef);
                }
            }
            else if (command == "Modified" && state != State.Modified)
            {
                    using (context.ContainerWriteLock(contRef))
                    {
                        context.Project.SignalModified(contRef);
                    }
            }
        }
    }
}
