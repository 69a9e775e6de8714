/*
 * Offers a context-menu command that copies a solved solution's backup results into a new Solution
 * system. The callback enables the entry only when a solution container is selected, its cell
 * state is Solved and a backup results file exists. Invoke then finds the same container, reads
 * the Location of the backup results file and passes that path to the import-to-new-system
 * invoker.
 */
using Melmedex.Core.FileManagement.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Commands.Standard;
using Melmedex.UI.Toolkit;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// GUI Operation for importing the backup results of the selected solution
    /// to a new Solution system
    /// </summary>
	[GuiOperation("Copy Backup to new Solution", ImageName="CFXSolver")]
    [Visibility(AttributeOptions.Versioned | AttributeOptions.Customizable | AttributeOptions.Paper)]
	[ContextMenuEntry(Priority = 51.31f, IsDefault=false)]
	public class ImportBakResultsToNewSolutionGui : IGuiOperation, IGuiOperationContainer
    {
        ///<inheritdoc/>
		public void Invoke(GuiOperationContext context)
		{
            // This is the same lookup the callback uses; with no solution container selected the
            // command does nothing.
            DataContainerReference solRef = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
            if (solRef == null)
            {
                return;
            }
            // The backup file entity is found through the helper on ResumeFailedSolutionGui, and
            // its Location property is cast to a string to get the file path.
            string configFilePath = (string)GetEntityPropertyQuery.InvokeAndWait(ResumeFailedSolutionGui.GetBakResultsFile(context.CommandContext, solRef), "Location");
            ImportSolutionFileToNewSystemInvoker.InvokeAndWait(context.CommandContext, configFilePath);
		}

        /// <summary>
        /// GUI context callback
        /// </summary>
        /// <param name="guiInformation">the gui information context</param>
		public void GuiItemCallBack(GuiInformationContext guiInformation)
		{
            // This method only ever sets Visible and Enabled to true; every early return leaves
            // them as the context already had them.
            DataContainerReference solRef = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
            if (solRef == null)
            {
                return;
            }
            ComponentState state = FoundationAddin.GetCellStateForContainer(guiInformation.QueryContext, solRef);
            if (state.State != Melmedex.ProjectSchematic.State.Solved)
            {
                return;
            }
            // A Solved solution without a backup file, for example, reaches this test and is not
            // switched on.
            if (ResumeFailedSolutionGui.HasBakResultsFile(guiInformation.QueryContext, solRef))
            {
                guiInformation.Visible = true;
                guiInformation.Enabled = true;
            }
		}
	}
}
