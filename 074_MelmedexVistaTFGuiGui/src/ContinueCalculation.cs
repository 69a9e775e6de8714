/*
 * For a selected VistaTF Solution container, runs an update of the component that owns it without
 * asking for a results refresh. Invoke finds the selected container, takes the first component
 * linked to it and updates that component. GuiItemCallBack shows the entry only when such a
 * container is selected. It enables the entry only when the solution's ResultsFile property holds
 * a data reference.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;

namespace Melmedex.VistaTF.Gui.Gui
{
    [GuiOperation("Continue Calculation", ImageName = "play", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.HiddenFromGui | AttributeOptions.Default)]
    [ApplicableView(ApplicableViews.ProjectSchematic)]
    [ContextMenuEntry(Priority = 1.1f)]
    public class ContinueCalculation : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext operationContext)
        {
            var dataContainer = GuiAddin.GetSelectedContainerByEntityType(operationContext.View, 
                operationContext.Project, "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution");

            // With no selected Solution container there is nothing to update, so return quietly;
            // GuiItemCallBack hides the entry in this same case.
            if (dataContainer == null)
            {
                return;
            }
            var componentRef = GetComponentsForContainerQuery.InvokeAndWait(operationContext.CommandContext, dataContainer)
                .TryFirst();
            
            // refreshResultsRequired is false, so the update goes ahead without a results refresh;
            // TryFirst means a container linked to several components updates only the first.
            UpdateComponentCommand.InvokeAndWait(operationContext.CommandContext, componentRef, refreshResultsRequired: false);
        }
        
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            var dataContainer = GuiAddin.GetSelectedContainerByEntityType(
              guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution");

            if (dataContainer == null)
            {
                guiInformation.Visible = false;
                return;
            }
            guiInformation.Visible = true;
            DataReference dataRef = null;
            // The property is read under the container's read lock, and the using block releases
            // the lock before the Enabled flag is set.
            using (guiInformation.QueryContext.ContainerReadLock(dataContainer))
            {
                var dataReferences = guiInformation.QueryContext.Project.GetDataReferencesByType(dataContainer, "VistaTFSolution");
                // First() is taken without a check, so the container is expected to hold at least
                // one VistaTFSolution data reference.
                var dataReference = dataReferences.First();
                dataRef = guiInformation.QueryContext.Project.GetProperty(dataReference, "ResultsFile") as DataReference;
            }
            if (dataRef != null)
            {
                guiInformation.Enabled = true;
                return;
            }
            guiInformation.Enabled = false;
        }
    }
}
