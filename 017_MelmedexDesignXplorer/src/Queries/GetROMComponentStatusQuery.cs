/*
 * Reports a container's component state and quick-help message. It starts from UpdateRequired or a
 * caller-supplied default, forces Dirty with an import prompt when the container has no ROModel
 * data reference, and replaces the message with a fixed help id whenever the resulting state is
 * UpToDate.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Queries;
using SchematicState = Melmedex.ProjectSchematic.State;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Return the status of the container.
    /// </summary>
    [Query("GetROMComponentStatus", Namespace = "Parameters", Exposure = ExposureLevel.Internal)]
    public class GetROMComponentStatusQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional=true)]
        public Dictionary<string, object> DefaultState;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        public void Execute(IQueryContext context)
        {
            SchematicState defaultState = SchematicState.UpdateRequired;
            string message = string.Empty;

            if (DefaultState != null)
            {
                // When DefaultState is given, it must hold a "State" key and a
                // "ComponentQuickHelpId" key of these types, or the lookup or cast throws.
                defaultState = (SchematicState)DefaultState["State"];
                message = (string)DefaultState["ComponentQuickHelpId"];
            }

            // The read lock covers only the data-reference lookup.
            using (context.ContainerReadLock(Container))
            {
                var tables = context.Project.GetDataReferencesByType(Container, "ROModel");
                if (tables.Count < 1)
                {
                    // A missing ROModel overrides any supplied default, so the UpToDate branch
                    // below never runs in this case.
                    defaultState = SchematicState.Dirty;
                    message = "You need to import a DesignXplorer Reduced Order Model database.";
                }
            }

            if (defaultState == SchematicState.UpToDate)
            {
                message = "wb2qh_uptodate";
            }

            State.SetIfNotNull(new ComponentState(defaultState, message));
        }
    }
}
