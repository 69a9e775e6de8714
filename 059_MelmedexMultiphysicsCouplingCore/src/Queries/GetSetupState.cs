using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    /// <summary>
    /// Used to tell the framework what the current state of the component is. This can be used to override the framework supplied state in special circumstances.
    /// </summary>
    [Query("GetSetupStatus", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Public)]
    public class GetSetupState : IQuery
    {
        [Parameter(DocString = "The container the query will operate on")]
        public DataContainerReference Container;

        [Parameter(DocString = "Upon completion of the query, the new state of the cell",
            IsOptional = true,
            IsReturnValue = true)]
        public Output<ComponentState> State;

        [Parameter(DocString = "The state of the cell currently known by the project schematic",
            IsOptional = true)]
        public Dictionary<string, object> DefaultState;

        public void Execute(IQueryContext context)
        {
            // DefaultState must hold a "State" entry of type State; a missing key or null
            // dictionary throws even though the parameter is optional.
            State iState = (State)DefaultState["State"];

            // if the env variable WB_SYSTEMCOUPLING_NO_UI is set, assume MBD is trying to perform the system of systems
            // where Workbench is invoked from the command line and has no UI at all.
            string noUiEnv = System.Environment.GetEnvironmentVariable("WB_SYSTEMCOUPLING_NO_UI", System.EnvironmentVariableTarget.User);
            // Checks run unless the user-level variable equals 1; any other integer leaves them
            // on, and a non-integer value makes int.Parse throw, so the query fails.
            if (string.IsNullOrEmpty(noUiEnv) == true ||
              int.Parse(noUiEnv, System.Globalization.CultureInfo.InvariantCulture) != 1)
            {
                // We only bother to get an up-to-date state if the current state is unknown to the system
                // For example, if Workbench hasn't had a chance to update our component, it will still think
                // we're Refreshed, even if the wizard editor has added a new connector (ie. our setup is
                // really now only Update Required)
                if (iState == Melmedex.ProjectSchematic.State.Refreshed ||
                    iState == Melmedex.ProjectSchematic.State.Unknown ||
                    iState == Melmedex.ProjectSchematic.State.Unfulfilled)
                {
                    // The read lock is held only while the setup is re-validated, so the container
                    // cannot change mid-check.
                    using (context.ContainerReadLock(Container))
                    {
                        // The validated result replaces the schematic's state, including turning
                        // Refreshed into a less complete state.
                        iState = Utilities.ValidateSetup(Container);
                    }
                }
            }

            // The quick-help id is chosen from the final state, so it reflects any re-validation
            // above.
            ComponentState componentState = new ComponentState(iState, Addin.GetQuickHelperId(Container.BaseName, iState));

            // Only the NotUpdatable state gets the guidance message pointing to the validation
            // failure details.
            if (iState == Melmedex.ProjectSchematic.State.NotUpdatable)
            {
                string extraMessage = Melmedex.Core.Locale.Message.Format("Edit the System Coupling Setup cell, then right-click on any ? in the Outline tree, and select \"Display Validation Failure\" for more details.");
                componentState.ExtraMessageForNotUpdatableError = extraMessage;
            }
            // Nothing is written when the caller did not request the optional State output.
            Output.SetIfNotNull(State, componentState);
        }
    }
}
