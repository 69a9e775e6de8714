/*
 * Adds a project schematic context menu operation that shows a selected external connection
 * container's data references in the "Data" view. GuiItemCallBack enables the entry only for a
 * single selected container of that type whose bound data object sets showEditConfiguration.
 * Invoke reads the same single selection and takes read locks on each container it queries. It
 * builds a tree table model from the container's data reference types and switches to a dedicated
 * workpage when the Data view is hidden. It then labels the tab with the cell's alphabetic
 * coordinate and the master component's display text.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Utilities;
using Addin = Melmedex.ExternalConnectionAddin.Addin;
using Melmedex.ProjectSchematic.View;

namespace Melmedex.ExternalConnectionAddin
{
    [ContextMenuEntry]
    [Visibility(AttributeOptions.InitialVisibilityOn | AttributeOptions.InitialEnablingOn | AttributeOptions.UseCallback)]
    [GuiOperation("Edit Configuration")]
    public class EditConfiguration : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Workpage created once on demand and activated whenever the Data view is not visible.
        /// </summary>
        internal const string ExternalConnectionWorkpage = "ExternalConnectionWorkpage";

        /// <summary>
        /// Implementing callback function for the gui operation
        /// </summary>
        /// <param name="context">GuiOperation Context</param>
        public void Invoke(GuiOperationContext context)
        {
            #region Get the list of data references this widget is expecting
      
            // Relies on the selection being the container that GuiItemCallBack already validated.
            DataContainerReference dcRef = context.View.GetSingleUISelection<DataContainerReference>();

            List<string> dataRefsTypesToDisplay = new List<string>();
            List<string> dataRefsTypesToPublish = new List<string>();

            List<string> parameterAdapters = new List<string>();
            using (context.CommandContext.ContainerReadLock(dcRef))
            {
                foreach (DataReference dr in new List<DataReference>(context.Project.GetAllDataReferences(dcRef)))
                {
                    // Types containing "ParameterAdapter" are held back and appended after all the
                    // others, so types [A, XParameterAdapter, B] produce the list [A, B,
                    // XParameterAdapter] for both display and publish.
                    if(dr.Type.Contains("ParameterAdapter"))
                        parameterAdapters.Add(dr.Type);
                    else
                    {
                        // The display and publish lists always receive the same types in the same
                        // order.
                        dataRefsTypesToDisplay.Add(dr.Type);
                        dataRefsTypesToPublish.Add(dr.Type);
                    }
                }

                foreach (string s in parameterAdapters)
                {
                    dataRefsTypesToDisplay.Add(s);
                    dataRefsTypesToPublish.Add(s);
                }
            }
            #endregion

            #region Create the new data
            // The model is built only after the read lock is released, from the copied type names.
            DataReferenceTreeModel dataMode = new DataReferenceTreeModel(dataRefsTypesToDisplay, dataRefsTypesToPublish);
            
            TreeTableAdapter dataAdapter = new TreeTableAdapter();
            dataAdapter.TreeModel = dataMode;
            dataAdapter.TreeContext = dcRef;
            #endregion
            
            #region Display data in the appropriate workspace

            // The cast result is used without a null check, so the workspace must contain a Data
            // view of this type.
            DataView newDataView = context.Workspace.GetView("Data") as DataView;
            // A hidden Data view is first made visible by creating the workpage with the basic
            // views, if needed, and activating it, before the table model is assigned.
            if (!newDataView.Control.Visible)
            {
                string ccWpName = EditConfiguration.ExternalConnectionWorkpage;
                if (!Workspace.WorkpageExists(ccWpName))
                    Workspace.CreateWorkpage(ccWpName, Workspace.BasicViews);
                Workspace.ActivateWorkpage(ccWpName); // Now the table has been created and it can be
                // accessed by "name" from workspace
            }
            newDataView.TableModel = dataAdapter;
            #endregion

            #region Update Tab Label
            ProjectSchematicView pSchView = context.Workspace.GetView("ProjectSchematic") as ProjectSchematicView;
            // Only the first label is used, so the container needs at least one coordinate in the
            // schematic map; an empty list fails at index 0.
            List<string> project_schematic_cell_label_alphabetic = getCoordsForContainer(pSchView, dcRef);

            // The display text belongs to the container's master component and is read under a
            // lock on that component's own container, not on dcRef.
            DataReference masterComponent = Melmedex.ProjectSchematic.Queries.GetMasterComponentForContainerQuery.InvokeAndWait(context.CommandContext, dcRef);
            string displaytext;
            using (context.CommandContext.ContainerReadLock(masterComponent.Container))
            {
                displaytext = context.Project.GetProperty(masterComponent, "DisplayText") as string;
            }

            newDataView.TabText = Message.Format("Cell {0}: {1}", project_schematic_cell_label_alphabetic[0], displaytext);
            #endregion
        }
        
        /// <summary>
        /// Displaying gui operation in view
        /// </summary>
        /// <param name="guiInformation">gui item properties are displayed in context menu/toolbar</param>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // The entry starts hidden and disabled, and each early return leaves it that way.
            guiInformation.Enabled = guiInformation.Visible = false;
            // The entry is offered only in the project schematic view.
            if (guiInformation.View.Name != "ProjectSchematic")
                return;

            DataContainerReference singleSelection = guiInformation.View.GetSingleUISelection<DataContainerReference>();
            if (singleSelection != null && guiInformation.QueryContext.Project.GetContainerType(singleSelection) == "Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer")
            {
                guiInformation.QueryContext.Project.GetContainerObject(singleSelection, Addin.ContainerKey);
                using (guiInformation.QueryContext.ContainerReadLock(singleSelection))
                 {
                    // Binds the first data reference of the external connection type under the
                    // read lock; its showEditConfiguration flag decides whether the entry appears.
                    DataReference datarefExternalConnection = ListOperations.First(guiInformation.QueryContext.Project.GetDataReferencesByType(singleSelection, Constants.ExternalConnectionRefType));
                    ExternalConnectionDataObject dobj = guiInformation.QueryContext.Project.Bind<ExternalConnectionDataObject>(datarefExternalConnection);
                    if (!dobj.showEditConfiguration)
                        return;
                 }
                guiInformation.Enabled = guiInformation.Visible = true;
            }
        }

        /// <summary>
        /// Returns one alphabetic label per coordinate that the schematic maps to the container, in
        /// map order, or an empty list when the container has no entry.
        /// </summary>
        private List<string> getCoordsForContainer(ProjectSchematicView view, DataContainerReference dcRef)
        {
            List<string> nameList = new List<string>();
            List<Coordinate> coordList;
            if (view.CoordinateMap.TryGetValue(dcRef, out coordList))
            {
                foreach (Coordinate coord in coordList)
                {
                    string name = IDManager.GetAlphabeticLabelFromCoordinate(coord);
                    nameList.Add(name);
                }
            }
            return nameList;
        }
    }
}
