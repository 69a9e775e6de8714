namespace Melmedex.DesignModeler.Core.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.DesignModeler.Core.DataModel;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;

    /// <summary>
    /// The Geometry cell's state, from its geometry's object state: up to date, refresh or update
    /// required, attention required, or unfulfilled while it has no geometry.
    /// </summary>
    [Query("DesignModelerGeomDataStatusQuery", Namespace = "DesignModeler", Exposure = ExposureLevel.Private)]
    public class DesignModelerGeomDataStatusQuery : IQuery
    {
        /// <summary>The Geometry container</summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>The state the schematic holds for the cell</summary>
        [Parameter(IsOptional = true)]
        public Dictionary<string, object> DefaultState;

        /// <summary>The cell's state</summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        public void Execute(IQueryContext context)
        {
            DataReference geometryRef = Addin.GetDataReferenceFromContainer(context, Container, "Geometry");
            if (geometryRef == null)
            {
                Output.SetIfNotNull(State, new ComponentState(Melmedex.ProjectSchematic.State.Unfulfilled, ""));
                return;
            }
            GeometryDataObject geometry = context.Project.Bind<GeometryDataObject>(geometryRef);
            State state;
            switch (Addin.ConvertIntObjectState2EnumState(geometry.ObjectState))
            {
                case Melmedex.ProjectSchematic.State.eUpToDate:
                    state = string.IsNullOrEmpty(geometry.GeometryFilePath) && !geometry.IsRunning
                        ? Melmedex.ProjectSchematic.State.Unfulfilled : Melmedex.ProjectSchematic.State.UpToDate;
                    break;
                case Melmedex.ProjectSchematic.State.eUpstreamDataChanged:
                    state = Melmedex.ProjectSchematic.State.RefreshRequired;
                    break;
                case Melmedex.ProjectSchematic.State.eAttentionRequired:
                case Melmedex.ProjectSchematic.State.eNeedsAttention:
                    // A new geometry's state (5) stays once a file is attached (the attach sets a state outside these):
                    // with a geometry the cell is to be updated.
                    state = string.IsNullOrEmpty(geometry.GeometryFilePath) && !geometry.IsRunning ? Melmedex.ProjectSchematic.State.Attention
                        : Melmedex.ProjectSchematic.State.NotUpToDate;
                    break;
                case Melmedex.ProjectSchematic.State.eUpdateFailure:
                    state = Melmedex.ProjectSchematic.State.Error;
                    break;
                case Melmedex.ProjectSchematic.State.ePending:
                case Melmedex.ProjectSchematic.State.eStalePending:
                    state = Melmedex.ProjectSchematic.State.Pending;
                    break;
                default:
                    state = Melmedex.ProjectSchematic.State.NotUpToDate;
                    break;
            }
            Output.SetIfNotNull(State, new ComponentState(state, ""));
        }

        /// <summary>Runs the query through the host, as its generated invoker does.</summary>
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            return DesignModelerGeomDataStatusQueryInvoker.InvokeAndWait(context, Container);
        }
    }
}
