/*
 * Provides the "Approve Generated Data" command for parametric Design Exploration components in
 * three places (data-view context menu, schematic context menu and toolbar), all sharing one base
 * class. The base GuiItemCallBack first hides the entry. It shows the entry only when the feature
 * flag is on, a single updatable, non-shared parametric component is selected, and that
 * component's model has no parent. It enables the entry only when the component needs an update
 * and exactly one non-parametric parameter-set change is recorded. For a top-level true metamodel,
 * Invoke checks under the add-in lock whether upstream data transfers still match and asks the
 * user before going on. Invoke then runs ApproveGeneratedDataCommand on the selected container.
 */
namespace Melmedex.DesignXplorer.GUI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melmedex.UI.Interfaces;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.UI.Dialogs;
    using Melmedex.UI.Toolkit;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.UI;
    using Melmedex.Utilities;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.View;
    using Melmedex.Utilities.Collections;
    using Melmedex.Core.DataModel;
    using Melviren.ComponentSystem;
    using ProgressMonitor = Melmedex.UI.ProgressMonitor;
    using ModelNature = Melmedex.DesignXplorer.MetaModelManager.enumMetaModelNature;


    /// <summary>
    /// The two menu subclasses skip these checks when the context arrives already hidden. The
    /// toolbar subclass sets its label first and always runs the checks.
    /// </summary>
    public class ApproveGeneratedDataBaseGuiOp : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>Method called to initialize the connection with the operation</summary>
        /// <param name="context">Gui context</param>
        public virtual void GuiItemCallBack(UI.GuiInformationContext context)
        {
            //Avoid to see this button in the case where the associated feature is off
            context.Visible = false;
            // With the feature off, the entry stays hidden because Visible was cleared just above.
            if (!Features.Current.GetFeatureState("DesignXplorer.ApprovalStateForNonParametricChange").IsEnabled)
            {
                return;
            }

            ProjectSchematicView schematicPartner = context.View.Workspace.GetView("ProjectSchematic") as ProjectSchematicView;
            if (schematicPartner == null)
            {
                return;
            }

            IComponentSelection selection = schematicPartner.GetSingleUISelection<IComponentSelection>();
            if (selection == null)
            {
                return;
            }

            if (!selection.Container.IsParametricDXModelContainer(context.QueryContext))
            {
                return;
            }

            // A component that cannot be updated leaves the entry hidden, not shown disabled.
            if (!CanUpdateComponentQuery.InvokeAndWait(context.QueryContext, selection.Entity, true))
            {
                return;
            }

            // A selection that is a sharing slave also leaves the entry hidden.
            if (selection.IsSharingSlave())
            {
                return;
            }

            bool shown = false;

            DataReference paramContextRef = Melmedex.DesignXplorer.Commands.Addin.GetSourceEntity(context.QueryContext, selection.Container, "ParametricContext");
            if (paramContextRef != null)
            {
                ParametricContextDataObject pc = context.QueryContext.Project.TryBind<ParametricContextDataObject>(paramContextRef);
                if (pc != null)
                {
                    // Example: a single entry whose value includes NON_PARAMETRIC_CHANGE_DONE sets
                    // shown to true. Two entries, or one entry without that flag, leave it false.
                    // shown only affects Enabled, never Visible.
                    shown = (pc.ParameterSetChanged.Count == 1) && pc.ParameterSetChanged.First().Value.HasFlag(enumParameterSetChangeTypes.NON_PARAMETRIC_CHANGE_DONE);
                }
            }

            //Hide the operation to refresh the component if we are in a child model
            bool approveEnabled = true;

            // approveEnabled starts as true, so if no model reference is found the entry ends up
            // hidden.
            DataReference modelRef = Melmedex.DesignXplorer.Commands.Addin.GetMetaModelFromContainer(context.QueryContext, selection.Container);
            if (modelRef != null)
            {
                var properties = GetEntityPropertiesQuery.InvokeAndWait(context.QueryContext, modelRef);
                // The value is unboxed directly, so the property bag must hold a bool under the
                // key "HasParent".
                approveEnabled = (bool)properties["HasParent"];
            }

            // Only a model without a parent shows the entry; a child model (HasParent true) hides
            // it.
            context.Visible = !approveEnabled;

            ComponentState dxState = GetComponentStateQuery.InvokeAndWait(context.QueryContext, selection.Entity);

            // Example: a component in NeedsUpdate with two recorded changes shows the entry
            // disabled. A component in NeedsUpdate with one non-parametric change shows it
            // enabled.
            context.Enabled = (dxState.State == Melmedex.ProjectSchematic.State.NeedsUpdate) && shown;
        }

        /// <summary>Method called when the button is clicked</summary>
        /// <param name="context">Gui context</param>
        public void Invoke(UI.GuiOperationContext context)
        {
            // Invoke keeps nothing from GuiItemCallBack, so it resolves the selection again and
            // returns silently at each missing piece, without running the command.
            ProjectSchematicView schematicPartner = context.View.Workspace.GetView("ProjectSchematic") as ProjectSchematicView;
            if (schematicPartner == null)
            {
                return;
            }

            IComponentSelection selection = schematicPartner.GetSingleUISelection<IComponentSelection>();
            if (selection == null)
            {
                return;
            }

            if (selection.Container == null)
            {
                return;
            }

            DataReference model = Melmedex.DesignXplorer.Commands.Addin.GetMetaModelFromContainer(context.CommandContext, selection.Container);
            // With no metamodel reference the approve command is never reached.
            if (model == null)
            {
                return;
            }

            ModelDataObject metaModelObject = context.Project.TryBind<ModelDataObject>(model);

            if (metaModelObject != null)
            {
                // Only top-level true metamodels go through the upstream comparison. Other natures
                // and child models go straight to the approve command.
                if ((metaModelObject.Nature == ModelNature.TrueMetamodel) && !metaModelObject.HasParent)
                {
                    // Retrieve the sources of the model
                    List<IDataChange> sources = new List<IDataChange>();
                    // Sources that do not bind to an IDataChange are skipped.
                    foreach (DataReference source in Melmedex.DesignXplorer.Commands.Addin.GetSourceEntities(context.CommandContext, selection.Container, "DesignPointsDataTransfer"))
                    {
                        IDataChange entity = context.Project.TryBind<IDataChange>(source);
                        if (entity != null)
                        {
                            sources.Add(entity);
                        }
                    }

                    // Only DesignPointsDataTransfer objects whose Model binds to an IDXMetaModel
                    // are added. An empty list is still passed to the comparison.
                    IListCpp profiles = new VariantColl();
                    foreach (IDataChange profile in sources)
                    {
                        DesignPointsDataTransferDataObject dp = profile as DesignPointsDataTransferDataObject;
                        if (dp != null)
                        {
                            Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel mm = context.Project.TryBind<Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel>(dp.Model);
                            if (mm != null)
                            {
                                profiles.Add(mm);
                            }
                        }
                    }

                    // check that the source data = used data

                    try
                    {
                        // put this call in a lock
                        bool basedOnSameDataTransfer;
                        // Only the comparison runs under Addin.Locker. The confirmation dialog is
                        // shown after the lock has been released.
                        lock (Melmedex.DesignXplorer.Commands.Addin.Locker)
                        {
                            // If the model object is not this typed adapter, the cast throws and
                            // the catch below handles it like any other failure.
                            basedOnSameDataTransfer = ((Melmedex.Core.DataModel.DataObjects.TypedAdapterDataObject<Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel>)metaModelObject).AdaptedObject.BasedOnSameDataTransfer(profiles);
                        }

                        if (!basedOnSameDataTransfer)
                        {
                            // Only No stops here. Yes continues to the approve command, which, as
                            // the message says, refreshes the component and clears its generated
                            // data.
                            DialogResult result = new MessageDialog(Core.Messaging.MessageType.Question, null, Message.Format("An upstream data transfer was changed. Thus, the generated data cannot be approved. This operation will refresh the component and clear the generated data.\n\nDo you want to continue?"),
                            MessageDialogButtons.YesNo).ShowDialog(context.Workspace.FrameWindow.Window);
                            if (result == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception is only traced, and the approve command still runs
                        // afterwards without asking the user.
                        TraceWriter.WriteLine("Pb in BasedOnSameDataTransfer method : " + ex.ToString());
                    }
                }
            }


            using (IProgressMonitor progressMonitor = new ProgressMonitor())
            {
                // The command receives the container, not the component entity. The progress
                // monitor is disposed once the command returns.
                ApproveGeneratedDataCommand.InvokeAndWait(context.CommandContext, progressMonitor, selection.Container);
            }
        }
    }

    /// <summary>
    /// Gui operation implementation to approve generated data from context menu
    /// </summary>
    [UI.Attributes.VisibilityAttribute(UI.Attributes.AttributeOptions.InProject | UI.Attributes.AttributeOptions.InRemote | UI.Attributes.AttributeOptions.Licensed)]
    [UI.Attributes.GuiOperationAttribute("Approve Generated Data", ImageName = "ApproveIcon", AllowNestedOperations = true)]
    [UI.Attributes.ToggleVisibility(typeof(DXMetaModelNodeTag))]
    [UI.Attributes.ApplicableViewAttribute("Data")]
    [UI.Attributes.ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:DOE")]
    [UI.Attributes.ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:Correlation")]
    [UI.Attributes.ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:Optimization")]
    [UI.Attributes.ContextMenuEntry(Priority = 12.4f)]
    public class ApproveGeneratedDataMenuGuiOp : ApproveGeneratedDataBaseGuiOp
    {
        /// <summary>
        /// A context that arrives hidden stays hidden and the base checks are skipped. Otherwise
        /// the base clears Visible and works it out again.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
            {
                return;
            }
            base.GuiItemCallBack(context);
        }
    }

    /// <summary>
    /// Gui operation implementation to approve generated data from schematic 
    /// </summary>
    [UI.Attributes.VisibilityAttribute(UI.Attributes.AttributeOptions.InProject | UI.Attributes.AttributeOptions.InRemote | UI.Attributes.AttributeOptions.Licensed)]
    [UI.Attributes.GuiOperationAttribute("Approve Generated Data", ImageName = "ApproveIcon", AllowNestedOperations = true)]
    [UI.Attributes.ApplicableViewAttribute("ProjectSchematic")]
    [UI.Attributes.ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:DOE")]
    [UI.Attributes.ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:Correlation")]
    [UI.Attributes.ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:Optimization")]
    [UI.Attributes.ContextMenuEntry(Priority = 53.15f)]
    public class ApproveGeneratedDataMenuSchematicGuiOp : ApproveGeneratedDataBaseGuiOp
    {
        /// <summary>
        /// Like the data-view menu variant, this one returns at once for a context that arrives
        /// hidden, before the base checks run.
        /// </summary>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
            {
                return;
            }
            base.GuiItemCallBack(context);
        }
    }

    /// <summary>
    /// Gui operation implementation to approve generated data from the toolbar
    /// </summary>
    [UI.Attributes.GuiOperation("Approve Generated Data", ImageName = "ApproveIcon", AllowNestedOperations = true)]
    [UI.Attributes.VisibilityAttribute(UI.Attributes.AttributeOptions.InProject | UI.Attributes.AttributeOptions.InRemote | UI.Attributes.AttributeOptions.Licensed)]
    [UI.Attributes.ApplicableViewAttribute("Data")]
    [UI.Attributes.ApplicableViewAttribute("TabularDataView")]
    [UI.Attributes.ApplicableViewAttribute("Property")]
    [UI.Attributes.ApplicableViewAttribute("Charts")]
    [UI.Attributes.ApplicableViewAttribute(TabSourceType = "Project")]
    [UI.Attributes.ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:DOE")]
    [UI.Attributes.ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:Correlation")]
    [UI.Attributes.ApplicableViewAttribute(TabSourceType = "Melmedex.DesignXplorer.Commands.Addin:Optimization")]
    [UI.Attributes.ToolbarButton(Priority = 3.4f, ToolTipText = "Approve Generated Data after non-parametric changes")]
    public class ApproveGeneratedDataMenuToolBarGuiOp : ApproveGeneratedDataBaseGuiOp
    {
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // The label is set on every callback, even when the base checks then hide the entry.
            context.Text = Message.Format("Approve Generated Data");

            base.GuiItemCallBack(context);
        }
    }
}
