/*
 * Context-menu operations that run the clear-old-solution-data command on the selected solution
 * container after the user confirms. A shared base class holds the keep-referenced choice and
 * shows a confirmation box before running the command. Its GUI callback hides the item when no
 * solution container is selected, and enables it only when that container holds more than one
 * solver run. Two subclasses fix the choice to true and to false. A third operation, with empty
 * handlers, is named after the menu location that both subclasses use.
 */
using System;
using System.Collections.Generic;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI.Toolkit;


namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// Each subclass passes in its flag, which is forwarded to the command as KeepReferenced.
    /// </summary>
    public class ClearOldSolutionDataBase : IGuiOperation,  IGuiOperationContainer
    {
        private bool _keepReferenced;

        /// <summary>
        /// CTOR
        /// </summary>
        public ClearOldSolutionDataBase(bool keepReferenced)
        {
            _keepReferenced = keepReferenced;
        }

        /// <summary>
        /// Called when the operation is executed, used to actually execute the command.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference containerRef = UIHelpers.GetSelectedContainerByEntityType(context.View,
                context.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");

             if (containerRef == null)
                return;

             DialogResult dialogResult = MessageBox.Show(context.Workspace.FrameWindow.Window,
                 "This operation will remove old solution data.", "MELMEDEX Workbench",
                 MessageBoxType.IconQuestion | MessageBoxType.OK | MessageBoxType.Cancel,
                 MessageBoxButtons.OK | MessageBoxButtons.Cancel);

             // The command runs only when the user answers OK; any other answer does nothing.
             if (dialogResult == DialogResult.OK)
             {
                 // Blocks until the command finishes.
                 ClearOldSolutionDataCommand.InvokeAndWait(context.CommandContext,
                     containerRef, _keepReferenced);
             }
        }

        ///<summary> Determines whether to show the command in the GUI and if so whether to enable it.</summary> 
        public void GuiItemCallBack(GuiInformationContext context)
        {
            DataContainerReference containerRef = UIHelpers.GetSelectedContainerByEntityType(context.View,
                context.QueryContext.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");

            if (containerRef == null)
            {
                context.Visible = false;
                return;
            }

            IEnumerable<DataReference> solverRuns = null;
            // Runs are counted under a read lock on the container. Example: with exactly one run
            // the item is visible but disabled.
            using (((IReadLockContainer)context.QueryContext).ContainerReadLock(containerRef))
            {
                solverRuns = context.View.Project.GetDataReferencesByType(containerRef, "CFXSolverRun");
            }
	    context.Enabled = ListOperations.Count<DataReference>(solverRuns) > 1;
        }
    }

    [GuiOperation("Data Not Referenced by Current Solution",AllowNestedOperations=true)] 
    [ContextMenuEntry(MenuLocationString = "Clear Old Solution Data", Priority = 1.1f)]
    [Visibility(AttributeOptions.Show)]
    public class ClearOldSolutionDataUnreferenced : ClearOldSolutionDataBase
    {
        /// <summary>
        /// Passes true, so runs whose files the current results index lists are kept.
        /// </summary>
        public ClearOldSolutionDataUnreferenced() : base(true) { }
    }

    [ContextMenuEntry(MenuLocationString = "Clear Old Solution Data", Priority = 1.2f)]
    [Visibility(AttributeOptions.Show)]
    [GuiOperation("All Old Data", AllowNestedOperations = true)]
    public class ClearOldSolutionDataAll : ClearOldSolutionDataBase
    {
        /// <summary>
        /// Passes false, so every old run except the current and failed ones is removed.
        /// </summary>
        public ClearOldSolutionDataAll() : base(false){ }
    }

    [Visibility(AttributeOptions.ContextMenuMask)]
    [GuiOperation("Clear Old Solution Data")]
    [ContextMenu(Priority=53.11f)]
    public class ClearOldSolutionDataSubmenu : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Both handlers are empty. The operation's name matches the MenuLocationString of the two
        /// subclasses above.
        /// </summary>
        void IGuiOperation.Invoke(GuiOperationContext context) {}
        void IGuiOperationContainer.GuiItemCallBack(GuiInformationContext context) {}
    }
}
