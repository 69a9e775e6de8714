/*
 * Exports the materials chosen in the current view to a file the user picks. Invoke asks for the
 * file first, then collects material data references from three kinds of selection: whole data
 * containers, library records and single material references. It passes them, with the project's
 * unit system name, to WriteMaterials. GuiItemCallBack judges the same three selection kinds and
 * enables the entry only when every container involved is alive and has one of two accepted
 * container types. NeedSelectFile is a virtual hook that ExportEngData overrides to return true.
 */
namespace Melmedex.EngineeringData.Gui.Operations
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Commands;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.DataModel;
    using Melmedex.Units.DataModel;
    using Melmedex.Units.Queries;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Dialogs;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Addin = Melmedex.EngineeringData.Commands.Addin;

    /// <summary>
    /// Implementation of the Save Materials command.
    /// </summary>
    [VisibilityAttribute(AttributeOptions.ConsiderSelectedView | AttributeOptions.VisibilityRefresh)]
    [GuiOperationAttribute("Save Materials", ImageName = "export")]
    public class SaveMaterials : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        /// <summary>
        /// Callback called when the user initiates actions listed in the ContextMenuEntryAttribute for this class.
        /// </summary>
        /// <param name="context">The invocation context that provides information of the invocation.</param>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            string fileName = string.Empty;
            string filePath = string.Empty;

            // SelectFile returns the chosen path and gives the file name through the out
            // parameter; an empty path ends the operation without writing anything.
            filePath = Gui.Util.SelectFile(context.CommandContext, true, out fileName);

            if (!string.IsNullOrEmpty(filePath))
            {
                // Every material in each selected container is exported, so selecting a container
                // counts as selecting all of its materials.
                var selections = context.View.GetSelection<DataContainerReference>();

                List<DataReference> dataReferences = new List<DataReference>();
                foreach (var container in selections)
                {
                    var edContainer = Util.GetEDContainer(context.Project, container);
                    if (edContainer == null)
                    {
                        // A single selected container that cannot be resolved abandons the whole
                        // export, including references already collected from earlier containers.
                        return;
                    }

                    foreach (var materialDO in edContainer.GetDataObjectsByType<MaterialDataObject>())
                    {
                        dataReferences.Add(materialDO.GetDataReference());
                    }
                }

                // A library record without a container adds nothing but does not stop the export.
                foreach (var record in context.View.GetSelection<LibraryRecord>())
                {
                    if (record.Container != null)
                    {
                        foreach (var materialDO in record.Container.GetDataObjectsByType<MaterialDataObject>())
                        {
                            dataReferences.Add(materialDO.GetDataReference());
                        }
                    }
                }

                var selectedMaterialsList = context.View.GetSelection<DataReference>();
                foreach (var selectedMaterial in selectedMaterialsList)
                {
                    if (selectedMaterial.Type != "Material")
                    {
                        // One non-material reference in the selection cancels the export;
                        // GuiItemCallBack disables the entry in the same case.
                        return;
                    }

                    dataReferences.Add(selectedMaterial);
                }

                // This is reached when the selected containers and records hold no materials, and
                // no file is written.
                if (dataReferences.Count == 0)
                {
                    return;
                }

                var dataSet = new DataReferenceSet(dataReferences);
                string unitSystemName = "";
                DataReference unitSystemDataRef = GetProjectUnitSystemQuery.InvokeAndWait(context.CommandContext);

                // The unit system name stays empty when the project unit system reference does not
                // bind, and WriteMaterials still runs with that empty name.
                var unitSystem = context.Project.Bind<UnitSystemEntity>(unitSystemDataRef);
                if (unitSystem != null)
                    unitSystemName = unitSystem.UnitSystemName;
                // The named arguments ask for a non-library save that overwrites existing
                // materials, throws when a material is not found, keeps parameterized properties
                // and writes whether or not anything changed.
                WriteMaterials.InvokeAndWait(context.CommandContext, dataSet, filePath, fileName, unitSystemName, isLibrarySave: false, overwriteExistingMaterial: true, throwIfMaterialNotFound: true, removeParameterizedProperties: false, onlyIfChanged: false);
            }
        }

        /// <summary>
        /// Determines if we need to prompt a ISelectFileDialog to select a file for materials export.
        /// </summary>
        /// <param name="context">The invocation context that provides information of the invocation.</param>
        /// <param name="container">Reference to Engineering Data Container.</param>
        /// <returns>True, if a file selection prompt is needed.</returns>
        protected virtual bool NeedSelectFile(GuiOperationContext context, DataContainerReference container)
        {
            // ExportEngData overrides this hook to return true without looking at the container.
            var edContainer = Util.GetEDContainer(context.Project, container);

            // Containers not in edit mode always need a file selection
            if (!edContainer.InEditeMode)
            {
                return true;
            }

            // Prompt for any containers without a Source
            return string.IsNullOrEmpty(edContainer.Source);
        }

    #region IGuiOperation Members

        /// <summary>
        /// Callback called before the context menu entries are shown, to be able to modify their visibility and state.
        /// </summary>
        /// <param name="context">The context that should be used to set properties on the context.</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Visibility and enabled state are both cleared when the add-in is not initialized or
            // Engineering Data is not being edited; past this check the entry stays visible and
            // only Enabled varies.
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
            {
                context.Visible = context.Enabled = false;
                return;
            }

            // Determine if the context menu applies to this specific operation
            var view = context.View;
            context.Visible = true;

            var selectedLibraryRecord = view.GetSelection<LibraryRecord>();
            var selectedContainerReference = view.GetSelection<DataContainerReference>();
            var selectedDataReferences = view.GetSelection<DataReference>();

            // With nothing of the three kinds selected, the entry shows but is disabled.
            if (selectedLibraryRecord.Count == 0 && selectedContainerReference.Count == 0 && selectedDataReferences.Count == 0)
            {
                context.Enabled = false;
                return;
            }

            // Gathers the container behind every selected item so one loop can check them all; a
            // container listed twice is simply checked twice.
            List<DataContainerReference> aliveContainerRef = new List<DataContainerReference>();
            foreach (var containerRef in selectedDataReferences)
            {
                // Each selected material reference adds its owning container to the list.
                if (containerRef.Type != "Material")
                {
                    context.Enabled = false;
                    return;
                }
                else
                {
                    aliveContainerRef.Add(containerRef.Container);
                }
            }

            foreach (var containerRef in selectedContainerReference)
            {
                aliveContainerRef.Add(containerRef);
            }

            foreach (var record in view.GetSelection<LibraryRecord>())
            {
                if (record.Container != null)
                {
                    aliveContainerRef.Add(record.Container.ContainerReference);
                }
            }

            foreach (var containerRef in aliveContainerRef)
            {
                // A container that is no longer alive disables the entry.
                if (!containerRef.IsAlive)
                {
                    context.Enabled = false;
                    return;
                }
                var type = context.QueryContext.Project.GetContainerType(containerRef);
                // Only the Engineering Data add-in container type and the favorite library type
                // pass. For example, a selected material in an add-in container plus a favorite
                // library record passes, while any other container type disables the entry.
                if (type != "Melmedex.EngineeringData.Commands.Addin:Engineering Data" && type != "ignore:Engineering Data Favorite Library")
                {
                    context.Enabled = false;
                    return;
                }
            }

            // This is reached only when every collected container passed both checks.
            context.Enabled = true;
        }

    #endregion
    }
}
