/*
 * Runs entity updates through a single queue. Each call to Update enqueues the entity with its own
 * callback context, and only the call that finds no drain in progress processes the queue,
 * including items that other calls add meanwhile. Each dequeued item is dispatched by its entity
 * type to a response point evaluation, a candidate point update, a statistics, fit-quality or
 * chart update, or to UpdateParametricTable. That method picks evaluation settings from the
 * model's nature, its solve status and which of the model's tables the entity is, then writes them
 * onto the model's main evaluation object and runs it. The queue and the running flag share one
 * lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    public class EvaluationHelper : IEvaluationUpdater
    {
        /// <summary>
        /// True while one Update call is draining the queue; it is read and written only under
        /// _locker, and cleared either when the queue is found empty or when processing throws.
        /// </summary>
        private bool _isRunning;

        private bool IsRunning
        {
            get { lock (_locker) return _isRunning; }
            set { lock (_locker) _isRunning = value; }
        }

        private void PushObject(ObjectToUpdate toupdate)
        {
            lock (_locker)
                _objects.Enqueue(toupdate);
        }

        private ObjectToUpdate PopObject()
        {
            lock (_locker)
                return _objects.Dequeue();
        }

        private bool HasObjectToUpdate
        {
            get { lock (_locker) return _objects.Count > 0; }
        }

        /// <summary>
        /// Returns true if an item is queued; otherwise it clears the running flag in the same
        /// locked step, so a concurrent Update that enqueues afterwards sees the flag cleared and
        /// starts its own drain instead of leaving its item stranded.
        /// </summary>
        private bool HasObjectToUpdateOrStop()
        {
            lock (_locker)
            {
                if (_objects.Count > 0)
                    return true;
                _isRunning = false;
                return false;
            }
        }

        /// <summary>
        /// Enqueues the entity, then returns at once if a drain is already in progress. The
        /// draining call processes every item, including ones queued while it runs, so an Update
        /// that arrives during a drain, from any thread, only adds to the queue and returns.
        /// </summary>
        public void Update(IFullContext inContext, DataReference inModel, DataReference inEntity, List<string> inPropsModified)
        {
            // A null context is an error, but a null entity is ignored and nothing is queued.
            if (inContext == null)
            {
                throw new InvalidOperationException();
            }
            if (inEntity == null)
            {
                return;
            }
            // Each item gets its own callback context, which the item owns and disposes after it
            // is processed.
            PushObject(new ObjectToUpdate(inContext.CreateCallbackContext(), inModel, inEntity, inPropsModified));
            // The check and the assignment are one locked step, so only one of two callers
            // arriving together drains the queue.
            lock (_locker)
            {
                if (_isRunning)
                    return;
                _isRunning = true;
            }
            try
            {
                while (HasObjectToUpdateOrStop())
                {
                    // Disposing the item at the end of each pass releases its callback context
                    // even when the dispatch throws.
                    using (var objectToUpdate = PopObject())
                    {
                        DataReference entity = objectToUpdate.Entity;
                        DataReference model = objectToUpdate.Model;
                        TraceWriter.WriteLine("### UPDATE for " + entity);
                        IFullContext context = objectToUpdate.Context;
                        // Only the ResponsePoint and ParametricTable branches use this binding, to
                        // skip entities that are not out of date.
                        var updatable = context.Project.TryBind<IUpdatableEntity>(entity);
                        // Dispatch is by the entity's type name; any type not listed falls through
                        // to the chart branch, which does nothing if the entity does not bind as a
                        // chart.
                        if (entity.Type == "ResponsePoint")
                        {
                            if (updatable.GetIsOutOfDate())
                            {
                                // The model's shared MainEvaluation object is cleared and refilled
                                // with a main evaluation of this point that returns a double; the
                                // properties are written under the evaluation container's write
                                // lock.
                                DXEvaluationDataObject evalObj = Addin.GetEvaluationObject(context, model, "MainEvaluation");
                                evalObj.Clear();
                                Dictionary<string, object> props = new Dictionary<string, object>(3);
                                props.Add("EvaluationType", enumEvaluatorAddlFlag.MainEval);
                                props.Add("ReturnType", enumEvaluatorReturnType.double_t);
                                props.Add("InputData", entity);

                                using (context.ContainerWriteLock(evalObj.Container.ContainerReference))
                                {
                                    context.Project.SetProperties(evalObj.GetDataReference(), props);
                                }
                                // The evaluation runs only if the availability query agrees;
                                // otherwise the settings stay written but unused.
                                if (CanRunEvaluationQuery.InvokeAndWait(context, evalObj.GetDataReference()))
                                    RunEvaluationCommand.InvokeAndWait(context, evalObj.GetDataReference());
                            }
                        }
                        else if (entity.Type == "CustomCandidatePoint")
                        {
                            // Candidate points are always updated from the response surface, with
                            // no out-of-date check.
                            UpdatePointCommand.InvokeAndWait(context, entity, OutputSource.ResponseSurface);
                        }
                        else if (entity.Type == "ParametricTable")
                        {
                            if (updatable.GetIsOutOfDate())
                                UpdateParametricTable(context, model, entity);
                        }
                        else if (entity.Type == "ParameterStatistics")
                        {
                            var dataObject = context.Project.TryBind<ParameterStatisticsDataObject>(entity);
                            if (dataObject != null) dataObject.Update(context);
                        }
                        else if (entity.Type == "GoodnessOfFit")
                        {
                            var dataObject = context.Project.TryBind<GoodnessOfFitDataObject>(entity);
                            if (dataObject != null) dataObject.Update(context);
                        }
                        else
                        {
                            // Chart updates receive the list of modified property names passed to
                            // Update; the other branches ignore it.
                            var dataObject = context.Project.TryBind<BaseChartDataObject>(entity);
                            if (dataObject != null)
                                UpdateChartCommand.InvokeAndWait(context, entity, objectToUpdate.Properties, false);
                        }
                    }
                }
            }
            catch
            {
                // Clearing the flag before rethrowing lets the next Update drain whatever is still
                // queued; the failed item has already been dequeued and is not retried.
                IsRunning = false;
                throw;
            }
        }

        /// <summary>
        /// Chooses evaluation settings for one parametric table of the model and runs them. It
        /// returns without evaluating when the table, container, model or data objects are missing,
        /// not initialized or no longer alive, or when no rule below matches the table.
        /// </summary>
        private static void UpdateParametricTable(IFullContext context, DataReference model, DataReference paramTableEntity)
        {
            var evalContainer = Addin.GetEvaluationContainerObject(context, model);

            if (paramTableEntity == null || evalContainer == null || !evalContainer.IsInitializedForEvaluation)
                return;
            if (!paramTableEntity.IsAlive || !model.IsAlive)
                return;
            var pTable = context.Project.TryBind<ParametricTableDataObject>(paramTableEntity);
            if (pTable == null)
                return;

            var modelDo = context.Project.TryBind<ModelDataObject>(model);
            if (modelDo == null) return;

            // Nature selects the branch below, while solve status gates the tables that need a
            // fitted model.
            enumMMSolveStatus solveStatus = modelDo.SolveStatus;
            enumMetaModelNature nature = modelDo.Nature;

            // The main evaluation object is cleared once the guards pass, even when no settings
            // are found and nothing runs.
            DXEvaluationDataObject evalObj = Addin.GetEvaluationObject(context, model, "MainEvaluation");
            evalObj.Clear();

            // Branches add settings only for a table they recognize; an empty dictionary at the
            // end means nothing is evaluated.
            Dictionary<string, object> props = new Dictionary<string, object>(4);
            // Design points table with direct evaluation
            if (nature == enumMetaModelNature.MNDirectOptimization)
            {
                DataReference designPointTable = Addin.GetDesignPointsTable(context, model, evalContainer);
                // Any other table of a direct optimization model gets no settings.
                if (paramTableEntity == designPointTable)
                {
                    props.Add("EvaluationType", enumEvaluatorAddlFlag.DOE);
                    props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                    props.Add("InputData", paramTableEntity);
                }
            }
            // Design points update for doe table
            else if (nature == enumMetaModelNature.MNStandard)
            {
                // All five tables are looked up up front, and the entity is compared against each
                // in turn. Design, response and verification point tables are evaluated regardless
                // of solve status.
                DataReference designPointTable = Addin.GetDesignPointsTable(context, model, evalContainer);
                DataReference responsePointTable = Addin.GetParametricTable(context, model, "ResponsePoints", evalContainer);
                DataReference minDesignPointTable = Addin.GetParametricTable(context, model, "MinDesignPoints", evalContainer);
                DataReference maxDesignPointTable = Addin.GetParametricTable(context, model, "MaxDesignPoints", evalContainer);
                DataReference verificationPointTable = Addin.GetParametricTable(context, model, "VerificationPoints", evalContainer);

                if (paramTableEntity == designPointTable)
                {
                    props.Add("EvaluationType", enumEvaluatorAddlFlag.DOE);
                    props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                    props.Add("InputData", paramTableEntity);
                }
                else if (paramTableEntity == responsePointTable)
                {
                    props.Add("EvaluationType", enumEvaluatorAddlFlag.Verification);
                    props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                    props.Add("InputData", paramTableEntity);
                }
                else if (paramTableEntity == verificationPointTable)
                {
                    props.Add("EvaluationType", enumEvaluatorAddlFlag.ResidualVectorsOnVPs);
                    props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                    props.Add("InputData", paramTableEntity);
                }
                else if (solveStatus == enumMMSolveStatus.Completed || solveStatus == enumMMSolveStatus.CompletedWithException)
                {
                    // The fit-quality objects are looked up from the container that holds the
                    // table itself and enumerated under its read lock; the first object owning
                    // this table supplies itself as input and the table as output.
                    var evalContainerObj =
                        context.Project.GetContainerObject(paramTableEntity.Container, "DesignXplorer_MagicKey") as EvaluationContainer;
                    using (context.ContainerReadLock(evalContainerObj.ContainerReference))
                    {
                        foreach (DataReference reference in context.Project.GetDataReferencesByType(evalContainerObj.ContainerReference, "GoodnessOfFit"))
                        {
                            GoodnessOfFitDataObject goFit = context.Project.Bind<GoodnessOfFitDataObject>(reference);
                            if (goFit.GOFTable == paramTableEntity)
                            {
                                props.Add("ReturnType", enumEvaluatorReturnType.double_t);
                                props.Add("EvaluationType", enumEvaluatorAddlFlag.GOF_ResidualVectorsOnDPs);
                                props.Add("InputData", reference);
                                props.Add("OutputData", paramTableEntity);
                                break;
                            }
                            if (goFit.VPGOFTable == paramTableEntity)
                            {
                                props.Add("ReturnType", enumEvaluatorReturnType.double_t);
                                props.Add("EvaluationType", enumEvaluatorAddlFlag.GVF_ResidualVectorsOnVPs);
                                props.Add("InputData", reference);
                                props.Add("OutputData", paramTableEntity);
                                break;
                            }
                            if (goFit.CVGOFTable == paramTableEntity)
                            {
                                props.Add("ReturnType", enumEvaluatorReturnType.double_t);
                                props.Add("EvaluationType", enumEvaluatorAddlFlag.UploadUserPts_ResidualVectorsOnVPs);
                                props.Add("InputData", reference);
                                props.Add("OutputData", paramTableEntity);
                                break;
                            }
                        }
                    }

                    // The min/max search lookup runs even after a fit-quality match. With no
                    // search object the min and max tables are not evaluated.
                    DataReference msDO;
                    // The first MinMaxSearch object in the model's container decides whether the
                    // min and max tables are evaluated, and only while its Enabled property is
                    // true.
                    using (context.ContainerReadLock(model.Container))
                    {
                        msDO = context.Project.GetDataReferencesByType(model.Container, "MinMaxSearch").FirstOrDefault();
                    }
                    if (msDO != null)
                    using (context.ContainerReadLock(model.Container))
                    {
                        if ((bool)context.Project.GetProperty(msDO, "Enabled"))
                        {
                            if (paramTableEntity == minDesignPointTable)
                            {
                                props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                                props.Add("EvaluationType", enumEvaluatorAddlFlag.MinSearch);
                                props.Add("InputData", paramTableEntity);
                            }
                            else if (paramTableEntity == maxDesignPointTable)
                            {
                                props.Add("EvaluationType", enumEvaluatorAddlFlag.MaxSearch);
                                props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                                props.Add("InputData", paramTableEntity);
                            }
                        }
                    }
                }
            }
            // Design points table with RBF ROM
            else if (nature == enumMetaModelNature.RBF)
            {
                // For RBF models the raw data table is evaluated as a design of experiments at any
                // solve status, and the design points table is evaluated only after a completed
                // solve.
                DataReference rawDataTable = Addin.GetParametricTable(context, model, "RawDataTable", evalContainer);
                if (paramTableEntity == rawDataTable)
                {
                    props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                    props.Add("EvaluationType", enumEvaluatorAddlFlag.DOE);
                    props.Add("InputData", paramTableEntity);
                }
                else if (solveStatus == enumMMSolveStatus.Completed || solveStatus == enumMMSolveStatus.CompletedWithException)
                {
                    DataReference designPointTable = Addin.GetDesignPointsTable(context, model, evalContainer);

                    if (paramTableEntity == designPointTable)
                    {
                        props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                        props.Add("EvaluationType", enumEvaluatorAddlFlag.Evaluation);
                        props.Add("InputData", paramTableEntity);
                    }
                }
            }
            // ROM with advanced settings
            else if (nature == enumMetaModelNature.MNRomGeneral)
            {
                // The correlation, determination, major and minor input tables need a completed
                // solve; the design points table is evaluated as a design of experiments at any
                // status.
                DataReference designPointsTable = Addin.GetParametricTable(context, model, "DesignPoints", evalContainer);
                DataReference correlationMatrix = Addin.GetParametricTable(context, model, "CorrelationMatrix", evalContainer);
                DataReference determinationMatrix = Addin.GetParametricTable(context, model, "DeterminationMatrix", evalContainer);
                DataReference majorTable = Addin.GetParametricTable(context, model, "MajorInputParametersTable", evalContainer);
                DataReference minorTable = Addin.GetParametricTable(context, model, "MinorInputParametersTable", evalContainer);

                if (paramTableEntity == correlationMatrix)
                {
                    if (solveStatus == enumMMSolveStatus.Completed || solveStatus == enumMMSolveStatus.CompletedWithException)
                    {
                        props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                        props.Add("EvaluationType", enumEvaluatorAddlFlag.ResponseCorrelationSensitivity);
                        props.Add("InputData", paramTableEntity);
                    }
                }
                else if (paramTableEntity == determinationMatrix)
                {
                    if (solveStatus == enumMMSolveStatus.Completed || solveStatus == enumMMSolveStatus.CompletedWithException)
                    {
                        props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                        props.Add("EvaluationType", enumEvaluatorAddlFlag.GOF_ResidualVectorsOnDPs);
                        props.Add("InputData", paramTableEntity);
                    }
                }
                else if (paramTableEntity == majorTable)
                {
                    if (solveStatus == enumMMSolveStatus.Completed || solveStatus == enumMMSolveStatus.CompletedWithException)
                    {
                        props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                        props.Add("EvaluationType", enumEvaluatorAddlFlag.MajorInputParameters);
                        props.Add("InputData", paramTableEntity);
                    }
                }
                else if (paramTableEntity == minorTable)
                {
                    if (solveStatus == enumMMSolveStatus.Completed || solveStatus == enumMMSolveStatus.CompletedWithException)
                    {
                        props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                        props.Add("EvaluationType", enumEvaluatorAddlFlag.MinorInputParameters);
                        props.Add("InputData", paramTableEntity);
                    }
                }
                else if (paramTableEntity == designPointsTable)
                {
                    props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                    props.Add("EvaluationType", enumEvaluatorAddlFlag.DOE);
                    props.Add("InputData", paramTableEntity);
                }
            }
            else if (nature == enumMetaModelNature.WNStat)
            {
                // Probability tables are matched against each parameter statistics object in the
                // evaluation container, under its read lock; here only a solve status of Completed
                // qualifies, not CompletedWithException.
                using (context.ContainerReadLock(evalContainer.ContainerReference))
                {
                    foreach (DataReference reference in context.Project.GetDataReferencesByType(evalContainer.ContainerReference, "ParameterStatistics"))
                    {
                        ParameterStatisticsDataObject statsDO = context.Project.Bind<ParameterStatisticsDataObject>(reference);
                        // On a match, the statistics object's parameter ID is sent along as the
                        // output parameter; if that parameter does not bind, the loop stops with
                        // no settings, so nothing is evaluated.
                        if (statsDO.ProbabilityTable == paramTableEntity && solveStatus == enumMMSolveStatus.Completed)
                        {
                            //  invalid output parameter
                            var param = context.Project.TryBind<IParameterItf>(statsDO.Parameter);
                            if (param == null)
                                break;
                            string parameterID = param.ID;

                            props.Add("OutputParameterID", parameterID);
                            props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                            props.Add("EvaluationType", enumEvaluatorAddlFlag.CandidatePoint_Probability);

                            props.Add("InputData", paramTableEntity);
                            break;
                        }

                        // Same as above for the inverse probability table, with the inverse
                        // probability evaluation type.
                        if (statsDO.InvProbabilityTable == paramTableEntity && solveStatus == enumMMSolveStatus.Completed)
                        {
                            //  invalid output parameter
                            var param = context.Project.TryBind<IParameterItf>(statsDO.Parameter);
                            if (param == null)
                                break;
                            string parameterID = param.ID;

                            props.Add("OutputParameterID", parameterID);
                            props.Add("ReturnType", enumEvaluatorReturnType.VECTOR_TABLE);
                            props.Add("EvaluationType", enumEvaluatorAddlFlag.CandidatePoint_InverseProbability);

                            props.Add("InputData", paramTableEntity);
                            break;
                        }
                    }
                }
            }
            // Settings are written under the evaluation container's write lock, then run. Unlike
            // the response point path, this path does not first ask the availability query.
            if (props.Count > 0)
            {
                using (context.ContainerWriteLock(evalObj.Container.ContainerReference))
                {
                    context.Project.SetProperties(evalObj.GetDataReference(), props);
                }
                RunEvaluationCommand.InvokeAndWait(context, evalObj.GetDataReference());
            }
        }

        #region ObjectToUpdate class
        /// <summary>
        /// One queued update: the model, the entity, the modified property names, and a callback
        /// context owned by this item.
        /// </summary>
        private class ObjectToUpdate : IDisposable
        {
            public ObjectToUpdate(IFullContext context, DataReference model, DataReference entity, List<string> propsModified)
            {
                Context = context;
                Model = model;
                Entity = entity;
                Properties = propsModified;
            }

            public IFullContext Context { get; private set; }

            public DataReference Model { get; private set; }

            public DataReference Entity { get; private set; }

            public List<string> Properties { get; private set; }

            /// <summary>
            /// Disposing the item disposes its context, so the context must not be used after the
            /// item's using block ends.
            /// </summary>
            public void Dispose()
            {
                Context?.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Guards both the queue and _isRunning; every access to either goes through it.
        /// </summary>
        private readonly object _locker = new object();
        /// <summary>
        /// Items waiting to be processed, in arrival order.
        /// </summary>
        private readonly Queue<ObjectToUpdate> _objects = new Queue<ObjectToUpdate>();
    }
}
