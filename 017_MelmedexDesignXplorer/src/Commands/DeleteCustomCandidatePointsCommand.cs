using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignXplorer.DataModel;
using System;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    ///  Deletes a list of <see cref="CustomCandidatePoint"/> entities.
    ///  </summary>
    ///  <example>
    ///  <para>
    ///  The following example shows how to delete existing <see cref="CustomCandidatePoint"/> entities from an optimization model.
    ///  </para>
    ///  <code>
    ///      container = system1.GetContainer(ComponentName="Optimization")
    ///      model = container.GetModel()
    ///      customCandidatePoint1 = model.GetCustomCandidatePoint(Name="CustomCandidatePoint 1")
    ///      customCandidatePoint2 = model.GetCustomCandidatePoint(Name="CustomCandidatePoint 2")
    ///      model.DeleteCustomCandidatePoints(CustomCandidatePoints=[customCandidatePoint1, customCandidatePoint2])
    ///  </code>
    ///  </example>
    ///  <param name="Model">
    ///  Optimization model which owns the entities to delete.
    ///  </param>
    ///  <param name="CustomCandidatePoints">
    ///  <see cref="CustomCandidatePoint"/> entities to delete.
    ///  </param>
    [Command("DeleteCustomCandidatePoints", Namespace = "Parameters")]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization",
                                                        "OptimizationModel",
                                                        "DeleteCustomCandidatePoints")]
    public partial class DeleteCustomCandidatePointsCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, object CustomCandidatePoints)
        {
            DeleteCustomCandidatePointsInvoker.InvokeAndWait(context, Model, CustomCandidatePoints);
        }

        [Parameter] public DataReference Model;

        [Parameter] public System.Collections.Generic.IEnumerable<DataReference> CustomCandidatePoints;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The context for command execution.</param>
        public void Execute(IFullContext context)
        {
            var evaluationContainer = Addin.GetEvaluationContainerObject(context, Model);
            if (evaluationContainer == null)
            {
                throw new ArgumentException(Melmedex.Core.Locale.Message.Format("EvaluationContainer is null for Model {0}", Model), "Model");
            }

            // Every reference is checked before anything is detached or deleted. One reference
            // from another container aborts the command with nothing changed.
            foreach (DataReference dataRef in CustomCandidatePoints)
            {
                if (dataRef.Container != evaluationContainer.ContainerReference)
                {
                    throw new ArgumentException(Melmedex.Core.Locale.Message.Format("CustomCandidatePoint {0} doesn't belong to the correct container.", dataRef.ToString()), "CustomCandidatePoints");
                }
            }

            System.Collections.Generic.List<DataObject> dataObjects = new System.Collections.Generic.List<DataObject>();
            foreach (DataReference dataRef in CustomCandidatePoints)
            {
                // References that no longer bind are skipped without error.
                CustomCandidatePointDataObject ccp = context.Project.TryBind<CustomCandidatePointDataObject>(dataRef);
                if (ccp != null)
                {
                    ccp.DetachAll(context);
                    dataObjects.Add(ccp);
                    // The reference point is cleared when its First is equal to this reference.
                    if (evaluationContainer.VariationReferencePoint != null &&
                        object.Equals(evaluationContainer.VariationReferencePoint.First, dataRef))
                    {
                        evaluationContainer.ClearVariationReferencePoint();
                    }
                }
            }

            // Nothing is deleted when no reference bound, yet the reference point and warnings
            // below are still refreshed.
            if (dataObjects.Count > 0)
            {
                evaluationContainer.DeleteDataObjects(context, dataObjects);
            }

            // This runs unconditionally and supplies a default when the reference point was
            // cleared above.
            evaluationContainer.SetOrRefreshDefaultVariationReferencePoint(context);

            // The model may be unset or may not bind. In either case the warning recheck is
            // skipped.
            if (null != evaluationContainer.Model)
            {
                ModelDataObject optimizationModel = context.Project.TryBind<ModelDataObject>(evaluationContainer.Model);
                if (optimizationModel != null)
                {
                    // After points are removed, only the GeneratedDataApproved warning reason is
                    // rechecked.
                    optimizationModel.State.CheckWarningReasons(WarningReasons.GeneratedDataApproved, null);
                }
            }
        }
    }

}
