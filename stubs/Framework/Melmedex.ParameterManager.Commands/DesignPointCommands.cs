// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Expressions;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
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
            point.StateOfParameters = DesignPointState.NeedsUpdate;
            // Each of its parameters is in that state (017 reads a parameter's state with its value).
            foreach (DataReference parameter in point.CurrentValues.Keys) point.ParameterStatus[parameter] = point.StateOfParameters;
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

    /// <summary>Updates design points one after the other: each is made active, an output parameter given as an expression of
    /// the inputs (by their names) takes its value, the project's parameters are read back into it, up to date (else failed,
    /// with the error), and the point that was active before is active again at the end. Components are not updated. The
    /// output is the background session the update goes on in: none, as this host updates them in the foreground.</summary>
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
                    EvaluateOutputExpressions(context.Project);
                    point.ReadValues(context.Project);
                    point.IsUpToDate = true;
                    point.HasBeenSolved = true;
                    point.StateOfParameters = DesignPointState.UpToDate;
                    foreach (DataReference parameter in point.CurrentValues.Keys) point.ParameterStatus[parameter] = DesignPointState.UpToDate;
                    point.ErrorsOnLastUpdate.Clear();
                }
                catch (Exception e)
                {
                    point.StateOfParameters = DesignPointState.Failed;
                    point.ErrorsOnLastUpdate[reference] = e.Message;
                    if (errorBehavior == UpdateErrorBehavior.Stop) throw;
                }
            }
            previous.Activate(context.Project);
            output.Set(null);
            return output;
        }

        private static void EvaluateOutputExpressions(Project project)
        {
            var parameters = ParameterEntity.Parameters(project).GetDataObjectsByType<ParameterEntity>().ToList();
            var inputs = new Dictionary<string, object>();
            foreach (ParameterEntity input in parameters.Where(p => !p.IsOutput))
            {
                object value = ParameterValues.Get(project, input);
                inputs[input.Description] = value is Quantity ? ((Quantity)value).Value : Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            foreach (ParameterEntity output in parameters.Where(p => p.IsOutput && !string.IsNullOrEmpty(p.Expression)))
                ParameterValues.Set(project, output, Convert.ToString(new ExpressionEvaluator().Evaluate(output.Expression, inputs), CultureInfo.InvariantCulture));
        }
    }
}
