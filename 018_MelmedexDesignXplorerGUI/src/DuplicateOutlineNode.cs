/*
 * Duplicate command for Data-view outline nodes. Invoke duplicates the selected charts,
 * goodness-of-fit objects, response points and parameter relationships in that order, and updates
 * each new chart, goodness-of-fit object and response point. The tree then selects the copy only
 * when exactly one was made. GuiItemCallBack disables the entry if any selected node cannot be
 * duplicated and hides it when none can.
 */
#region Using directives

using System.Collections.Generic;
using System.ComponentModel;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.GUI;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using System.Windows;
#endregion

namespace Melmedex.DesignXplorer.GUI
{
    [GuiOperation(@"Duplicate", ImageName = "copy"), ToggleVisibility(typeof(IDXTreeNodeTag))]
    [ContextMenuEntry(Priority = 13.4f, IsDefault = false)]
    [VisibilityAttribute(AttributeOptions.Selected | AttributeOptions.SingleSelection | AttributeOptions.MultiSelection)]
    [ApplicableView("Data")]
    public class DuplicateOutlineNode : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// Main function for the context menu operation
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(GuiOperationContext context)
        {
            List<IDXTreeNodeTag> selectedTags = context.View.GetSelection<IDXTreeNodeTag>().Items;
            // Charts are detected under a read lock on both the selected model's container and its
            // evaluation container.
            var evalContainer = Commands.Addin.GetEvaluationContainerReference(context.CommandContext, Addin.SelectedModel(context.Workspace).Container.Name);
            bool isSelectionSet = false;
            Tag selectionTag = null;

            List<IDXTreeNodeTag> chartTags;
            using (context.CommandContext.MultiContainerReadLock(Addin.SelectedModel(context.Workspace).Container, evalContainer))
            {
                // FindAll returns a new list, so removing handled tags from selectedTags below
                // does not disturb the loop over chartTags.
                chartTags = selectedTags.FindAll(tag => tag.HasOutlineEntity() && context.CommandContext.Project.Implements<BaseChartDataObject>(tag.Outline.Entity));
            }

            foreach (IDXTreeNodeTag tag in chartTags)
            {
                // A chart that belongs to a response point is duplicated on that response point,
                // and any other chart on the selected model.
                DataReference responsePoint = (DataReference)GetEntityPropertyQuery.InvokeAndWait(context.CommandContext, tag.Outline.Entity, "ResponsePoint");
                DataReference chart;
                if (responsePoint != null)
                    chart = DuplicateResponsePointChartInvoker.InvokeAndWait(context.CommandContext, responsePoint, tag.Outline.Entity,
                        null, null);
                else
                    chart = DuplicateChartCommand.InvokeAndWait(context.CommandContext, Addin.SelectedModel(context.Workspace), tag.Outline.Entity, null, null, null);
                if (chart != null)
                {
                    // The first copy is remembered and any later copy clears it. Example:
                    // duplicating one chart selects the copy, while one chart plus one response
                    // point selects nothing.
                    if (!isSelectionSet)
                    {
                        selectionTag = new Tag(chart);
                        isSelectionSet = true;
                    }
                    else
                    {
                        selectionTag = null;
                    }
                    UpdateChartCommand.InvokeAndWait(context.CommandContext, chart, null, true);
                }
                // Removed so that the later type filters cannot pick up the same tag again.
                selectedTags.Remove(tag);
            }

            List<IDXTreeNodeTag> gofTags = selectedTags.FindAll(tag => (tag.OutlineEntityType == "GoodnessOfFit"));
            foreach (IDXTreeNodeTag tag in gofTags)
            {
                var goodnessOfFit = DuplicateGoodnessOfFitCommand.InvokeAndWait(context.CommandContext, Addin.SelectedModel(context.Workspace), tag.Outline.Entity, null, null);
                if (goodnessOfFit != null)
                {
                    if (!isSelectionSet)
                    {
                        selectionTag = new Tag(goodnessOfFit);
                        isSelectionSet = true;
                    }
                    else
                    {
                        selectionTag = null;
                    }
                    UpdateGoodnessOfFitInvoker.InvokeAndWait(context.CommandContext, goodnessOfFit, true);

                }
                selectedTags.Remove(tag);
            }
            
            List<IDXTreeNodeTag> rpTags = selectedTags.FindAll(tag => (tag.OutlineEntityType == "ResponsePoint"));
            foreach (IDXTreeNodeTag tag in rpTags)
            {
                var responsePoint = DuplicateResponsePointCommand.InvokeAndWait(context.CommandContext, Addin.SelectedModel(context.Workspace), tag.Outline.Entity, null, true,null);
                if (responsePoint != null)
                {
                    if (!isSelectionSet)
                    {
                        selectionTag = new Tag(responsePoint);
                        isSelectionSet = true;
                    }
                    else
                    {
                        selectionTag = null;
                    }
                    UpdateResponsePointInvoker.InvokeAndWait(context.CommandContext, responsePoint, true);

                }
            }
            
            List<IDXTreeNodeTag> parRelTags = selectedTags.FindAll(tag => (tag.OutlineEntityType == "ParameterRelationship"));
            foreach (IDXTreeNodeTag tag in parRelTags)
            {
                var parRel = DuplicateParameterRelationshipCommand.InvokeAndWait(context.CommandContext, tag.Outline.Entity, null);
                if (parRel != null)
                {
                    if (!isSelectionSet)
                    {
                        selectionTag = new Tag(parRel);
                        isSelectionSet = true;
                    }
                    else
                    {
                        selectionTag = null;
                    }
                }

                selectedTags.Remove(tag);
            }

            // Runs after all duplication. With no copy or several copies, the tree selection is
            // left as it was.
            if(selectionTag != null) DXTreeModel.SetSelection(context.Workspace, selectionTag);
        }

        /// <summary>
        /// Header coordinates are ignored. Every other item counts as a node and is non-duplicable
        /// unless it is an IDXTreeNodeTag with a property-view entity and CanBeDuplicated. Example:
        /// three nodes with one non-duplicable leave the entry visible but disabled, while three
        /// non-duplicable nodes hide it. No selected model, or a selection of coordinates only,
        /// also hides it.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible) return;
            if (Addin.SelectedModel(context.Workspace) == null)
            {
                context.Visible = false;
                return;
            }

            var evalContainer = Commands.Addin.GetEvaluationContainerReference(context.QueryContext, Addin.SelectedModel(context.Workspace).Container.Name);
            using (context.QueryContext.MultiContainerReadLock(Addin.SelectedModel(context.Workspace).Container, evalContainer))
            {
                int nbOutlineNode = 0;
                int nbNotDuplicable = 0;

                foreach (object item in context.View.GetSelection<object>().Items)
                {
                    if (item is Coordinate) continue;

                    nbOutlineNode++;
                    IDXTreeNodeTag tag = item as IDXTreeNodeTag;
                    if (tag != null && tag.HasPropertyViewEntity())
                    {
                        if (!tag.CanBeDuplicated)
                        {
                            nbNotDuplicable++;
                            context.Enabled = false;
                        }
                    }
                    else
                    {
                        nbNotDuplicable++;
                        context.Enabled = false;
                    }
                }
                if (nbOutlineNode == nbNotDuplicable)
                {
                    context.Visible = false;
                }
            }
        }

        #endregion
    }
}
