using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.AUTODYN.DataModel;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Creates the setup component of the AUTODYN system
    /// </summary>
    [Command("CreateSetup", Namespace = "Autodyn", DeprecatedAlias = "CreateSolution")]
    public class CreateSolution : ICommand
    {
        /// <summary>
        /// The Component ID of the new component.
        /// </summary>
        [Parameter()]
        public string Name;

        /// <summary>
        /// The Workbench reference of the new container.
        /// </summary>
        [Parameter()]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>
        /// Executes when command is invoked
        /// </summary>
        /// <param name="context"> command context with clearance to manipulate the model</param>

        public void Execute(IFullContext context)
        {
            // The container type string must match the one named in the close command's journaling
            // attribute.
            DataObjectContainer dataContainer = DataModel.Addin.CreateDataContainer("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution");
            // Constructing the data objects with the container registers them in it; the instances
            // are not kept.
            new AUTODYNSolutionDataObject(this.Name, dataContainer);
            new UpstreamConnectionsObject("MelvirenAUTODYNDataModelConnectionsUpstreamConnections", dataContainer);
            // The container is filled before it joins the project, so the project never holds a
            // half-built setup.
            context.Project.AddContainer(dataContainer, this.Name, "AUTODYN internal string constant");

            // CreatedContainer may be unset when the caller does not want the new reference back.
            if (this.CreatedContainer != null)
            {
                this.CreatedContainer.Set(dataContainer.ContainerReference);
            }
        }
    }
}
