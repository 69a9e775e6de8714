/*
 * Opens the library a selected material came from and points the outline at that material.
 * GuiItemCallBack enables the entry only in the Data view with the outline focused, a project
 * Engineering Data container open in the outline, and exactly one selected material whose unique
 * source names an existing data source. Invoke then resolves that source and registers the library
 * if the library manager has no record of it. It opens the library and, when the sources panel is
 * shown, updates the containers table and outline models to select the library and the material.
 */
namespace Melmedex.EngineeringData.Gui.Operations
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.DataModel;
    using Melmedex.EngineeringData.DataProvider;
    using Melmedex.EngineeringData.Gui.Models;
    using Melmedex.EngineeringData.Material;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Dialogs;
    using Melmedex.UI.Views;
    using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
    using Addin = Melmedex.EngineeringData.Commands.Addin;
    using System.Windows.Forms;

    /// <summary>
    /// Displays the source library of the selected material.
    /// </summary>
    [VisibilityAttribute(AttributeOptions.ConsiderSelectedView | AttributeOptions.VisibilityRefresh)]
    [ApplicableView("Data")]
    [GuiOperation("View Linked Source", ImageName = "LinkViewSource16x16")]
    [ContextMenuEntry(Priority = 12.01f)]
    public class ViewLinkedData : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        /// <summary>
        /// Callback called when the user initiates actions listed in the ContextMenuEntryAttribute for this class.
        /// </summary>
        /// <param name="context">The invocation context that provides information of the invocation.</param>
        public void Invoke(GuiOperationContext context)
        {
            if (context.View.Name != "Data")
            {
                return;
            }

            // This is the same selection query GuiItemCallBack uses, and that callback enables the
            // entry only for exactly one material, so index 0 is that material.
            var selections = Gui.Util.GetSelectedEntityInOutline(context.View, "Material", false, true);

            if (selections != null && selections.Count > 0)
            {
                var selection = selections[0];
                var material = context.Project.TryBind<IMaterial>(selection);
                var source = material.UniqueSource(context.CommandContext);
                // The data source is built from the material's unique source, and its item's
                // display name is used both to register and to open the library.
                var dataSource = DataProviderManager.CreateDataSource(source);

                LibraryRecord record = Addin.LibraryManager.GetRecord(source);
                if (record == null)
                {
                    // Adding this library which was not opened before but user is trying to view the material source
                    Gui.Util.AddLibrary(context.CommandContext, dataSource.DataItem.DisplayName, source);
                }

                // OpenLibrary returns the opened container's reference, and the next line uses it
                // to look up the library record by container rather than by source.
                var containerReference = OpenLibrary.InvokeAndWait(context.CommandContext, dataSource.DataItem.DisplayName, source, null, null);
                var libraryRecord = Addin.LibraryManager.GetRecord(containerReference);
                // The view models change only when the record exists and the Engineering Data
                // sources panel is shown; otherwise the library is opened and the selection is
                // left as it was.
                if (libraryRecord != null && EngDataSourcesButton.ShowEngDataSources(context.Workspace))
                {
                    ContainersTableModel.Instance(context.Workspace).NotifyObservers(ViewModelEvent.UPDATE);
                    ContainersTableModel.Instance(context.Workspace).LibaryToSelect = libraryRecord.DisplayName;
                    OutlineModel.Instance(context.Workspace).Container = containerReference;
                    // The material is selected by its NameInSource value, not its display name.
                    OutlineModel.Instance(context.Workspace).SelectedMaterialName = material.NameInSource;
                }
            }
        }

        /// <summary>
        /// Callback called before the context menu entries are shown to allow modification of their visibility and state.
        /// </summary>
        /// <param name="context">The context that should be used to set properties on the context.</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Do not enable the context menu and return if the feature is not enabled
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace) ||
                !Gui.Addin.OutlineViewHasFocus || context.View.Name != "Data")
            {
                context.Visible = context.Enabled = false;
                return;
            }

            // A table coordinate with a view row index of zero or below holds no material data, so
            // the entry is hidden there.
            if (context.Source != null && context.Source is Coordinate && (context.Source as Coordinate).ViewRowIndex <= 0)
            {
                context.Visible = context.Enabled = false;
                return;
            }

            // The outline must show a project Engineering Data container; with no container or
            // with any other container, the entry is hidden.
            if (OutlineModel.Instance(context.Workspace).Container == null || !Util.IsProjectEDContainer(context.QueryContext, OutlineModel.Instance(context.Workspace).Container))
            {
                context.Visible = context.Enabled = false;
                return;
            }

            var selections = Gui.Util.GetSelectedEntityInOutline(context.View, "Material", false, true);

            if (selections != null && selections.Count > 0)
            {
                context.Visible = true;
                // More than one selected material keeps the entry visible but disabled, because
                // Invoke opens the source of only the first material.
                if (selections.Count > 1)
                {
                    context.Enabled = false;
                    return;
                }

                string source = string.Empty;

                foreach (var selection in selections)
                {
                    var material = context.QueryContext.Project.Bind<IMaterial>(selection);

                    // A material with no unique source, or whose source does not exist as a data
                    // source, cannot be traced back to a library, so the entry is disabled.
                    if (string.IsNullOrEmpty(material.UniqueSource(context.QueryContext)) || !DataProviderManager.DataSourceExists(material.UniqueSource(context.QueryContext)))
                    {
                        context.Enabled = false;
                        return;
                    }

                    if (!string.IsNullOrEmpty(source) && source != material.UniqueSource(context.QueryContext))
                    {
                        context.Enabled = false;
                        return;
                    }

                    source = material.UniqueSource(context.QueryContext);
                }

                // This is reached with exactly one material whose source exists.
                context.Enabled = true;
            }
            else
            {
                context.Visible = context.Enabled = false;
            }
        }
    }
}
