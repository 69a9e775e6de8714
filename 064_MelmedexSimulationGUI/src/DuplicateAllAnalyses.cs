using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.Simulation.Core.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Simulation.GUI
{
    /// <summary>
    /// This command will duplicate all Mechanical analyses in the system.
    /// It reuses the Export and Import commands from Melmedex.Simulation.Core.Commands.
    /// </summary>
    [GuiOperation("Duplicate All Analyses (Beta)", ImageName = "copy", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.VisibleInProjectSchematic)]
    [ContextMenuEntry(Priority = 4.5f, IsDefault = false)]
    public class DuplicateAllAnalyses : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invokes the calling instance of the gui operation.
        /// </summary>
        /// <param name="context">Context in which gui operation was called.</param>
        public void Invoke(GuiOperationContext context)
        {
            // The status bar message stays up for the whole export and import and is cleared when
            // this using block disposes the helper.
            using (StatusBarMessageHelper statusBarHelper = new StatusBarMessageHelper(context, this, Message.Format("Duplicating All Analyses...")))
            {
                // Get the Model container.
                var modelContainer = Addin.GetModelDataContainer(context.View, context.Project);
                if (modelContainer == null)
                {
                    return;
                }

                // Checked before exporting so that a busy editor stops the operation before any
                // temporary file is written.
                Melmedex.Simulation.Core.Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context.CommandContext, modelContainer);

                // Get the global work directory.
                string globalWorkDirectory = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");

                // Create a temp file name.
                string tempFilePath = Path.Combine(globalWorkDirectory, "temp.mechdat");

                // Export.
                Export.InvokeAndWait(context.CommandContext, modelContainer, tempFilePath);

                // Import.
                ImportLegacyDatabaseInvoker.InvokeAndWait(context.CommandContext, tempFilePath, false, null);

                // Delete temp file.
                System.IO.File.Delete(tempFilePath);
            }
        }

        /// <summary>
        /// Callback posting allowing operation to update display.
        /// </summary>
        /// <param name="guiInformation">Context for requesting gui information.</param>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            var context = guiInformation.QueryContext;

            // We only need to show this option in our beta release.
            if (IsBetaKeySelected(context))
            {
                guiInformation.Visible = true;
            }
            else
            {
                // Beta preference off: the entry is hidden, and none of the more costly project
                // queries below run.
                guiInformation.Visible = false;
                return;
            }

            // Look for a Model container.
            var modelContainer = Addin.GetModelDataContainer(guiInformation.View, context.Project);
            if (modelContainer == null)
            {
                guiInformation.Visible = false;
                return;
            }

            // Metadata exists in the container.
            var dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(modelContainer, Melmedex.Simulation.Core.DataModel.StringConstants.SimulationStringConstants.szMagicKey);
            if (dataObjectContainer == null)
            {
                guiInformation.Visible = false;
                return;
            }

            // Read the metadata.
            var metaData = Core.Addin.GetDataObject<Melmedex.Simulation.Core.DataModel.SystemTypeObject>(dataObjectContainer);
            if (metaData == null)
            {
                guiInformation.Visible = false;
                return;
            }

            // This is null when nothing or more than one item is selected; the sharing checks
            // below then leave the entry disabled.
            var dataReference = guiInformation.View.GetSingleUISelection<DataReference>();

            // Grayed out because it is not supported for shared components.
            if (dataReference != null && IsComponentSharedQuery.InvokeAndWait(context, dataReference))
            {
                guiInformation.Enabled = false;
                return;
            }

            // Disable this option if the model id is -1.
            var mechanicalModelDataReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, modelContainer, "MechanicalModel"));
            if (mechanicalModelDataReference == null)
            {
                guiInformation.Enabled = false;
                return;
            }

            var modelId = DataModelHelper.GetProperty<int>(context, mechanicalModelDataReference, "ModelId");
            // A model id of -1 marks a model with no usable id yet, so the entry stays visible but
            // disabled.
            if (modelId == -1)
            {
                guiInformation.Enabled = false;
                return;
            }

            // Only allow duplication when another component shares data from the selected one.
            var systemDataContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);

            IEnumerable<DataReference> allComponents;
            // The component list is read under the container's read lock; the lock is released
            // before the properties are read.
            using (context.ContainerReadLock(systemDataContainer))
            {
                allComponents = context.Project.GetDataReferencesByType(systemDataContainer, "Component");
            }

            bool componentFound = false;

            // Every component is checked, with no early exit, for one whose DataSharedFrom points
            // at the selected component.
            foreach (DataReference dr in allComponents)
            {
                DataReference DataSharedFrom = DataModelHelper.GetProperty<DataReference>(context, dr, "DataSharedFrom");
                if (dataReference != null && DataSharedFrom != null)
                {
                    if (DataSharedFrom.DataIdentifier.Equals(dataReference.DataIdentifier))
                    {
                        componentFound = true;
                    }
                }
            }

            // The entry is enabled only when the selected item is shared to at least one other
            // component.
            guiInformation.Enabled = componentFound;
        }

        /// <summary>
        /// This method determines whether the beta ability is enabled.
        /// </summary>
        /// <param name="context">Execution Context</param>
        /// <returns>boolean whether or not the beta features should be shown.</returns>
        private static bool IsBetaKeySelected(IQueryContext context)
        {
            // The cast assumes the preference always holds a bool; a missing or non-bool value
            // would throw here.
            bool showBetaFeatures = (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
            return showBetaFeatures;
        }
    }
}
