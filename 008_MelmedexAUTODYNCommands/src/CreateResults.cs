using Melmedex.Core.Commands;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Creates the Analysis component for a new AUTODYN system.
    /// </summary>
    [Command("CreateAnalysis", Namespace = "Autodyn", DeprecatedAlias = "CreateResults")]
    public class CreateResults : ICommand
    {
        /// <description>
        /// The Component ID for the component to create.
        /// </description>
        [Parameter]
        public string Name = null;

        /// <description>
        /// The Workbench reference to the created container.
        /// </description>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer = null;

        #region ICommand
        /// <summary>
        /// Builds a results container, attaches one results data object to it, and registers it in
        /// the project under Name.
        /// </summary>
        public void Execute(IFullContext context)
        {
            var container = AUTODYN.DataModel.Addin.CreateDataContainer("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results");
            // Not referenced later; the object is built against the container before the container
            // joins the project.
            var analysisComponent = new AUTODYNResultsDataObject(Name, container);
            context.Project.AddContainer(container, Name, "AUTODYN internal string constant");

            // The output is optional, so callers that pass none get no reference back.
            if (CreatedContainer != null)
            {
                CreatedContainer.Set(container.ContainerReference);
            }
        }
        #endregion
    }
}
