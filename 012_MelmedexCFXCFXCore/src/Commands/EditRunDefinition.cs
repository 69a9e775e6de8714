/*
 * Adds schematic context-menu entries that open the run definition editor for a CFX Solution
 * container through EditRunDefinitionCommand. A shared base class stores the conflict option that
 * each entry passes on. Its GuiItemCallBack decides whether the entry is visible and enabled, and
 * its Invoke runs the command synchronously while a busy status is shown. When the solution
 * properties report an execution control conflict, only the non-default entries are visible,
 * grouped under the Edit Run Definition submenu; otherwise only the default Edit... entry is
 * visible. Entries are disabled while the first associated component needs an update.
 */
using System.Collections.ObjectModel;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.Utilities;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;

using Melmedex.CFX.CFXCore.Commands;

namespace Melmedex.CFX.CFXCore.Commands
{
    // ==================================================================
    // Class EditRunDefinitionBase 
    // ==================================================================
    public class EditRunDefinitionBase : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Conflict option forwarded to the command; set once by the constructor, and read by both
        /// Invoke and GuiItemCallBack to decide which menu entry this instance stands for.
        /// </summary>
        private EditRunDefinitionCommand.ExecutionControlConflictOptions _execOption;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditRunDefinitionBase()
        {
            // Default makes the command use the solution's own ExecutionControlOption instead of
            // forcing Setup or Solution execution control.
            _execOption = EditRunDefinitionCommand.ExecutionControlConflictOptions.Default;
        }

        /// <summary>
        /// Constructor that sets the execution control option based on the
        /// specified parameter.
        /// </summary>
        /// <param name="execOption">Execution control conflict option passed to the command.</param>
        public EditRunDefinitionBase(EditRunDefinitionCommand.ExecutionControlConflictOptions execOption)
        {
            // Each derived menu class passes a fixed value here, so the option never changes after
            // construction.
            _execOption = execOption;
        }

