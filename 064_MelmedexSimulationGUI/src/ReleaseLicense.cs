/*
 * Releases the license held by a running simulation connection whose job is pending, from the
 * context menu of a selected solution container. GuiItemCallBack starts with the item hidden and
 * disabled and turns it on only after each check passes in order. A solution container must be
 * found and a simulation solution container selected. The release preference must be "On Demand"
 * and the first component must be pending. A MechanicalModel entity and its SimulationConnection
 * must exist, and the connection must be running without its UI. Invoke resolves the same
 * container and MechanicalModel entity and passes that entity's container to the release command.
 */
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.ProjectSchematic.Queries;

using Trace = System.Diagnostics.Trace;

namespace Melmedex.Simulation.GUI
{

/// <summary>
/// The Release License GUI element.
/// </summary>
[GuiOperation("Release License", ImageName = "geometry", AllowNestedOperations = true)]
[Visibility(AttributeOptions.DisableAddinMechanical | AttributeOptions.DisableAddinTurbo)]
[Melmedex.UI.Attributes.ContextMenuEntry(Priority = 4.8f, IsDefault = true)]
public class ReleaseLicense : IGuiOperation, IGuiOperationContainer
{
    #region Public Members

    /// <summary>
    /// IGuiOperation member.
    /// </summary>
    /// <param name="context"></param>
    public void Invoke(GuiOperationContext context)
    {
        // Get selected system
        DataContainerReference solutionContainerRef =
        Addin.GetSolutionDataContainer(context.View, context.Project);
        if (solutionContainerRef == null)
        {
            return;
        }

        // Get simulation connection object from mechanical model of correct system
        DataSourceHelper dataSource = new DataSourceHelper(CurrentContext.AsCommandContext);
        // The lookup uses CurrentContext.AsCommandContext rather than the invocation's command
        // context.
        DataReference mechanicalModelRef =
            dataSource.GetEntity(solutionContainerRef, "MechanicalModel");

        if (mechanicalModelRef == null)
        {
            return;
        }

        // The command targets the container that owns the MechanicalModel entity, not the solution
        // container itself.
        Melmedex.Simulation.Core.Commands.ReleaseLicenseInvoker.InvokeAndWait(context.CommandContext, mechanicalModelRef.Container);
    }

    /// <summary>
    /// IGuiOperation member.
    /// </summary>
    /// <param name="guiInformation"></param>
    public void GuiItemCallBack(GuiInformationContext guiInformation)
    {
        guiInformation.Image = "mechanical";
        // Defaults to hidden and disabled so that every early return below leaves the item
        // unavailable.
        guiInformation.Visible = false;
        guiInformation.Enabled = false;

        IQueryContext queryContext = guiInformation.QueryContext;

        // Get the selected container.
        DataContainerReference dcr =
            Addin.GetSolutionDataContainer(guiInformation.View, guiInformation.QueryContext.Project);
        if (dcr == null)
        {
            return;
        }

        // Check if a sim' system is selected.
        bool isSystemSelected = Addin.IsSimulationSolutionContainerSelected(guiInformation.View, guiInformation.QueryContext.Project);
        if (!isSystemSelected)
        {
            return;
        }

        // check release license preference
        string pref = Core.Addin.GetPreferenceForReleasingLicenseForPendingJobs();
        // Exact, case-sensitive string comparison; any other preference value, null included,
        // hides the item.
        if(pref != "On Demand")
        {
            return;
        }

        // Check is component is in state Pending.
        bool inPending = IsInPending(queryContext, dcr);
        if (!inPending)
        {
            return;
        }

        DataSourceHelper dataSource = new DataSourceHelper(CurrentContext.AsCommandContext);
        DataReference mechanicalModelRef = dataSource.GetEntity(dcr, "MechanicalModel");
        if (mechanicalModelRef == null)
        {
            return;
        }

        // Check License still claimed.
        DataReference simulationConnectionRef = dataSource.GetEntity(mechanicalModelRef.Container, "SimulationConnection");
        if (simulationConnectionRef == null)
        {
            return;
        }

        // Check if simulation is running
        SimulationConnection simulationConnection = Core.Addin.GetSimulationConnectionObject(queryContext, simulationConnectionRef);
        if (simulationConnection == null)
        {
            return;
        }
        // Both connection checks together show the item only while the solver runs with no UI
        // attached.
        if (!simulationConnection.IsRunning())
        {
            return;
        }
        if (simulationConnection.IsRunningUI())
        {
            return;
        }

        guiInformation.Visible = true;
        guiInformation.Enabled = true;
    }
    #endregion

    /// <summary>
    /// Only the first component of the container is checked; a null or empty component list gives
    /// false.
    /// </summary>
    private static bool IsInPending(IQueryContext context, DataContainerReference containerRef)
    {
        var components = GetComponentsForContainerQuery.InvokeAndWait(context, containerRef, true);
        return components != null &&
               components.Count > 0 &&
               IsComponentPendingQuery.InvokeAndWait(context, components[0]);
    }
}
}
