/*
 * Resets selected response points to the current values of the selected model's input parameters.
 * Both members gather response points from one of two views. In a table view, each selected row is
 * examined once through the DXCellTag row entity. In an outline data view, tree node tags of type
 * ResponsePoint are used directly. Invoke reads every input parameter under a container read lock
 * and turns each current value into text. It then sends that same value map to each response
 * point. GuiItemCallBack shows the item only when at least one response point is selected, and
 * uses a plural label for more than one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using static Melmedex.UI.Views.TableModel;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;

namespace Melmedex.DesignXplorer.GUI
{
	/// <summary>
	/// GUI operation for resetting a Response Point to Current Project Values
	/// </summary>
	[GuiOperation("Reset Response Point")]
	[ApplicableView("TabularDataView"), ApplicableView("Data")]
	[Visibility(AttributeOptions.Visible | AttributeOptions.Enabled | AttributeOptions.Unchecked)]
	[ContextMenuEntry(Priority = 13.1f, IsDefault = false)]
	[ToggleVisibility(typeof(Coordinate)), ToggleVisibilityEntityType("ResponsePoint")]
	public class ResetResponsePoint : IGuiOperation
	{
        #region IGuiOperation Members

        public void Invoke(GuiOperationContext context)
        {
            List<DataReference> selectedResponsePoint = new List<DataReference>();

            if (context.View is TabularView)
            {
                DXTableModel tableModel = context.View.Model as DXTableModel;
                if (tableModel is null)
                    return;

                // Several selected cells in one row share a row entity, so each row index is
                // examined only once. For example, selecting cells (2,0), (2,3) and (5,1) examines
                // rows 2 and 5 only.
                var selectedRows = new HashSet<int>();
                foreach (var coordinate in context.View.GetSelection<Coordinate>().Items)
                {                    
                    if (selectedRows.Add(coordinate.Row))
                    {
                        //Get the cell tag
                        DXCellTag cellTag = coordinate.GetTag<DXCellTag>();
                        // Cells without a tag, and rows whose entity is not a ResponsePoint, are
                        // skipped without notice.
                        if (!(cellTag is null))
                        {
                            //Get the row entity
                            DataReference rowEntityRef = cellTag.RowEntity;
                            if (!(rowEntityRef is null) && rowEntityRef.DataIdentifier.Type == "ResponsePoint")
                                selectedResponsePoint.Add(rowEntityRef);
                        }
                    }                     
                }
            }
            else if (context.View is DataView)
            {
                // In the outline, the response point reference is taken from the matching node's
                // Outline.Entity.
                var tags = context.View.GetSelection<IDXTreeNodeTag>().Items.FindAll(tag => tag.OutlineEntityType == "ResponsePoint");
                selectedResponsePoint.AddRange(tags.Select(tag => tag.Outline.Entity));
            }

            // With no response points selected, no parameters are read and no command runs.
            if (selectedResponsePoint.Count > 0)
            {
                // Retrieve the Model the RPs belong to
                DataContainerReference modelContainer = context.Workspace.GetDXSelectedModel().Container;

                // The model container comes from the workspace's current DesignXplorer selection,
                // not from the response points themselves.
                IList<DataReference> parameterInputsRefs = DesignXplorer.Commands.Addin.GetInputsFromContainerNoLock(context.CommandContext, modelContainer);

                // Maps each input parameter to its value as text. The map is built once and passed
                // unchanged to every response point.
                Dictionary<DataReference, String> parameterValues = new Dictionary<DataReference, String>();
                // Parameters are bound and read under the model container's read lock, which is
                // released before the set commands run.
                using (context.CommandContext.ContainerReadLock(modelContainer))
                {
                    foreach (DataReference parameterInputRef in parameterInputsRefs)
                    {
                        InputParameterDataObject parameterInput = context.Project.Bind<InputParameterDataObject>(parameterInputRef);
                        if (parameterInput is not null)
                        {
                            // A discrete value is converted with the invariant culture, so 1.5
                            // becomes "1.5" whatever the user's locale. Other natures are cast to
                            // double and wrapped in a Quantity with the parameter's units before
                            // being turned into a string.
                            if (parameterInput.Nature == InputParameterDataObject.enumParameterNature.DISCRETE)
                                parameterValues.Add(parameterInputRef, Convert.ToString(parameterInput.CurrentValue, CultureInfo.InvariantCulture));
                            else
                            {
                                Quantity quantityValue = new Quantity((double)parameterInput.CurrentValue, parameterInput.Units);
                                parameterValues.Add(parameterInputRef, quantityValue.ToString());
                            }
                        }
                    }
                }

                // Each response point gets its own synchronous command call with the same value
                // map.
                foreach (DataReference responsePointRef in selectedResponsePoint)
                    SetParametersInResponsePointInvoker.InvokeAndWait(context.CommandContext, responsePointRef, parameterValues);
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;

            // The item starts hidden, and only a non-empty response point selection found below
            // shows it again.
            context.Visible = false;
            int selectionCount = 0;
            if (context.View is TabularView)
            {
                TabularView tableView = context.View as TabularView;

                DXTableModel tableModel = (tableView.TableModel as DXTableModel);
                if (tableModel is null)
                    return;

                // Read-only tables never offer the reset.
                if (tableModel.ReadOnly)
                    return;

                // Distinct response points are counted here. The loop stops at two, because the
                // label only needs to know whether there is one point or more than one.
                var selectedResponsePoints = new HashSet<DataReference>();
                var selectedRows = new HashSet<int>();
                foreach (var coordinate in tableView.GetSelection<Coordinate>().Items)
                {
                    //If we looking at a new row
                    if (selectedRows.Add(coordinate.Row))
                    {
                        //Get the cell tag
                        DXCellTag cellTag = coordinate.GetTag<DXCellTag>();
                        if (cellTag is not null)
                        {
                            //Get the row entity
                            DataReference rowEntityRef = cellTag.RowEntity;
                            if (rowEntityRef is not null && rowEntityRef.DataIdentifier.Type == "ResponsePoint")
                            {
                                selectedResponsePoints.Add(rowEntityRef);
                                if (selectedResponsePoints.Count > 1)
                                    break;
                            }
                        }
                    }                    
                }
                selectionCount = selectedResponsePoints.Count;
            }
            else if (context.View is DataView)
            {
                var tags = context.View.GetSelection<IDXTreeNodeTag>().Items.FindAll(
                    tag => tag.OutlineEntityType == "ResponsePoint");
                // In the outline, the count is the number of matching tags, taken without any
                // limit.
                selectionCount = tags.Count;
            }

            if (selectionCount > 0) 
            {
                context.Visible = true;
                // A count of 1 keeps the registered name, "Reset Response Point", while 2 or more
                // switches to the plural text.
                if (selectionCount>1)
                    context.Text = Message.Format("Reset Response Points");
            }
        }

        #endregion
    }
}
