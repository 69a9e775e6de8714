/*
 * Works out the schematic state of a Fluent cell from its kind: setup, solution or meshing
 * (TGrid). Execute and InvokeAndWait both go through Of, which tests the kinds in that order and
 * takes the first one that matches. For a solution, Of calls itself on the cell's setup, so a
 * solution can never be up to date while its setup is not.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Commands;
using Melmedex.Fluent.Data;
using Melmedex.ProjectSchematic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Fluent.Query
{
    /// <summary>The state of a Fluent cell: a setup without a case is unfulfilled, with one up to date; a solution follows its setup, then its solution's status; a meshing cell is up to date once it has a mesh.</summary>
    [Query("GetContainerState", Namespace = "Fluent")]
    public class GetContainerState : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<State> ContainerState;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(ContainerState, Of(context, Container));
        }

        /// <summary>
        /// Runs the query through the context and blocks on Wait, so the caller gets the state
        /// synchronously; Execute fills the new Output, and the state is then read from it.
        /// </summary>
        public static State InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetContainerState query = new GetContainerState { Container = Container, ContainerState = new Output<State>() };
            context.InvokeAsync(query).Wait();
            return query.ContainerState.Get();
        }

        internal static State Of(IQueryContext context, DataContainerReference container)
        {
            if (Utilities.IsFluentSetupContainer(container, context))
            {
                return string.IsNullOrEmpty(Utilities.GetFluentSetupObject(container, context).CaseFile) ? State.Unfulfilled : State.UpToDate;
            }
            if (Utilities.IsFluentSolutionContainer(container, context))
            {
                DataContainerReference setup = Utilities.GetSetupContainer(context, container);
                // A missing setup, or a setup that is not UpToDate, makes the solution Unfulfilled
                // whatever its own status. For example, a setup with an empty CaseFile makes the
                // solution Unfulfilled even if its SolutionStatus is UpToDate.
                if (setup == null || Of(context, setup) != State.UpToDate) return State.Unfulfilled;
                switch (Utilities.GetFluentSolutionStatus(container, context))
                {
                    case SolutionStatus.UpToDate: return State.UpToDate;
                    case SolutionStatus.Interrupted: return State.Interrupted;
                    // Every SolutionStatus other than UpToDate or Interrupted maps to
                    // UpdateRequired.
                    default: return State.UpdateRequired;
                }
            }
            if (Utilities.IsFluentTGridContainer(container, context))
            {
                return Utilities.GetFluentTGridObject(container, context).TGridMesh == null ? State.Unfulfilled : State.UpToDate;
            }
            // Reached for any container that is none of the three Fluent kinds, so callers must
            // pass only Fluent cells.
            throw new ArgumentException("Not a Fluent cell: " + container, "container");
        }
    }
}
