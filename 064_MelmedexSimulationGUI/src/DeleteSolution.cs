/*
 * Deletes the solution cell of the selected simulation system after the user confirms. Invoke
 * finds the solution container from the selection and the results container whose source is that
 * solution. It then finds the selected component for the solution, the system owning it, and a
 * component of that system bound to the results container. It removes the results component, then
 * the solution component, and marks the setup entity as setup-only. The shared
 * _deletingSolutionCell flag is raised while this runs, and GuiItemCallBack controls visibility
 * and enablement.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using static Melmedex.Simulation.Core.Addin;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using System.Collections.Generic;
using Infra = Melmedex.Addins.Infrastructure;
using PS = Melmedex.ProjectSchematic.Commands;
using Ui = Melmedex.UI.Toolkit;

namespace Melmedex.Simulation.GUI
{
    [GuiOperation("Delete", AllowNestedOperations = true, ImageName = "delete")]
    [VisibilityAttribute(AttributeOptions.Application | AttributeOptions.Singleplot | AttributeOptions.Multiplot | AttributeOptions.Desktop | AttributeOptions.Explorer)]
    [ContextMenuEntryAttribute(Priority = 4.9f, IsDefault = false)]
    public class DeleteSolution : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            // The static flag is raised before any dialog or change and is cleared at the end of
            // Invoke, so code elsewhere reading it can tell a solution deletion is running.
            Core.Addin.StaticHelper._deletingSolutionCell = true;
            // The status bar helper is disposed whenever the using block exits, including the
            // early returns.
            using (var statusHelper = new StatusBarMessageHelper(context, this,
                Message.Format("Deleting solution cell...")))
            {
                var response = Ui.MessageBox.Show(
                    UI.UIManager.Instance.MainWindow.Window,
                    Message.Format("This operation will destroy all solution data for this system."),
                    "MELMEDEX Workbench",
                    Ui.MessageBoxType.Message,
                    Ui.MessageBoxButtons.OKCancel);


                // Only OK and Cancel are offered, and Cancel stops before anything is looked up or
                // changed.
                if (response == Ui.DialogResult.Cancel)
                {
                    return;
                }


                DataContainerReference dataContainerReference = Addin.GetSolutionDataContainer(context.View, context.Project);



                if (dataContainerReference == null)
                {
                    return;
                }

                // Throws when the editor for this container is busy, which stops the deletion
                // before either component is removed.
                Core.Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context.CommandContext, dataContainerReference);

                IEnumerable<DataContainerReference> resultsContainerReferences = context.CommandContext.Project.GetContainersByType(StringConstants.szSimulationResultsContainerType);
                DataContainerReference resultsContainerReference = null;
                Core.Commands.DataSourceHelper dataSourceHelper = new Core.Commands.DataSourceHelper(context.CommandContext);
                // Every results container is checked, with no break, so if several have this
                // solution as source the last one wins. If none does, resultsContainerReference
                // stays null and no results component can match later.
                foreach (DataContainerReference candidateContainerReference in resultsContainerReferences)
                {
                    DataContainerReference solutionContainerReference = dataSourceHelper.GetSourceContainer(candidateContainerReference, StringConstants.szSimulationSolutionContainerType, false);
                    if (solutionContainerReference.Equals(dataContainerReference))
                    {
                        resultsContainerReference = candidateContainerReference;
                    }
                }

                UISelection<DataReference> uiSelection = context.View.GetSelection<DataReference>();
                DataReference componentReference = null;
                DataReference resultsComponentReference = null;
                // componentReference ends up as the last selected component whose DataContainer
                // property resolves to the solution container; if none matches it stays null.
                foreach (DataReference dataReference in uiSelection)
                {
                    if (dataReference.Type == StringConstants.szComponentType)
                    {
                        DataContainerReference containerReferenceResolved = DataModelHelper.GetProperty<DataContainerReference>(
                                                                                context.CommandContext,
                                                                                dataReference,
                                                                                SimulationStringConstants.szDataContainer);

                        if (containerReferenceResolved == dataContainerReference)
                        {
                            componentReference = dataReference;
                        }
                    }
                }

                DataContainerReference projectSchematicContainerReference = context.CommandContext.Project.GetStaticContainer(PS.CreateSchematicCommand.StaticID);
                IEnumerable<DataReference> systemDataReferences = Infra.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(
                                                                    context.CommandContext,
                                                                    projectSchematicContainerReference,
                                                                    Infra.Constants.szSystemType);
                DataReference systemDataReference = null;
                // Inside each system, a component equal to the selected one marks that system as
                // the owner, and any other component bound to the results container is taken as
                // the results component. The outer loop stops after the owner system's own
                // components have all been scanned.
                foreach (DataReference candidateSystemDataReference in systemDataReferences)
                {
                    IEnumerable<DataReference> componentReferences = DataModelHelper.GetProperty<IEnumerable<DataReference>>(
                                                                        context.CommandContext,
                                                                        candidateSystemDataReference,
                                                                        StringConstants.szComponents);
                    foreach (DataReference candidateComponentReference in componentReferences)
                    {
                        if (candidateComponentReference.Equals(componentReference))
                        {
                            systemDataReference = candidateSystemDataReference;
                        }
                        else
                        {
                            DataContainerReference containerReferenceResolved = DataModelHelper.GetProperty<DataContainerReference>(
                                                                                    context.CommandContext,
                                                                                    candidateComponentReference,
                                                                                    SimulationStringConstants.szDataContainer);

                            if (containerReferenceResolved == resultsContainerReference)
                            {
                                resultsComponentReference = candidateComponentReference;
                            }
                        }
                    }
                    if (systemDataReference != null)
                    {
                        break;
                    }
                }

                // The setup entity is looked up before the components are removed, while the
                // solution container is still attached to the project.
                DataReference simulationSetupEntityReference = dataSourceHelper.GetEntity(dataContainerReference, dataSourceHelper.GetSimulationSetupEntityType(dataContainerReference));
                if (resultsComponentReference != null)
                {
                    // The results component, when found, is removed first and synchronously, then
                    // the solution component from the same system.
                    PS.RemoveComponentFromProjectCommand.InvokeAndWait(context.CommandContext, resultsComponentReference, systemDataReference);
                }

                PS.RemoveComponentFromProjectCommand.InvokeAndWait(context.CommandContext, componentReference, systemDataReference);

                if (simulationSetupEntityReference != null)
                {
                    // Marks the remaining setup entity as setup-only after its solution has been
                    // removed, and only if an entity was found.
                    Core.Commands.SetIsSetupOnlyInvoker.InvokeAndWait(context.CommandContext, simulationSetupEntityReference, true);
                }
            }

            Core.Addin.StaticHelper._deletingSolutionCell = false;
        }

        /// <summary>
        /// Hides the item when no solution container is selected and disables it during a design
        /// point update or when the container has a coupled server. Otherwise it is shown only for
        /// a selected solution container whose analysis is neither shape optimization nor design
        /// assessment.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            var queryContext = guiInformation.QueryContext;
            DataContainerReference dataContainerReference = Addin.GetSolutionDataContainer(guiInformation.View, queryContext.Project);
            if (dataContainerReference == null)
            {
                guiInformation.Visible = false;
                return;
            }
            if (Core.Addin.IsRunningDesignPointUpdate(queryContext, dataContainerReference) ||
                Melmedex.ProjectSchematic.Queries.GetCoupledServerContainerQuery.InvokeAndWait(queryContext, dataContainerReference) != null)
            {
                // Only Enabled is cleared on this path; Visible keeps whatever state the context
                // already had.
                guiInformation.Enabled = false;
                return;
            }

            var isVisible = Addin.IsSimulationSolutionContainerSelected(guiInformation.View, queryContext.Project);
            bool isShapeOptimization = Addin.GetAnalysisType(
                                                guiInformation).Equals(StringConstants.szAnalysisTypeShapeOptimization);

            bool isDesignAssessment = Addin.GetAnalysisType(guiInformation).Equals(
                                            StringConstants.szAnalysisTypeDesignAssessment);

            guiInformation.Visible = isVisible && !isShapeOptimization && !isDesignAssessment;
        }

    }
}
