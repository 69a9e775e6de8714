/*
 * Tabular-view menu entry that builds an advanced goodness-of-fit report for one parameter and
 * shows it in a DXDialog. It handles two table models: a DXTableModel whose outline entity is a
 * goodness-of-fit object, and a GoodnessOfFitTableModel. Each model has its own
 * GetParameterFromSelection overload that reduces the selection to a single parameter.
 * GuiItemCallBack repeats Invoke's lookup and also requires AdvancedGoodnessOfFitAvailable and a
 * Solved model, which Invoke does not check again.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Text;
using Melviren.TabularData;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.GUI;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Base;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.UI.Views;
using static Melmedex.UI.Views.TableModel;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melmedex.Utilities;
using Message = Melmedex.Core.Locale.Message;

#endregion

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Context menu operation that displays the advanced goodness of fit report of the selected parameter
    /// </summary>
    [GuiOperation(@"Generate Advanced Goodness of Fit Report", ImageName = "Report"), ToggleVisibility(typeof(Coordinate))]
    [ContextMenuEntry(Priority = 13.1f)]
    [VisibilityAttribute(AttributeOptions.Selected | AttributeOptions.SingleSelection | AttributeOptions.MultiSelection)]
    [ApplicableView("TabularDataView")]
    public class DisplayAdvancedGoodnessOfFit : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// Returns quietly whenever the view, table model, goodness-of-fit object or single
        /// parameter is missing.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            var tabularView = context.View as TabularView;
            if (tabularView == null) return;

            DataReference goodnessOfFit;
            DataReference parameter;

            var dxTableModel = tabularView.TableModel as DXTableModel;
            if (dxTableModel != null)
            {
                goodnessOfFit = dxTableModel.OutlineSelectedEntity;
                if (goodnessOfFit == null || goodnessOfFit.Type != "GoodnessOfFit") return;

                parameter = GetParameterFromSelection(tabularView, dxTableModel);
                if (parameter == null) return;
            }
            else
            {
                var gofTableModel = tabularView.TableModel as GoodnessOfFitTableModel;
                if (gofTableModel == null) return;

                goodnessOfFit = gofTableModel.GoodnessOfFit;
                if (goodnessOfFit == null) return;

                parameter = GetParameterFromSelection(tabularView, gofTableModel);
                if (parameter == null) return;
            }

            // The command writes the report text into the Output holder. It is placed inside PRE
            // so that its spacing and line breaks are kept.
            var report = new Output<string>();
            CreateAdvancedGoodnessofFitReportCommand.Create()
                .SetGoodnessOfFit(goodnessOfFit)
                .SetParameter(parameter)
                .SetReport(report)
                .InvokeAndWait(context.CommandContext);

            var builder = new StringBuilder();
            builder.AppendFormat(@"<H2>{0}</H2><PRE>{1}</PRE>", Message.Format("Detailed Goodness of Fit"), report.Get());

            // Example: a parameter whose DisplayText is 'P1' gives the title 'Advanced Goodness of
            // Fit of P1', with the fixed part passed through Message.Format.
            string title = Message.Format("Advanced Goodness of Fit of") + " ";
            using (context.CommandContext.ContainerReadLock(parameter.Container))
                title += (string)context.Project.GetProperty(parameter, @"DisplayText");

            DXDialog.ShowDXDialog(title, builder.ToString());
        }

        /// <summary>
        /// Starts hidden and becomes visible only after every check passes. An item the framework
        /// has already hidden stays hidden.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible) return;

            // By default the item is not visible
            context.Visible = false;

            var tabularView = context.View as TabularView;
            if (tabularView == null) return;

            DataReference goodnessOfFit;
            DataReference parameter;

            var dxTableModel = tabularView.TableModel as DXTableModel;
            if (dxTableModel != null)
            {
                goodnessOfFit = dxTableModel.OutlineSelectedEntity;
                if (goodnessOfFit == null || goodnessOfFit.Type != "GoodnessOfFit") return;

                parameter = GetParameterFromSelection(tabularView, dxTableModel);
                if (parameter == null) return;
            }
            else
            {
                var gofTableModel = tabularView.TableModel as GoodnessOfFitTableModel;
                if (gofTableModel == null) return;

                goodnessOfFit = gofTableModel.GoodnessOfFit;
                if (goodnessOfFit == null) return;

                parameter = GetParameterFromSelection(tabularView, gofTableModel);
                if (parameter == null) return;
            }

            // The meta model is found from the parameter's container so that its SolveStatus can
            // be read.
            var metaModel = Commands.Addin.GetMetaModelFromContainer(context.QueryContext, parameter.Container);

            using (context.QueryContext.ContainerReadLock(goodnessOfFit.Container))
            {
                if (!(bool)context.QueryContext.Project.GetProperty(goodnessOfFit, @"AdvancedGoodnessOfFitAvailable"))
                    return;
            }

            // Only Solved counts, and any other status leaves the entry hidden.
            var solveStatus = (enumMMSolveStatus)GetEntityPropertyQuery.InvokeAndWait(context.QueryContext, metaModel, @"SolveStatus");
            if (solveStatus == enumMMSolveStatus.Solved)
            {
                context.Visible = true;
            }
        }

        #endregion

        /// <summary>
        /// Returns the single parameter selected in the table, or null if none or several are selected
        /// </summary>
        static DataReference GetParameterFromSelection(TabularView view, DXTableModel tableModel)
        {
            DataReference parameter = null;

            // Items are either cell tags or header coordinates, and all of them must name the same
            // parameter. Example: two cells of parameter A plus the header of column A give A,
            // while cells of A and B give null.
            foreach (object item in view.GetSelection<object>().Items)
            {
                var cellTag = item as DXCellTag;
                if (cellTag != null)
                {
                    DataReference sheetEntity = cellTag.SheetEntity;
                    if (sheetEntity == null) continue;
                    // A cell from a sheet whose base name is not GoodnessOfFit invalidates the
                    // whole selection.
                    if (sheetEntity.DataIdentifier.BaseName != "GoodnessOfFit") return null;

                    var cellVariable = cellTag.Variable as ParametricTableVariable;
                    if (cellVariable == null) continue;

                    if (parameter == null)
                    {
                        parameter = cellVariable.Parameter;
                        continue;
                    }
                    // Cells whose variable has no parameter are ignored and not treated as a
                    // conflict.
                    if (cellVariable.Parameter != null && cellVariable.Parameter != parameter) return null;
                    continue;
                }

                var coordinate = item as Coordinate;
                // Only row-0 coordinates, the column headers, are used, and other coordinates are
                // skipped.
                if (coordinate == null || coordinate.Row != 0) continue;

                // The iterator is advanced once to reach the first sheet. The header's column
                // index then selects the variable at that position in that sheet.
                ISheetInfoIter sheetIter = tableModel.DXTabularData.GetSheetInfoIter();
                if (sheetIter == null) continue;
                sheetIter.MoveNext();

                IVariableInfoIter variableIter = tableModel.DXTabularData.GetVariableInfoIter(sheetIter.Current);
                if (variableIter == null) continue;

                var columnVariable = ListOperations.TryItemAt<IVariableInfo>((uint)coordinate.Column, Coerce.ToEnumerable(variableIter)) as ParametricTableVariable;
                if (columnVariable == null) continue;

                if (parameter == null)
                    parameter = columnVariable.Parameter;
                else if (columnVariable.Parameter != null && columnVariable.Parameter != parameter)
                    return null;
            }

            return parameter;
        }

        /// <summary>
        /// Returns the single parameter selected in the table, or null if none or several are selected
        /// </summary>
        static DataReference GetParameterFromSelection(TabularView view, GoodnessOfFitTableModel tableModel)
        {
            DataReference parameter = null;

            foreach (object item in view.GetSelection<object>().Items)
            {
                // Items may be DataReferences directly or row-0 coordinates whose column Tag holds
                // the parameter, and any other item is ignored. Two different references give
                // null.
                var selected = item as DataReference;
                if (selected == null)
                {
                    var coordinate = item as Coordinate;
                    if (coordinate != null && coordinate.Row == 0)
                        selected = tableModel.GetColumns()[coordinate.Column].Tag as DataReference;
                }

                if (selected == null) continue;

                if (parameter == null)
                    parameter = selected;
                else if (selected != parameter)
                    return null;
            }

            return parameter;
        }
    }
}