        // ------------------------------------------------------------------
        // Invoke
        // ------------------------------------------------------------------
        /// <summary>
        /// Invokes the Edit Run Defintion command.
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(GuiOperationContext context)
        {
            ProjectSchematicView schematic = context.View as ProjectSchematicView;

            // Nothing runs outside the project schematic view, or when the selected component
            // reports IsSharingSlave.
            if (schematic == null || context.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
            {
                return;
            }

            // The entity type string matches the one used in GuiItemCallBack; null means the
            // current selection is not a CFX solution container, and the operation quietly does
            // nothing.
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference cont = Melmedex.Addins.Infrastructure.StaticHelpers.UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
			if (cont == null)
			{
				return;
			}

		    // The status is keyed by ToString(), so the ClearStatus call below removes exactly
		    // this entry.
		    schematic.Workspace.SetStatus(ToString(), Message.Format("Starting {0}...", "CFX-Solver Manager"),
		        schematic.Images["busy"]);

		    try
		    {
		        // Recording is disabled so the edit is not journaled from the GUI. InvokeAndWait
		        // blocks until the command finishes, so the busy status stays up for the whole
		        // run.
		        using (context.CommandContext.DisableRecording())
		        {
		            EditRunDefinitionCommand.InvokeAndWait(context.CommandContext, cont, _execOption);
		        }
		    }
		    finally
		    {
		        // In finally so that the busy status is cleared even when the command throws.
		        schematic.Workspace.ClearStatus(ToString());
		    }
        }

        // ------------------------------------------------------------------
        // GuiItemCallBack
        // ------------------------------------------------------------------
        /// <summary>
        /// Shows or hides the item depending on execution control conflicts and
        /// disables it when the component needs an update.
        /// </summary>
        /// <param name="guiInformation"></param>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            DataContainerReference cont = Melmedex.Addins.Infrastructure.StaticHelpers.UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
			if (cont == null)
			{
				// Entries are hidden entirely when the selection is not a CFX solution container.
				guiInformation.Visible = false;
				return;
			}

            // The false argument is passed straight to the query; only the count and the first
            // element of the result are used below.
            ReadOnlyCollection<Melmedex.Core.DataModel.DataReference> associated = GetComponentsForContainerQuery.InvokeAndWait(guiInformation.QueryContext, cont, false);
            if (associated.Count == 0)
            {
                // With no associated components, this return leaves Visible and Enabled as they
                // were on entry, and the conflict check is skipped.
                return;
            }


            // Show the default item without conflicts, the conflict options otherwise
		    bool haveConflict = false;
            Melmedex.Core.DataModel.DataReference solution = null;
            // The read lock covers only the property lookups; the state query further down runs
            // after it is released.
            using (guiInformation.QueryContext.ContainerReadLock(cont))
            {
                foreach (Melmedex.Core.DataModel.DataReference dr in guiInformation.QueryContext.Project.GetDataReferencesByType(cont,
                    "CFXSolutionProperties"))
                {
                    // Only the first CFXSolutionProperties reference is used; any others are
                    // ignored.
                    solution = dr;
                    break;
                }

                if (solution == null)
                {
                    // Without solution properties the method returns inside the lock, and the
                    // using block still releases it.
                    return;
                }

                // Unboxing cast: it throws if the property value is null or not a bool.
                haveConflict = (bool)guiInformation.QueryContext.Project.GetProperty(solution, "HaveExecutionControlConflict");
            }

		    if (haveConflict)
            {
                // Example: with a conflict, the Default entry (Edit...) is hidden and the four
                // Setup/Solution entries are shown; without a conflict, only Edit... is shown.
                guiInformation.Visible = (_execOption != EditRunDefinitionCommand.ExecutionControlConflictOptions.Default);
            }
            else
            {
                guiInformation.Visible = (_execOption == EditRunDefinitionCommand.ExecutionControlConflictOptions.Default);
            }

            //  Disable menu item if component needs update
            ComponentState st = GetComponentStateQuery.InvokeAndWait(guiInformation.QueryContext, associated[0]);
            // Only associated[0] is checked, and only Enabled changes, so an entry shown above
            // stays visible but greyed out.
            if (st.State == State.NeedsUpdate)
            {
                guiInformation.Enabled = false;
            }
        }
    }


    // ==================================================================
    // Class EditRunDefinitionGui 
    // ==================================================================
    [ContextMenuEntry(Priority = 50.0F, IsDefault = true)]
    [GuiOperation("Edit...", ImageName = "CFXSolver", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.Undoable | AttributeOptions.SupportsMultipleContainers | AttributeOptions.SubmitSolvableJob)]
    public class EditRunDefinitionGui : EditRunDefinitionBase
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditRunDefinitionGui()
            : base(EditRunDefinitionCommand.ExecutionControlConflictOptions.Default)
        {
        }
    }

    // ==================================================================
    // Class EditRunDefinitionSetupECGui 
    // ==================================================================
    [GuiOperation("Using execution control from Setup cell...", ImageName = "CFXSolver", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.Undoable | AttributeOptions.SupportsMultipleContainers | AttributeOptions.SubmitSolvableJob)]
    [ContextMenuEntry(MenuLocationString = "Edit Run Definition", Priority = 1.01F)]
    public class EditRunDefinitionSetupECGui : EditRunDefinitionBase
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditRunDefinitionSetupECGui()
            : base(EditRunDefinitionCommand.ExecutionControlConflictOptions.UseSetupExecutionControl)
        {
        }
    }

    // ==================================================================
    // Class EditRunDefinitionSetupECAlwaysGui 
    // ==================================================================
    [GuiOperation("Using execution control from Setup cell always...", ImageName = "CFXSolver", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.Undoable | AttributeOptions.SupportsMultipleContainers | AttributeOptions.SubmitSolvableJob)]
    [ContextMenuEntry(MenuLocationString = "Edit Run Definition", Priority = 1.02F)]
    public class EditRunDefinitionSetupECAlwaysGui : EditRunDefinitionBase
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditRunDefinitionSetupECAlwaysGui()
            : base(EditRunDefinitionCommand.ExecutionControlConflictOptions.UseSetupExecutionControlAlways)
        {
        }
    }

    // ==================================================================
    // Class EditRunDefinitionSolutionECGui 
    // ==================================================================
    [GuiOperation("Using execution control from Solution cell...", ImageName = "CFXSolver", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.Undoable | AttributeOptions.SupportsMultipleContainers | AttributeOptions.SubmitSolvableJob)]
    [ContextMenuEntry(MenuLocationString = "Edit Run Definition", Priority = 1.03F)]
    public class EditRunDefinitionSolutionECGui : EditRunDefinitionBase
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditRunDefinitionSolutionECGui()
            : base(EditRunDefinitionCommand.ExecutionControlConflictOptions.UseSolutionExecutionControl)
        {
        }
    }

    // ==================================================================
    // Class EditRunDefinitionSolutionECAlwaysGui 
    // ==================================================================
    [GuiOperation("Using execution control from Solution cell always...", ImageName = "CFXSolver", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.Undoable | AttributeOptions.SupportsMultipleContainers | AttributeOptions.SubmitSolvableJob)]
    [ContextMenuEntry(MenuLocationString = "Edit Run Definition", Priority = 1.04F)]
    public class EditRunDefinitionSolutionECAlwaysGui : EditRunDefinitionBase
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EditRunDefinitionSolutionECAlwaysGui()
            : base(EditRunDefinitionCommand.ExecutionControlConflictOptions.UseSolutionExecutionControlAlways)
        {
        }
    }

    // ==================================================================
    // Class EditRunDefinitionSubmenu 
    // ==================================================================
    [ContextMenu(Priority = 50.1F)]
    [GuiOperation("Edit Run Definition")]
    [Visibility(AttributeOptions.SubmitSolvableJob)]
    public class EditRunDefinitionSubmenu : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Empty on purpose in effect: this operation only provides the Edit Run Definition menu
        /// that the four option entries target through their MenuLocationString, so selecting it
        /// does nothing.
        /// </summary>
        void IGuiOperation.Invoke(GuiOperationContext context)
        {
        }

        /// <summary>
        /// No visibility logic here, so the submenu keeps whatever defaults the GUI framework
        /// applies; its children set their own visibility.
        /// </summary>
        void IGuiOperationContainer.GuiItemCallBack(GuiInformationContext context)
        {
        }
    }
}  // namespace Melmedex.CFX.CFXCore.Commands
