// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>A copy of a design point, with its values, under the next free number.</summary>
    public static class DuplicateDesignPointCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference designPoint)
        {
            DesignPointEntity source = context.Project.Bind<DesignPointEntity>(designPoint);
            if (source.CurrentValues.Count == 0 && source == DesignPointEntity.Active(context.Project)) source.ReadValues(context.Project);
            DataObjectContainer parameters = ParameterEntity.Parameters(context.Project);
            var names = new HashSet<string>(parameters.GetDataObjectsByType<DesignPointEntity>().Select(d => d.Name));
            int number = 1;
            while (names.Contains("DP" + number)) number++;
            var copy = new DesignPointEntity("DP" + number, parameters);
            copy.CurrentValues = new Dictionary<DataReference, object>(source.CurrentValues);
            return copy.GetDataReference();
        }
    }

    /// <summary>Sets input parameters' values (expressions) in a design point, and in the project where it is the active one.</summary>
    public static class SetParametersInDesignPointCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference designPoint, Dictionary<DataReference, string> values)
        {
            DesignPointEntity point = context.Project.Bind<DesignPointEntity>(designPoint);
            foreach (var value in values) point.CurrentValues[value.Key] = value.Value;
            if (point == DesignPointEntity.Active(context.Project)) point.Activate(context.Project);
            point.IsUpToDate = false;
        }
    }

    public static class SetActiveDesignPointCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference designPoint)
        {
            context.Project.Bind<DesignPointEntity>(designPoint).Activate(context.Project);
        }
    }

    /// <summary>Deletes a design point other than the active one.</summary>
    public static class DeleteDesignPointCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference designPoint)
        {
            DesignPointEntity point = context.Project.Bind<DesignPointEntity>(designPoint);
            if (point == DesignPointEntity.Active(context.Project)) throw new InvalidOperationException("The active design point cannot be deleted.");
            ParameterEntity.Parameters(context.Project).Remove(point);
        }
    }

    public enum UpdateErrorBehavior
    {
        Stop,
        Continue,
        ContinueSilently
    }

    /// <summary>Updates design points one after the other: each is made active, the project's parameters are read back into
    /// it, and the point that was active before is active again at the end. The output is the background session the update
    /// goes on in: none, as this host updates them in the foreground.</summary>
    public class UpdateAllDesignPointsCommand
    {
        private List<DataReference> designPoints = new List<DataReference>();
        private UpdateErrorBehavior errorBehavior;

        public static UpdateAllDesignPointsCommand Create() { return new UpdateAllDesignPointsCommand(); }

        public UpdateAllDesignPointsCommand SetDesignPoints(IEnumerable<DataReference> points) { designPoints = points.ToList(); return this; }

        public UpdateAllDesignPointsCommand SetErrorBehavior(UpdateErrorBehavior behavior) { errorBehavior = behavior; return this; }

        public UpdateAllDesignPointsCommand SetCannotCompleteBehavior(UpdateErrorBehavior behavior) { return this; }

        public UpdateAllDesignPointsCommand SetReupdateInterrupted(bool reupdate) { return this; }

        public Output<DataReference> InvokeAsync(IProgressMonitor monitor, IProtectedContext context)
        {
            var output = new Output<DataReference>();
            DesignPointEntity previous = DesignPointEntity.Active(context.Project);
            foreach (DataReference reference in designPoints)
            {
                DesignPointEntity point = context.Project.Bind<DesignPointEntity>(reference);
                try
                {
                    point.Activate(context.Project);
                    point.ReadValues(context.Project);
                    point.IsUpToDate = true;
                    point.HasBeenSolved = true;
                }
                catch (Exception)
                {
                    if (errorBehavior == UpdateErrorBehavior.Stop) throw;
                }
            }
            previous.Activate(context.Project);
            output.Set(null);
            return output;
        }
    }
}
