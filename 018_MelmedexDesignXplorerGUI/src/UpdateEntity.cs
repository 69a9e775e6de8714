using System.Collections.Generic;
#if RELEASE
using System.Diagnostics.CodeAnalysis;
#endif
using Melmedex.Core;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.DesignXplorer.Commands;
using Interfaces = Melmedex.UI.Interfaces;
using ProgressMonitor = Melmedex.UI.ProgressMonitor;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Update Entity GUI operation.
    /// </summary>
    [GuiOperation("Update ...", ImageName = "updateRequired")]
    [ApplicableView("Data")]
    [ContextMenuEntry(Priority = 13f, IsDefault = false)]
    [Visibility(AttributeOptions.HiddenInBenchUI | AttributeOptions.VisibleInNavigationUI)]
    public class UpdateEntity : Interfaces.IGuiOperation, Interfaces.IGuiOperationContainer
    {
        /// <summary>
        /// Invoking method of Update Entity GUI operation.
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(GuiOperationContext context)
        {
            using (IProgressMonitor progressMonitor = new ProgressMonitor())
            {
                #region Update DesignPoint

                // Update every DesignPoint
                foreach (IDXTreeNodeTag treeNodeTag in context.View.GetSelection<IDXTreeNodeTag>().Items.FindAll(
                    (tag) => tag.OutlineEntityType == "ParametricTable"))
                {
                    DataReference pointReference = treeNodeTag.Outline.Entity;
                    ParametricTableDataObject pointObject = context.Project.TryBind<ParametricTableDataObject>(pointReference);
                    List<int> indexesToUpdate = new List<int>();

                    for (int i = 0; i < pointObject.DimRow; i++)
                    {
                        indexesToUpdate.Add(i);
                    }

                    var updateCommand = UpdateParametricTableRowCommand.InvokeAsync(
                        context.CommandContext, 
                        progressMonitor, 
                        pointReference, 
                        indexesToUpdate);

                    updateCommand.WaitForSuspendOrComplete(new ResumeWithinGuiOperation(), -1);
                }

                #endregion

                #region Update ResponsePoint

                // Update every ResponsePoint
                foreach (IDXTreeNodeTag treeNodeTag in context.View.GetSelection<IDXTreeNodeTag>().Items.FindAll(
                    (tag) => tag.OutlineEntityType == "ResponsePoint"))
                {
                    DataReference sourceReference = treeNodeTag.Outline.Entity;
                    ResponsePointDataObject responsePoint = context.Project.TryBind<ResponsePointDataObject>(sourceReference);

                    if (responsePoint.GetIsOutOfDate())
                    {
                        UpdateResponsePointInvoker.InvokeAndWait(
                            context.CommandContext, 
                            progressMonitor, 
                            sourceReference, 
                            false);
                    }
                    #endregion
                }

                #region Update GoodnessOfFit and Chart

                // Update every Goodness-of-Fit and Chart
                foreach (IDXTreeNodeTag treeNodeTag in context.View.GetSelection<IDXTreeNodeTag>().Items)
                {
                    if (treeNodeTag.HasOutlineEntity())
                    {
                        DataReference sourceReference = treeNodeTag.Outline.Entity;

                        // Update GoodnessOfFit/Chart object
                        GoodnessOfFitDataObject goodnessOfFit = context.Project.TryBind<GoodnessOfFitDataObject>(sourceReference);
                        if (goodnessOfFit != null)
                        {
                            if (((IUpdatableEntityDataObjectImpl)goodnessOfFit).GetIsOutOfDate())
                            {
                                UpdateGoodnessOfFitInvoker.InvokeAndWait(
                                    context.CommandContext, 
                                    progressMonitor,
                                    sourceReference, 
                                    false);
                            }
                            continue;
                        }

                        BaseChartDataObject chartObject = context.Project.TryBind<BaseChartDataObject>(sourceReference);
                        if (chartObject != null)
                        {
                            if (((IUpdatableEntityDataObjectImpl)chartObject).GetIsOutOfDate())
                            {
                                UpdateChartCommand.InvokeAndWait(
                                    context.CommandContext, 
                                    progressMonitor, 
                                    sourceReference, 
                                    null, 
                                    false);
                            }
                        }
                    }
                }
                #endregion
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {

            context.Visible = false;

            IView view = context.View;

            DataView dataView;

            dataView = view as DataView;
            if (dataView == null)
                return;

            foreach (IDXTreeNodeTag treeNodeTag in dataView.GetSelection<IDXTreeNodeTag>().Items)
            {
                if (treeNodeTag.HasOutlineEntity() && treeNodeTag.OutlineEntityType != "MinMaxSearch")
                {
                    DataReference reference = treeNodeTag.Outline.Entity;
                    IUpdatableEntity updatableEntity =
                        context.QueryContext.Project.TryBind<DataModel.IUpdatableEntity>(reference);
                    if (updatableEntity == null || updatableEntity.GetIsOutOfDate() == false)
                        continue;

                    context.Visible = true;
                    return;
                }
            }
        }
    }
}
