/*
 * Extension helpers that reach DesignXplorer state through the UI objects: the DXTreeModel behind
 * a DataView, the selected model stored as workspace custom data, the tag of a coordinate's
 * widget, the tables of the selected rows, and the container selected in the project schematic.
 * Each helper returns null rather than throwing when the expected object or type is absent.
 */
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI.Views;
using static Melmedex.UI.Views.TableModel;
using Melmedex.UI.Workspaces;

namespace Melmedex.DesignXplorer.GUI
{
    public static class UIExtensions
    {
        /// <summary>
        /// Same key as Addin.SelectedModel and Addin.SetSelectedModel, so both sets of helpers
        /// share one value.
        /// </summary>
        private const string DesignXplorerSelectedModelKey = "Melmedex.DesignXplorer.SelectedModel";

        /// <summary>
        /// Returns null when the table model is not a TreeTableAdapter or its tree model is not a
        /// DXTreeModel.
        /// </summary>
        public static DXTreeModel GetDXTreeModel(this DataView view)
        {
            TreeTableAdapter adapter = view.TableModel as TreeTableAdapter;
            if (adapter == null)
                return null;

            return adapter.TreeModel as DXTreeModel;
        }

        public static DataReference GetDXSelectedModel(this Workspace workspace)
        {
            return workspace.GetCustomData<DataReference>(DesignXplorerSelectedModelKey);
        }

        public static void SetDXSelectedModel(this Workspace workspace, DataReference selectedModel)
        {
            workspace.AttachCustomData(DesignXplorerSelectedModelKey, selectedModel);
        }

        /// <summary>
        /// Returns null when the coordinate has no widget or the widget's tag is not a T.
        /// </summary>
        public static T GetTag<T>(this Coordinate coordinate) where T : class
        {
            if (coordinate.Widget == null)
                return null;

            return coordinate.Widget.Tag as T;
        }

        /// <summary>
        /// Returns the tables of the selected rows, each once.
        /// </summary>
        internal static IEnumerable<DataReference> GetTables(this Melmedex.UI.Views.View view, DXTableModel dxTableModel)
        {
            // Each row is looked up once even if several of its cells are selected. For example,
            // cells in rows 2, 2 and 5 cause two lookups. The second set keeps a table once when
            // several rows map to it.
            HashSet<int> visitedRows = new HashSet<int>();
            HashSet<DataReference> tables = new HashSet<DataReference>();
            foreach (Coordinate coordinate in view.GetSelection<Coordinate>().Items)
            {
                int rowIndex = coordinate.ViewRowIndex;
                if (visitedRows.Add(rowIndex))
                {
                    DataReference table = dxTableModel.GetSheetDataReference(rowIndex);
                    if (table != null)
                        tables.Add(table);
                }
            }
            // The result is a HashSet, so callers should not rely on the order of the tables.
            return tables;
        }

        public static DataContainerReference GetModelContainerFromSelectionInProjectView(this Workspace workspace, string containerType)
        {
            ProjectSchematicView projectView = workspace.GetView("ProjectSchematic") as ProjectSchematicView;
            if (projectView != null)
            {
                IComponentSelection selection = projectView.GetSingleUISelection<IComponentSelection>();
                // Sharing-slave selections are skipped. The container must also match
                // containerType exactly; otherwise the method returns null.
                if (selection != null && !selection.IsSharingSlave())
                {
                    DataContainerReference container = projectView.GetSingleUISelection<DataContainerReference>();
                    // A single selection that is not a container returns null; a sharing-slave selection
                    // returns null, as does a type mismatch.
                    if (container != null && container.Type == containerType)
                        return container;
                }
            }
            return null;
        }
    }
}
