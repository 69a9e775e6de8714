/*
 * Offers a context-menu command that copies the current results of a selected solution into a new
 * Solution system. The callback enables it only for a selected solution container whose cell state
 * is UpdateRequired and for which ResumeFailedSolutionGui reports a backup results file. Invoke
 * walks the container's CFXSolutionProperties entities and takes the ResultsFile of the first
 * CurrentResultsRef it finds. It then reads that file's Location and passes the path to the
 * import-to-new-system invoker.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.CFX.Foundation;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// GUI Operation for importing the results of the selected solution
    /// to a new Solution system
    /// </summary>
	[GuiOperation("Copy Results to new Solution", ImageName="CFXSolver")]
    [Visibility(AttributeOptions.Versioned | AttributeOptions.Customizable | AttributeOptions.Paper)]
	[ContextMenuEntry(Priority = 51.31f, IsDefault=false)]
	public class ImportResultsToNewSolutionGui : IGuiOperation, IGuiOperationContainer
    {
        ///<inheritdoc/>
		public void Invoke(GuiOperationContext context)
		{
            // With no selected solution container there is nothing to copy.
            DataContainerReference solRef = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
            if (solRef == null)
            {
                return;
            }
            // Both references stay null when no properties entity has a CurrentResultsRef.
            DataReference solutionPropertiesDataRef = null, resultsFileDataRef = null;
            using (context.CommandContext.ContainerReadLock(solRef))
            {
                // The loop stops at the first entity with a non-null CurrentResultsRef; later
                // entities are not examined.
                foreach(DataReference dataRef in context.CommandContext.Project.GetDataReferencesByType(solRef, "CFXSolutionProperties"))
                {
                    solutionPropertiesDataRef = (DataReference)context.CommandContext.Project.GetProperty(dataRef, "CurrentResultsRef");
                    if (solutionPropertiesDataRef != null)
                    {
                        resultsFileDataRef = (DataReference)context.CommandContext.Project.GetProperty(solutionPropertiesDataRef, "ResultsFile");
                        break;
                    }
                }
            }
            // This property lookup runs after the read lock has been released.
            string configFilePath = (string)GetEntityPropertyQuery.InvokeAndWait(resultsFileDataRef, "Location");
            ImportSolutionFileToNewSystemInvoker.InvokeAndWait(context.CommandContext, configFilePath);
		}

        /// <summary>
        /// GUI context callback
        /// </summary>
        /// <param name="guiInformation">the gui information context</param>
		public void GuiItemCallBack(GuiInformationContext guiInformation)
		{
            DataContainerReference solRef = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
            if (solRef == null)
            {
                return;
            }
            ComponentState state = FoundationAddin.GetCellStateForContainer(guiInformation.QueryContext, solRef);
            // The backup variant requires Solved, but this entry is tied to UpdateRequired.
            if (state.State != Melmedex.ProjectSchematic.State.UpdateRequired)
            {
                return;
            }
			// This method only ever sets the flags to true; each earlier return leaves them as
			// they were.
			if (ResumeFailedSolutionGui.HasBakResultsFile(guiInformation.QueryContext, solRef))
            {
                guiInformation.Visible = true;
                guiInformation.Enabled = true;
            }
		}
	}
}
