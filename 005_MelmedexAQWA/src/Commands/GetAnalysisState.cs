using System.Collections.Generic;
using Melviren.AQWA.RemoteItf;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.AQWA.Commands.HelperClasses;

using Melmedex.Core.CommandDoc;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Units;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Get the current state of the Solution component
    /// </summary>
    [CommandDocAttribute(EntryId = 2424)]
    [Query("GetAnalysisState", Namespace = "AQWA")]
    
    public class GetAnalysisState : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        /// <summary>Solution state.</summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        [Parameter(IsOptional = true)]
        public Dictionary<string, object> DefaultState;

        public void Execute(IQueryContext context)
        {
            // DefaultState is optional; when it is omitted or has no "State" key the type's default
            // is used. A supplied value must be a State.
            State defState = default(State);
            object stateValue;
            if (DefaultState != null && DefaultState.TryGetValue("State", out stateValue))
                defState = (State)stateValue;
            DataReference dr = ContainerHelper.GetAnalysisObjectDataReference(context, Container);
            // The state is only computed when the caller asked for the return value, which saves
            // the lookup work otherwise.
            if (State != null)
            {
                var compState = StateHelper.ComputeComponentState(context,dr, defState);
                // The quick-help topic is chosen from the container's base name together with the
                // computed state.
                string quickHelpId = CoreAddin.SystemHandler.GetQuickHelpId(Container.BaseName, compState);
                State.SetIfNotNull(new ComponentState(compState, quickHelpId));
            }
        }
    }
}
