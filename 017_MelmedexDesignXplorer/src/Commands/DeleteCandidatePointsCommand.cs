/*
 * Deletes candidate points from the evaluation container behind an optimization model, then
 * repairs that container's variation reference point. Execute resolves the container from Model
 * and builds a work list from Points. When Points gives no entries, the list instead holds every
 * "CandidatePoint" reference in the container, read under a read lock. Each "CandidatePoint"
 * reference that binds is detached and collected, and the collection is deleted in one call. A
 * reference point whose first entry is a candidate point is then cleared, and the default is set
 * or refreshed.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignXplorer.DataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.DesignXplorer.Commands
{
    [Command("DeleteCandidatePoints", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public partial class DeleteCandidatePointsCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Model, object Points)
        {
            DeleteCandidatePointsInvoker.InvokeAndWait(context, Model, Points);
        }

        /// <summary>
        /// Optimization model which holds the point entities to delete.
        /// </summary>
        [Parameter] public DataReference Model;

        /// <summary>
        /// DataReferences of the entities to delete.
        /// </summary>
        [Parameter(IsOptional = true)] public IEnumerable<DataReference> Points;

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

            // Copying into a fresh list lets a null or empty Points fall through to the
            // whole-container case below.
            List<DataReference> points = new List<DataReference>();
            if (Points != null)
            {
                points.AddRange(Points);
            }

            // An empty list means delete all candidate points, so passing [] removes every one in
            // the container.
            if (points.Count == 0)
            {
                ReadOnlyCollection<DataReference> dataReferences;
                // The lock covers only the query, and the returned collection is iterated after
                // release.
                using (context.ContainerReadLock(evaluationContainer.ContainerReference))
                {
                    dataReferences = context.Project.GetDataReferencesByType(evaluationContainer.ContainerReference, "CandidatePoint");
                }

                foreach (DataReference dataRef in dataReferences)
                {
                    points.Add(dataRef);
                }
            }

            if (points.Count > 0)
            {
                List<DataObject> dataObjects = new List<DataObject>(points.Count);

                foreach (DataReference pointRef in points)
                {
                    // Entries of other types are skipped without error, as are references for
                    // which TryBind returns null.
                    if (pointRef.Type == "CandidatePoint")
                    {
                        PointDataObject point = context.Project.TryBind<PointDataObject>(pointRef);
                        if (point != null)
                        {
                            point.DetachAll(context);
                            dataObjects.Add(point);
                        }
                    }
                }

                // Skipping the delete call when nothing bound avoids an empty batch.
                if (dataObjects.Count > 0)
                {
                    evaluationContainer.DeleteDataObjects(context, dataObjects);
                }
            }

            // This clears any candidate-point reference point, even one not in the deleted list,
            // before the default is set or refreshed.
            if (evaluationContainer.VariationReferencePoint != null &&
                evaluationContainer.VariationReferencePoint.First.Type == "CandidatePoint")
            {
                evaluationContainer.ClearVariationReferencePoint();
            }
            evaluationContainer.SetOrRefreshDefaultVariationReferencePoint(context);
        }
    }
}
