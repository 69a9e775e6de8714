/*
 * Makes a copy of an existing schematic system and returns the copy, leaving the original
 * untouched. Execute runs each step synchronously and in order: it duplicates the system, sets the
 * copy's display text, finds the copy's "Setup" component and removes it and everything below it,
 * then reports the copy. Every step after the first works on the reference that the duplication
 * step produced. The private helper creates a component from a named template placed after an
 * existing component, adds it to the system, and resets the new container's outputs.
 */
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Units;
using Melmedex.Core.Commands.Standard;
using Melmedex.ProjectSchematic;

namespace Melmedex.ICEngine.Commands
{
    [Command("CreateDuplicateICESysCommand")]
    public partial class CreateDuplicateICESysCommand : ICommand
    {
        /// <summary>
        /// The system that is copied.
        /// </summary>
        [Parameter]
        public DataReference SystemIn;
        /// <summary>
        /// Receives the duplicated system when the command finishes.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> SystemOut;
 
        #region Public Functions
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The full context.</param>
        public void Execute(IFullContext context)
        {
            Output<DataReference> newSystemOut = new Output<DataReference>();
            // The duplicate is written into newSystemOut, and the later steps read it back with
            // Get.
            DuplicateSystemCommand.InvokeAndWait(context, SystemIn, "ICE", newSystemOut);
            SetEntityPropertyCommand.InvokeAndWait(newSystemOut.Get(), "DisplayText", "ICE-KeyGrid");
            // The component is looked up on the duplicate, so the removal below changes only the
            // copy.
            DataReference analysisComponent = GetComponentQuery.InvokeAndWait(newSystemOut.Get(), "Setup");
            RemoveComponentAndBelowFromSystemCommand.InvokeAndWait(analysisComponent, newSystemOut.Get());
            Output.SetIfNotNull(SystemOut, newSystemOut.Get());
            
        }
        #endregion

        #region Private Functions
        private void AddNewComponent(IFullContext context, string lTemplateName, string lComponentName, DataReference system, DataReference componentToFollow, out DataReference newComponent)
        {
            DataReference lTemplate = GetComponentTemplateByNameQuery.InvokeAndWait(lTemplateName);
            DataContainerReference container1 = GetContainerForComponentQuery.InvokeAndWait(componentToFollow);
            SystemPropertyDictionary systemPropDictionary1 = GetSystemPropertiesForContainerQuery.InvokeAndWait(container1, null);
            Output<DataReference> respOut = new Output<DataReference>();
            // The new component takes the system properties of the container that holds
            // componentToFollow.
            CreateComponentFromTemplateCommand.InvokeAndWait(lTemplate, lComponentName, system, new DataReference[1] { componentToFollow }, systemPropDictionary1, respOut);
            newComponent = respOut.Get();
            DataReference pos = null;
            AddComponentToSystemCommand.InvokeAndWait(newComponent, system, pos);
            // If adding the source link fails, the exception is swallowed and the new component
            // stays in the system without that link.
            try
            {
                AddSourceToComponentCommand.InvokeAndWait(componentToFollow, newComponent);
            }
            catch
            {

            }
            DataContainerReference container2 = GetContainerForComponentQuery.InvokeAndWait(context, newComponent);
            // The container's outputs are reset while a write lock is held on it.
            using (context.ContainerWriteLock(container2))
            {
                context.Project.SignalOutputsReset(container2);
            }
           
        }
        #endregion
    }
}
