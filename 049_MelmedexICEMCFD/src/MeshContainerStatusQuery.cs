/*
 * Reports a mesh container's component state and a Quick Help key. Under a read lock it checks
 * whether the container's project file exists and, if so, whether downstream data is current. It
 * then adjusts the caller's default state and maps the result to a help key written to the State
 * output.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using System;
using System.Collections.Generic;

using System.IO;
using Melmedex.ProjectSchematic;

namespace Melmedex.ICEMCFD 
{
	[Query("MeshContainerStatus")]
	public class MeshContainerStatusQuery : IQuery
	{
		[Parameter]
		public DataContainerReference Container;

		[Parameter(IsOptional = true, IsReturnValue = true)]
		public Output<ComponentState> State;

        [Parameter(IsOptional = true)]
        public Dictionary<string, object> DefaultState;

		public void Execute(IQueryContext context)
		{
			bool missing = false, outOfDate = false;

            using (context.ContainerReadLock(Container))
            {
                IC ic = new IC();
                String project_file_name = ic.File(context, Container, "prj");
                // An empty file name and a file absent on disk both count as missing, and the
                // downstream check runs only when the file exists.
                if (string.IsNullOrEmpty(project_file_name) || !File.Exists(project_file_name))
                    missing = true;
                else
                    outOfDate = !ic.Downstream(context, Container);
            }

            // Starts from the caller's "State" entry, which must hold a ProjectSchematic.State
            // value.
            ProjectSchematic.State state = (ProjectSchematic.State)DefaultState["State"];
            // Kept for any state not matched by the chain below.
            string qhAcknowledge = "<p>Sorry, no Quick Help available for this state!</p>";

            // A missing project file turns every state into NeedsUpdate, except WaitingForInput.
            if (missing && state != ProjectSchematic.State.WaitingForInput)
                state = ProjectSchematic.State.NeedsUpdate;

            if (state == ProjectSchematic.State.LimitedWhileUpdating)
                qhAcknowledge = "wb2qh_icemunf";
            else if (state == ProjectSchematic.State.WaitingForInput)
                qhAcknowledge = "wb2qh_icemofd";
            else if (state == ProjectSchematic.State.NeedsUpdate)
                qhAcknowledge = "wb2qh_icemer";
            else if (state == ProjectSchematic.State.Limited || state == ProjectSchematic.State.UpToDate)
                qhAcknowledge = "wb2qh_iceminc";
            else if (state == ProjectSchematic.State.SolverInputChanged)
            {
                // SolverInputChanged with stale downstream data is shown as Limited; otherwise it
                // keeps its state with the up-to-date key.
                if (outOfDate)
                {
                    qhAcknowledge = "wb2qh_iceminc";
                    state = ProjectSchematic.State.Limited;
                }
                else
                    qhAcknowledge = "wb2qh_icemuptodate";
            }

            State.Set(new ComponentState(state, qhAcknowledge));
        }
	}
}
