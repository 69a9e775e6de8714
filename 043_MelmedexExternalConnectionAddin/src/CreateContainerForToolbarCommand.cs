using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    ///  Command to wrap the creation of toolbar container from Addin load
    /// </summary>
    [SessionCommand("CreateContainerForToolbar", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public partial class CreateContainerForToolbarCommand : ICommand
    {
        /// <summary>
        /// Created Toolbar container
        /// </summary>
        [Parameter(IsReturnValue=true, IsOptional=true)]
        public Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer = null;


        /// <summary>
        /// Execute method for command invocation
        /// </summary>
        public void Execute(IFullContext context) 
        {
            // The container type string names the toolbar container, distinct from the
            // ContainerName kept in Utilities.
            DataObjectContainer dummyContainer = new DataObjectContainer("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainerForToolbar");
            // The session container is registered under Addin.ContainerKey, the same key Utilities
            // keeps for later lookups.
            var container = context.Project.AddSessionContainer("toolbarContainer", dummyContainer, "ToolbarExp", Addin.ContainerKey);
            // CreatedContainer is optional, so it is set only when the caller asked for the return
            // value.
            if (CreatedContainer != null)
                CreatedContainer.Set(container);
        }
    }
}
