/*
 * Offers "Continue Calculation" for Fluent solution containers through
 * UpdateSolutionGuiOperationBase, which receives the target container type from ContainerType.
 * GuiItemCallBack shows the item in the project schematic view when the selected solution
 * container is up to date or its update is paused. It disables the item when the container is
 * connected to system coupling. PreInvokeCallback posts a busy status under this operation's
 * ToString key, and PostInvokeCallback clears the status under that same key, so both must keep
 * using it.
 */
namespace Melmedex.Fluent.Gui
{
    using Melmedex.Addins.Infrastructure.Solving;
    using Melmedex.Addins.Infrastructure.Solving.Commands;
    using Melmedex.Addins.Infrastructure.Solving.Gui;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.Fluent.Commands;
    using Melmedex.Fluent.Common;
    using Melmedex.Fluent.Data;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.ProjectSchematic.View;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Standard;
    using Melmedex.UI.Toolkit;
    using System;

    /// <summary>
    /// Gui operation for continuing a Fluent calculation
    /// </summary>
    [GuiOperation("Continue Calculation", ImageName = "fluent", AllowNestedOperations=true)]
    [ContextMenuEntry(Priority = 2.1F)]
    [Visibility(AttributeOptions.ExcludeFromCustomization)]
    public class ResumeSolution : UpdateSolutionGuiOperationBase
    {
        /// <summary>
        /// Gets the Container Type
        /// </summary>
        protected override string ContainerType
        {
            get
            {
                // The type string names the Fluent solution container that the base operation
                // works on.
                return "Melmedex.Fluent.Addin:SolutionContainer";
            }
        }

        /// <summary>
        /// Gui Item CallBack
        /// </summary>
        /// <param name="context">Context</param>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // Outside the project schematic view the item is hidden, and Enabled is left
            // untouched.
            if (context.View.Name != Melmedex.ProjectSchematic.Constants.ProjectSchematicViewName)
            {
                context.Visible = false;
                return;
            }

            DataContainerReference selectedContainerReference = context.View.GetSingleUISelection<DataContainerReference>();
            if (selectedContainerReference == null)
            {
                context.Visible = false;
                return;
            }

            // Both a container selection and a component selection are needed; the component is
            // what the state query is run on.
            var componentSelection = context.View.GetSingleUISelection<IComponentSelection>();
            if (componentSelection == null) 
            {
                context.Visible = false;
                return;
            }
            var componentReference = componentSelection.Entity;
            // The component state comes from a query; only UpToDate matters below.
            State state =  GetComponentStateQuery.InvokeAndWait(context.QueryContext, componentReference).State;

            // Visible needs a Fluent solution container and either an up-to-date component or a
            // paused update. For example, an out-of-date component whose solution status is
            // PausedUpdate still shows the item.
            bool visible = Utilities.IsFluentSolutionContainer(selectedContainerReference, context.QueryContext) &&
                (state == State.UpToDate || Utilities.GetFluentSolutionStatus(selectedContainerReference, context.QueryContext) == SolutionStatus.PausedUpdate);
            context.Visible = visible;
            
            // Enabled is set apart from Visible, so a hidden item may still be marked enabled; a
            // system coupling connection always disables it.
            context.Enabled = !Utilities.IsConnectedToSystemCoupling(context.QueryContext, selectedContainerReference);
        }

        /// <summary>
        /// Callback before Solve is called. It shows a busy status.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="selectedContainerReference">Selected Container</param>
        protected override bool PreInvokeCallback(
            GuiOperationContext context, DataContainerReference selectedContainerReference)
        {
            // When the view is not a ProjectSchematicView no status is shown, but the callback
            // still returns true.
            var view = context.View as ProjectSchematicView;
            if (view != null)
            {
                view.Workspace.SetStatus(this.ToString(), Message.Format("Continuing Calculation"), view.Images["busy"]);
            }

            return true;
        }

        /// <summary>
        /// Callback after Solve is called.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="selectedContainerReference">Selected Container</param>
        protected override void PostInvokeCallback(GuiOperationContext context, 
            DataContainerReference selectedContainerReference)
        {
            if (context.View != null)
            {
                // The status is cleared under this.ToString(), the same key PreInvokeCallback used
                // to set it.
                context.View.Workspace.ClearStatus(this.ToString());
            }
        }
    }
}
