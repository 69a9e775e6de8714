/*
 * Imports delimited text data into the property data selected in the Property view. Invoke reads
 * the single selection tag and passes its property data reference to DoImport, which can also be
 * called directly with a file name. DoImport fetches the project unit system and creates a
 * delimited text data provider with locks suspended. It then shows the CSV import dialog, seeded
 * from the existing delimited data, under a container read lock, writes the chosen settings onto
 * the provider and runs the import command. The callback shows the item only for two named table
 * models when a cell below the header row with a property data selection is clicked.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Gui;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Units.DataModel;
using Melmedex.Units.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using EDCore = Melmedex.EngineeringData.Core;
using Locale = Melmedex.EngineeringData.Gui.Locale;

namespace Melmedex.EngineeringData.GUI.Operations
{
    [ApplicableView("Property")]
    [GuiOperation("Import Delimited Data  ...", ImageName = "import")]
    [ContextMenuEntry(Priority = 20.1f)]
    [MenuEntry("Edit", Priority = 20.1f)]
    [Visibility(AttributeOptions.FilterItem | AttributeOptions.ContextMenuItem | AttributeOptions.GroupedItem)]
    /// <summary>
    /// Import Delimited Use Dialog operation
    /// </summary>
    public class ImportDelimitedText : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        /// <summary>
        /// Operation for Invokation
        /// </summary>
        /// <param name="context">GUI operation context</param>
        public void Invoke(GuiOperationContext context)
        {
            // Returns quietly when the workspace has no Property view of that type.
            Melmedex.UI.Views.PropertyView pv = context.Workspace.GetView("Property") as Melmedex.UI.Views.PropertyView;
            if (pv == null)
            {
                return;
            }
    
            // get selected property.
            SelectionTag tag = pv.GetSingleUISelection<SelectionTag>();
            Melmedex.Core.DataModel.DataReference refProperty = tag.PropertyDataDataReference;
            // Passes null, so on this path the dialog gets no file name.
            DoImport(context.CommandContext, refProperty, null);
        }

        /// <summary>
        /// The method to do import delimited text, which can be invoked by the invoke method as a context menu.
        /// </summary>
        /// <param name="drPropertyData">The selected property.</param>
        /// <param name="fileName">The file name to import.</param>
        public static void DoImport(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference drPropertyData, string fileName = null)
        {
            Melmedex.Core.DataModel.DataReference projectUnitSystem;
            Melmedex.Core.DataModel.DataReference propertyDataProvider;
            // The provider is created before the dialog opens, so it exists even when the dialog
            // is cancelled.
            using (LockHelper.SuspendLocks(context))
            {
                projectUnitSystem = GetProjectUnitSystemQuery.InvokeAndWait(context);
                propertyDataProvider = CreateDataProvider.InvokeAndWait(context, drPropertyData, "Delimited Text");
            }

            using (LockHelper.ContainerReadLock(context, drPropertyData.Container))
            {
                // The previous data object and the dialog are both disposed on every exit,
                // including the cancel return.
                using (DelimitedDataObject previousDelimitedData = new DelimitedDataObject(context, drPropertyData, projectUnitSystem))
                {
                    using (DialogBoxes.CsvImportDialog dlg = new DialogBoxes.CsvImportDialog(previousDelimitedData, fileName))
                    {
                        dlg.StartLocation = Melmedex.UI.Toolkit.Dialog.DialogStartLocation.CenterWindow;

                        // Any result other than OK ends the import before any setting is written
                        // or the import command runs.
                        if (dlg.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }

                        // Each setting is written as a separate property command on the provider,
                        // with locks suspended inside the read lock scope.
                        using (LockHelper.SuspendLocks(context))
                        {
                            SetEntityPropertyCommand.InvokeAndWait(context, propertyDataProvider, "FileName", dlg.DelimitedData.FileName);
                            SetEntityPropertyCommand.InvokeAndWait(context, propertyDataProvider, "ReadLine", dlg.DelimitedData.ReadLine);
                            SetEntityPropertyCommand.InvokeAndWait(context, propertyDataProvider, "Columns", dlg.DelimitedData.Columns);
                            SetEntityPropertyCommand.InvokeAndWait(context, propertyDataProvider, "Delimiter", dlg.DelimitedData.Delimiter);
                            SetEntityPropertyCommand.InvokeAndWait(context, propertyDataProvider, "VariableNames", dlg.DelimitedData.VariableNames);
                            SetEntityPropertyCommand.InvokeAndWait(context, propertyDataProvider, "VariableUnits", dlg.DelimitedData.VariableUnits);
                        }
                    }
                }
            }

            // Runs after every lock scope has closed, on the provider whose settings were just
            // written.
            ImportDelimitedTextCommand.InvokeAndWait(context, propertyDataProvider);
        }

        /// <summary>
        /// Operation for Configuration
        /// </summary>
        /// <param name="context">GUI operation context</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // A row index of zero or below marks a header click, which hides the item.
            if (context.Source is Coordinate && (context.Source as Coordinate).ViewRowIndex <= 0)
            {
                // Clicked on a row header or col header.
                context.Visible = false;
                return;
            }

            // Only these two table model names qualify, and a missing view or model also hides the
            // item.
            if ((context.View == null || context.View.Model == null) ||
                (context.View.Model.Name != "Melmedex.EngineeringData.Gui.Models.EDTableModel" && context.View.Model.Name != "Melmedex.UI.Views.TabularDataFilterTableModel"))
            {
                context.Visible = false;
                return;
            }

            Melmedex.UI.Views.PropertyView pv = context.Workspace.GetView("Property") as Melmedex.UI.Views.PropertyView;
            if (pv == null)
            {
                context.Visible = false;
                return;
            }

            // get selected tag.
            SelectionTag tag = pv.GetSingleUISelection<SelectionTag>();
            // With no single selection tag, or a tag without property data, there is nothing to
            // import into.
            if (tag == null)
            {
                context.Visible = false;
                return;
            }

            Melmedex.Core.DataModel.DataReference refPropData = tag.PropertyDataDataReference;

            if (refPropData == null)
            {
                context.Visible = false;
                return;
            }

            // Enabled and Text are set only on this path; the paths that hide the item leave them
            // unchanged.
            context.Visible = true;
            context.Enabled = true;
            context.Text = Locale.ImportDelimitedText;
        }
    }
}
