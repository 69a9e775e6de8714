/*
 * Context-menu operations for the schematic and data views. EditModelContainer opens a shared
 * workpage for the selected component container. Four toggle operations call two static helpers
 * that write a boolean property on selected OutputParameter entities and work out whether each
 * toggle is visible and enabled. InsertChartBaseOperation creates charts either for selected
 * response points or for the selected model. Each of its subclasses fixes the chart type, icon and
 * label in its constructor from attributes on a chart data-object class. In every operation
 * GuiItemCallBack sets the menu state and Invoke does the work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core;
using Locale = Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using static Melmedex.UI.Views.TableModel;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;
using Melmedex.UI.Workspaces;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Edit DX specific Framework Model
    /// </summary>
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:DOE")]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface")]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:Correlation")]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:SixSigma")]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:RomBuilder")]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel")]
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:Optimization")]

    [ContextMenuEntry(Priority = 12, IsDefault = true)]
    [ApplicableView("ProjectSchematic")]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.NoRestriction)]
    [GuiOperation("Edit ...", ImageName = "Edit", IsNestableOperation = true)]
    public class EditModelContainer : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Returns without doing anything if there is no single component selection, if the
        /// selection is a sharing slave, or if its container failed to load. These are the same
        /// conditions GuiItemCallBack uses to hide or disable the entry.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();
            if (selection == null || selection.IsSharingSlave())
                return;
            if (selection.Container.ContainerFailedToLoad())
                return;
            // The workpage is created only the first time and reused afterwards. Calling
            // CreateWorkpage again without the WorkpageExists check would try to add a second page
            // under the same name.
            if (!Workspace.WorkpageExists("DesignXplorerWorkpage"))
                Workspace.CreateWorkpage("DesignXplorerWorkpage", Workspace.CommonViews);
            // Activates the one named workpage for this particular container, so editing a
            // different container reuses the same page rather than opening a new one.
            Workspace.ActivateWorkpage("DesignXplorerWorkpage", selection.Container, "DesignXplorer_MagicKey");    
        }

        /// <summary>
        /// Can only narrow the visibility the framework has already set; an entry that is hidden on
        /// entry stays hidden.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;
            IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();
            // A missing or slave selection hides the entry, while a container that failed to load
            // only disables it, so the user still sees a greyed-out Edit entry in that case.
            if (selection == null || selection.IsSharingSlave())
                context.Visible = false;
            if (selection != null && selection.Container.ContainerFailedToLoad())
                context.Enabled = false;
        }
    }

    /// <summary>
    /// Shared by IgnoreForCorrelationFiltering and UseForCorrelationFiltering, which differ only in
    /// the boolean they pass in.
    /// </summary>
    internal static class EditOutputParameterFilteringHelper
    {
        /// <summary>
        /// Writes IgnoreForFiltering = bIgnoreForFiltering on every selected tag whose outline
        /// entity is an OutputParameter. Other tags are skipped silently, and an empty selection
        /// does nothing. Each write is a separate command that waits for completion.
        /// </summary>
        public static void SetIgnoreOutputParameterFiltering(GuiOperationContext context, bool bIgnoreForFiltering)
        {
            List<IDXTreeNodeTag> tags = context.View.GetSelection<IDXTreeNodeTag>().Items;
            if (tags.Count > 0)
            {
                // Tags without an outline entity are dropped by HasOutlineEntity before the entity
                // type is tested.
                List<DataReference> sel = (from tag in tags where tag.HasOutlineEntity() select tag.Outline.Entity) 
                                            .Where(dref => dref.Type == "OutputParameter").ToList();
                foreach (DataReference dref in sel)
                {
                    SetEntityPropertyCommand.InvokeAndWait(context.CommandContext,
                                                           dref, 
                                                           "IgnoreForFiltering", 
                                                           bIgnoreForFiltering);
                }
            }
        }

        /// <summary>
        /// The entry starts disabled. It becomes enabled only if the selected model is a
        /// CorrelationModel, every selected item other than a row or column header is an
        /// OutputParameter tag, and at least one selected output has IgnoreForFiltering equal to
        /// enableForFiltering. The Ignore operation passes false, so it enables when some output is
        /// not yet ignored; the Use operation passes true.
        /// </summary>
        public static void SetOperationFlags(GuiInformationContext context, bool enableForFiltering)
        {
            context.Enabled = false;

            DataReference modelRef = Addin.SelectedModel(context.Workspace);
            // Without a selected CorrelationModel the entry is hidden outright, not merely
            // disabled.
            if (modelRef == null || modelRef.Type != "CorrelationModel")
            {
                context.Visible = false;
                return;
            }

            // The evaluation container is looked up by the model container's name so that the read
            // lock below covers both containers at once.
            DataContainerReference evalContainerRef = Commands.Addin.GetEvaluationContainerReference(context.QueryContext, modelRef.Container.Name);         

            List<DataReference> selectedDRefs = new List<DataReference>();
            // The lock is held only while the selection is classified; the property queries at the
            // end run after it has been released.
            using (context.QueryContext.MultiContainerReadLock(modelRef.Container, evalContainerRef))
            {
                int nNumberOfDisallowedItems = 0;
                int nNumberOfNonCoordinateItems = 0;
                IList selected = context.View.GetSelection<object>().Items;
                foreach (object o in selected)
                {
                    // We should ignore anything that's not a row/column header.
                    if (o is Coordinate)
                        continue;

                    // Counts every item that is not a header Coordinate, whether or not it turns
                    // out to be allowed.
                    ++nNumberOfNonCoordinateItems;

                    IDXTreeNodeTag tag = o as IDXTreeNodeTag;
                    // Anything that is not a tag, or is a tag for another entity type, counts as
                    // disallowed.
                    if (tag == null || tag.OutlineEntityType != "OutputParameter")
                    {
                        ++nNumberOfDisallowedItems;
                        context.Enabled = false;
                    }
                    else
                    {
                        selectedDRefs.Add(tag.Outline.Entity);
                    }
                }

                // Equal counts mean nothing usable was selected, and the entry is hidden. This
                // includes the 0 == 0 case where only headers are selected; for example, three
                // header Coordinates give 0 non-coordinate items and 0 disallowed, so the entry is
                // hidden.
                if (nNumberOfNonCoordinateItems == nNumberOfDisallowedItems)
                {
                    context.Visible = false;
                    return;
                }

                // With a mixed selection, for example two outputs and one input, the counts are 3
                // and 1, so the entry stays visible but disabled.
                if (nNumberOfDisallowedItems > 0)
                    return;
            }

            // Example: two selected outputs with IgnoreForFiltering values true and false satisfy
            // both Any calls, so Ignore (which passes false) and Use (which passes true) are both
            // enabled.
            if (selectedDRefs.Any(output => enableForFiltering == ((bool)GetEntityPropertyQuery.InvokeAndWait(context.QueryContext, output, "IgnoreForFiltering"))))
            {
                context.Enabled = true;
            }
        }
    }

    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.NoRestriction)]
    [ApplicableView("Data")]
    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [ContextMenuEntry(Priority = 15, IsDefault = false)]
    [GuiOperation(@"Ignore for Filtering", AllowNestedOperations = true, ImageName = "cancelFilter")]
    public class IgnoreForCorrelationFiltering : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Sets IgnoreForFiltering to true on all selected outputs.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            EditOutputParameterFilteringHelper.SetIgnoreOutputParameterFiltering(context, true);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;

            // Passes false: enabled only if some selected output is currently not ignored for
            // filtering.
            EditOutputParameterFilteringHelper.SetOperationFlags(context, false);
        }
    }

    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.NoRestriction)]
    [ApplicableView("Data")]
    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [ContextMenuEntry(Priority = (00 + 15 + 0.1f), IsDefault = false)]
    [GuiOperation(@"Use for Filtering", AllowNestedOperations = true, ImageName = "filter")]
    public class UseForCorrelationFiltering : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Sets IgnoreForFiltering to false on all selected outputs.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            EditOutputParameterFilteringHelper.SetIgnoreOutputParameterFiltering(context, false);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;

            // Passes true: enabled only if some selected output is currently ignored for
            // filtering.
            EditOutputParameterFilteringHelper.SetOperationFlags(context, true);
        }
    }

    /// <summary>
    /// Mirrors the filtering helper but works on the EnableAutoRefinement property, with extra
    /// model and output checks in SetOperationFlags.
    /// </summary>
    internal static class EditOutputParameterRefinementHelper
    {
        /// <summary>
        /// Sets EnableAutoRefinement on each selected OutputParameter entity, one waiting command
        /// per entity; non-output tags and an empty selection result in no writes.
        /// </summary>
        public static void SetEnableOutputParameterRefinement(GuiOperationContext context, bool bEnableForRefinement)
        {
            List<IDXTreeNodeTag> tags = context.View.GetSelection<IDXTreeNodeTag>().Items;
            if (tags.Count > 0)
            {
                List<DataReference> drefs = (from tag in tags where tag.HasOutlineEntity() select tag.Outline.Entity)
                                             .Where(dref => dref.Type == "OutputParameter").ToList();
                foreach (DataReference dref in drefs)
                {
                    SetEntityPropertyCommand.InvokeAndWait(context.CommandContext,
                                                           dref, 
                                                           "EnableAutoRefinement",
                                                           bEnableForRefinement);
                }
            }
        }

        /// <summary>
        /// Like the filtering version, but the model must be a ResponseSurfaceModel fitted with
        /// Kriging, and derived outputs count as disallowed. The entry is enabled when some
        /// selected output has EnableAutoRefinement equal to enableForRefinement, so callers pass
        /// the value they are about to replace.
        /// </summary>
        public static void SetOperationFlags(GuiInformationContext context, bool enableForRefinement)
        {
            context.Enabled = false;

            DataReference modelRef = Addin.SelectedModel(context.Workspace);
            if (modelRef == null || modelRef.Type != "ResponseSurfaceModel")
            {
                context.Visible = false;
                return;
            }

            ResponseSurfaceModelDataObject rsm = context.QueryContext.Project.TryBind<ResponseSurfaceModelDataObject>(modelRef);
            // Any fitting type other than Kriging hides the entry.
            if (rsm.FittingType != Utils.enumFittingType.Kriging)
            {
                context.Visible = false;
                return;
            }

            DataContainerReference evalContainerRef = Commands.Addin.GetEvaluationContainerReference(context.QueryContext, modelRef.Container.Name);

            List<DataReference> selectedDRefs = new List<DataReference>();
            using (context.QueryContext.MultiContainerReadLock(modelRef.Container, evalContainerRef))
            {
                int nNumberOfDisallowedItems = 0;
                int nNumberOfNonCoordinateItems = 0;
                IList selected = context.View.GetSelection<object>().Items;
                foreach (object o in selected)
                {
                    // We should ignore anything that's not a row/column header.
                    if (o is Coordinate)
                        continue;

                    ++nNumberOfNonCoordinateItems;

                    IDXTreeNodeTag tag = o as IDXTreeNodeTag;
                    OutputParameterDataObject op;
                    if (tag == null || tag.OutlineEntityType != "OutputParameter")
                    {
                        ++nNumberOfDisallowedItems;
                        context.Enabled = false;
                    }
                    else
                    {
                        // Each output is bound to its data object only to read IsDerived. An
                        // output that fails to bind, or is derived, blocks enabling the same way a
                        // non-output item does.
                        op = context.QueryContext.Project.TryBind<OutputParameterDataObject>(tag.GetOutlineEntity());
                        if (op == null || op.IsDerived)
                        {
                            ++nNumberOfDisallowedItems;
                            context.Enabled = false;
                        }
                        else
                        {
                            selectedDRefs.Add(tag.Outline.Entity);
                        }
                    }
                }

                // Hidden when no non-header item is an allowed output, including a selection made
                // up only of headers or only of derived outputs.
                if (nNumberOfNonCoordinateItems == nNumberOfDisallowedItems)
                {
                    context.Visible = false;
                    return;
                }

                if (nNumberOfDisallowedItems > 0)
                    return;
            }

            if (selectedDRefs.Any(output => enableForRefinement == ((bool)GetEntityPropertyQuery.InvokeAndWait(context.QueryContext, output, "EnableAutoRefinement"))))
            {
                context.Enabled = true;
            }
        }
    }

    /// <summary>
    /// Clears EnableAutoRefinement. Its callback passes true, so the entry is enabled only when at
    /// least one selected output still has refinement enabled.
    /// </summary>
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.NoRestriction)]
    [ApplicableView("Data")]
    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [ContextMenuEntry(Priority = (15 + 0.1f), IsDefault = false)]
    [GuiOperation(@"Ignore for Refinement", AllowNestedOperations = true, ImageName = "DXScopeRedX")]
    public class IgnoreForAutomatedRefinement : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            // Every selected output is set to false, including ones already false, because the
            // helper does not filter by the current value.
            EditOutputParameterRefinementHelper.SetEnableOutputParameterRefinement(context, false);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;

            // Passing true here while Invoke writes false means the entry is enabled only when the
            // action would change something.
            EditOutputParameterRefinementHelper.SetOperationFlags(context, true);
        }
    }

    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.NoRestriction)]
    [ApplicableView("Data")]
    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [ContextMenuEntry(Priority = 15, IsDefault = false)]
    [GuiOperation(@"Use for Refinement", AllowNestedOperations = true, ImageName = "DXScope")]
    public class UseForAutomatedRefinement : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Sets EnableAutoRefinement to true. Its callback passes false, so it enables when some
        /// selected output currently has refinement disabled.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            EditOutputParameterRefinementHelper.SetEnableOutputParameterRefinement(context, true);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;

            EditOutputParameterRefinementHelper.SetOperationFlags(context, false);
        }
    }

    /// <summary>
    /// Base creating a chart
    /// </summary>
    public class InsertChartBaseOperation : GuiOperation
    {
        /// <summary>
        /// Response points in the selection take precedence: if there are any, one chart is created
        /// per response point and the model is not used. Otherwise a single chart is created for
        /// the selected model. The chart type comes from _chartType, which the subclass constructor
        /// sets.
        /// </summary>
        public override void Invoke(GuiOperationContext context)
        {
            List<IDXTreeNodeTag> tags = context.View.GetSelection<IDXTreeNodeTag>().Items.FindAll(tag => tag.OutlineEntityType == "ResponsePoint");
            List<DataReference> chartDataReferences = new List<DataReference>();
            if (tags.Count > 0)
            {
                //  insert chart for all selected Response Points
                foreach (IDXTreeNodeTag tag in tags)
                {
                    DataReference drefNewChart = CreateResponsePointChartCommand.InvokeAndWait(context.CommandContext, tag.Outline.Entity, null, _chartType);
                    // Selection moves to each new chart in turn, so after several response points
                    // the last chart created is the one left selected.
                    DXTreeModel.SetSelection(context.Workspace, new Tag(drefNewChart));
                    chartDataReferences.Add(drefNewChart);
                }
            }
            else
            {
                // Used when no ResponsePoint tag is selected, for example from the charts group
                // node that GuiItemCallBack accepts.
                DataReference drefNewChart = CreateChartCommand.InvokeAndWait(context.CommandContext, Addin.SelectedModel(context.Workspace), null, _chartType, null);
                chartDataReferences.Add(drefNewChart);
                DXTreeModel.SetSelection(context.Workspace, new Tag(drefNewChart));
            }

            // We need to update all newly created charts here.
            foreach (DataReference chartDataReference in chartDataReferences)
            {
                // Updates run only after every chart has been created, so each new chart is
                // updated exactly once.
                UpdateChartCommand.InvokeAndWait(context.CommandContext, chartDataReference, null, false);
            }
        }

        /// <summary>
        /// The entry is hidden by default and shown only when a model is selected, the selection
        /// qualifies, and CanDisplayModelChartQuery accepts this chart type for that model.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;

            context.Visible = false;
            if (Addin.SelectedModel(context.Workspace) == null)
                return;  // don't show operation if no model

            List<IDXTreeNodeTag> tags = context.View.GetSelection<IDXTreeNodeTag>().Items;
            // Once at least one ResponsePoint tag is selected, the other selected tags are not
            // checked at all.
            List<IDXTreeNodeTag> rpTags = tags.FindAll(tag => tag.OutlineEntityType == "ResponsePoint");

            //  insert chart visible only if there is no incompatible tag selected
            if (rpTags.Count < 1)
            {
                // An empty selection with no response points hides the entry.
                if (tags.Count == 0)
                    return;

                IEnumerable<DXTreeParentNodeTag> tagx = tags.OfType<DXTreeParentNodeTag>();
                // Requires at least one parent node named "_chartsgroup". All over an empty
                // sequence is true, so a selection with no parent nodes also returns here and
                // stays hidden.
                if (tagx.All(node => node.Name != "_chartsgroup"))
                    return;
            }

            if (CanDisplayModelChartQuery.InvokeAndWait(context.QueryContext, Addin.SelectedModel(context.Workspace), _chartType))
            {
                context.Visible = true;
                // Replaces the shared "Insert Chart" attribute text with a label for the specific
                // chart, so each subclass shows its own menu text and icon.
                context.Text = Locale.Message.Format("Insert {0}", _chartName);
                context.Image = _chartIcon;
            }
        }

        /// <summary>
        /// Reads the chart type and icon from DXChartAttribute and the label from
        /// DataEntityAttribute on the given class; only the first attribute of each kind is used.
        /// Inherited attributes are not searched. If either attribute is missing, an
        /// InvalidOperationException is thrown, so the subclass constructor fails.
        /// </summary>
        protected void SetChartInfo(System.Reflection.MemberInfo chartClassType)
        {
            object[] attributes = chartClassType.GetCustomAttributes(typeof(DXChartAttribute), false);
            if (attributes.Length == 0)
                throw new System.InvalidOperationException(Locale.SystemMessage.Format("DXChartAttribute Expected"));
            DXChartAttribute dxChartAttribute = (DXChartAttribute)attributes[0];

            _chartType = dxChartAttribute.ChartType;
            _chartIcon = dxChartAttribute.IconName;

            attributes = chartClassType.GetCustomAttributes(typeof(DataEntityAttribute), false);
            if (attributes.Length == 0)
                throw new System.InvalidOperationException(Locale.SystemMessage.Format("DataEntityAttribute Expected"));
            DataEntityAttribute dataEntityAttribute = (DataEntityAttribute)attributes[0];

            // The label is localized with a fixed context string before it is stored, and the
            // callback later formats it into "Insert {0}".
            _chartName = Locale.Message.FormatWithContext("Melviren.DesignXplorer.Commands", dataEntityAttribute.Label);
        }

        /// <summary>
        /// These fields are filled once by SetChartInfo in a subclass constructor and then only
        /// read. A subclass that never calls SetChartInfo leaves them at their default values.
        /// </summary>
        enumChartType _chartType;
        string _chartIcon;
        string _chartName;
    }

    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.01f)]
    public class InsertDesignPointsParallelChartOperation : InsertChartBaseOperation
    {
        /// <summary>
        /// Each subclass below differs only in the chart data-object class it passes and in its
        /// ContextMenuEntry priority, which runs upward from 12.01 to 12.12.
        /// </summary>
        public InsertDesignPointsParallelChartOperation()
        {
            SetChartInfo(typeof(DesignPointsParallelChartDataObject));
        }
    }


    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.02f)]
    public class InsertDesignPointsCurvesOperation : InsertChartBaseOperation
    {
        public InsertDesignPointsCurvesOperation()
        {
            SetChartInfo(typeof(DesignPointsCurvesDataObject));
        }
    }

    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.03f)]
    public class InsertSpiderChartOperation : InsertChartBaseOperation
    {
        public InsertSpiderChartOperation()
        {
            SetChartInfo(typeof(SpiderChartDataObject));
        }
    }

    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.04f)]
    public class InsertLocalSensitivityChartOperation : InsertChartBaseOperation
    {
        public InsertLocalSensitivityChartOperation()
        {
            SetChartInfo(typeof(LocalSensitivityChartDataObject));
        }
    }

    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.045f)]
    public class InsertLocalSensitivityCurvesChartOperation : InsertChartBaseOperation
    {
        /// <summary>
        /// Priority 12.045 falls numerically between the local sensitivity entry (12.04) and the
        /// response chart entry (12.05).
        /// </summary>
        public InsertLocalSensitivityCurvesChartOperation()
        {
            SetChartInfo(typeof(LocalSensitivityCurvesChartDataObject));
        }
    }

    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.05f)]
    public class InsertResponseChartOperation : InsertChartBaseOperation
    {
        public InsertResponseChartOperation()
        {
            SetChartInfo(typeof(ResponseChartDataObject));
        }
    }

    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.06f)]
    public class InsertTradeoffChartOperation : InsertChartBaseOperation
    {
        public InsertTradeoffChartOperation()
        {
            SetChartInfo(typeof(TradeoffChartDataObject));
        }
    }

    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.07f)]
    public class InsertSamplesChartOperation : InsertChartBaseOperation
    {
        public InsertSamplesChartOperation()
        {
            SetChartInfo(typeof(SamplesChartDataObject));
        }
    }


    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.08f)]
    public class InsertSensitivitiesChartOperation : InsertChartBaseOperation
    {
        public InsertSensitivitiesChartOperation()
        {
            SetChartInfo(typeof(SensitivitiesChartDataObject));
        }
    }


    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.09f)]
    public class InsertCorrelationChartOperation : InsertChartBaseOperation
    {
        public InsertCorrelationChartOperation()
        {
            SetChartInfo(typeof(CorrelationChartDataObject));
        }
    }

    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.10f)]
    public class InsertDeterminationMatrixChartOperation : InsertChartBaseOperation
    {
        /// <summary>
        /// 12.10f is the same value as 12.1f, so it still falls numerically between 12.09 and
        /// 12.11.
        /// </summary>
        public InsertDeterminationMatrixChartOperation()
        {
            SetChartInfo(typeof(DeterminationMatrixChartDataObject));
        }
    }

    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.11f)]
    public class InsertCorrelationScatterChartOperation : InsertChartBaseOperation
    {
        public InsertCorrelationScatterChartOperation()
        {
            SetChartInfo(typeof(CorrelationScatterChartDataObject));
        }
    }

    [ToggleVisibility(typeof(IDXTreeNodeTag))]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.MultipleSelection)]
    [ApplicableView("Data")]
    [GuiOperation(@"Insert Chart", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 12.12f)]
    public class InsertDeterminationHistogramChartOperation : InsertChartBaseOperation
    {
        public InsertDeterminationHistogramChartOperation()
        {
            // Has the highest priority value in this group, 12.12.
            SetChartInfo(typeof(DeterminationHistogramChartDataObject));
        }
    }
}
