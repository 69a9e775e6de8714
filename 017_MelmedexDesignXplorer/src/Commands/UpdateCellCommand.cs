using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Queries;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    ///<summary>
    /// Command UpdateCellCommand
    /// Contained in Projects > Parameters category
    ///</summary>
    /// <summary>
    /// Update the DesignXplorer cell
    /// </summary>
    [Melmedex.Core.Commands.Command("UpdateCell", Namespace = "Parameters", Exposure = ExposureLevel.Internal)]
    public class UpdateCellCommand : ICommand
    {
        public const string TaskId = "UpdateCellCommand";

        [Parameter]
        public DataContainerReference Container;

        #region Invoke methods

        /// <summary>
        /// Method InvokeAsync.
        /// </summary>
        /// <param name="Container"></param>
        /// <returns>CommandAsyncResult</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateCellCommand payload = new UpdateCellCommand();
            payload.SetContainer(Container);
            return context.InvokeAsync(payload);
        }

        /// <summary>
        /// Method InvokeAndWait.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="Container"></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateCellCommand payload = new UpdateCellCommand();
            payload.SetContainer(Container);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, payload).Wait();
        }

        /// <summary>
        /// Method InvokeAsync.
        /// </summary>
        /// <param name="progressMonitor"></param>
        /// <param name="Container"></param>
        /// <returns>CommandAsyncResult</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateCellCommand payload = new UpdateCellCommand();
            payload.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, payload);
        }

        /// <summary>
        /// Method InvokeAndWait.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="progressMonitor"></param>
        /// <param name="Container"></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateCellCommand payload = new UpdateCellCommand();
            payload.SetContainer(Container);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, payload).Wait();
        }

        /// <summary>
        /// Method InvokeAsync.
        /// </summary>
        /// <param name="invokeConfiguration"></param>
        /// <param name="Container"></param>
        /// <returns>CommandAsyncResult</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateCellCommand payload = new UpdateCellCommand();
            payload.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, payload);
        }

        /// <summary>
        /// Method InvokeAndWait.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="invokeConfiguration"></param>
        /// <param name="Container"></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateCellCommand payload = new UpdateCellCommand();
            payload.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, payload).Wait();
        }

        /// <summary>
        /// Method InvokeAsync.
        /// </summary>
        /// <param name="Container"></param>
        /// <returns>CommandAsyncResult</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateCellCommand payload = new UpdateCellCommand();
            payload.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(payload);
        }

        /// <summary>
        /// Method InvokeAndWait.
        /// </summary>
        /// <param name="Container"></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateCellCommand payload = new UpdateCellCommand();
            payload.SetContainer(Container);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, payload).Wait();
        }

        /// <summary>
        /// Method InvokeAsync.
        /// </summary>
        /// <param name="invokeConfiguration"></param>
        /// <param name="Container"></param>
        /// <returns>CommandAsyncResult</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateCellCommand payload = new UpdateCellCommand();
            payload.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, payload);
        }

        /// <summary>
        /// Method InvokeAndWait.
        /// </summary>
        /// <param name="invokeConfiguration"></param>
        /// <param name="Container"></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateCellCommand payload = new UpdateCellCommand();
            payload.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, payload).Wait();
        }

        /// <summary>
        /// Method Create.
        /// </summary>
        /// <returns>UpdateCellCommand</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateCellCommand Create()
        {
            return new UpdateCellCommand();
        }

        /// <summary>
        /// Method Create.
        /// </summary>
        /// <param name="Container"></param>
        /// <returns>UpdateCellCommand</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateCellCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateCellCommand payload = new UpdateCellCommand();
            payload.SetContainer(Container);
            return payload;
        }
        #endregion

        #region 

        /// <summary>
        /// Method SetContainer.
        /// </summary>
        /// <param name="Container"></param>
        /// <returns>UpdateCellCommand</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateCellCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        #endregion

        #region Invoke methods (instance-based)

        /// <summary>
        /// Method InvokeAndWait.
        /// </summary>
        /// <param name="context"></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Method InvokeAsync.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>CommandAsyncResult</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        #endregion

        /// <summary>
        /// Method InvokeAndWait.
        /// </summary>
        /// <param name="progressMonitor"></param>
        /// <param name="context"></param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Method InvokeAsync.
        /// </summary>
        /// <param name="progressMonitor"></param>
        /// <param name="context"></param>
        /// <returns>CommandAsyncResult</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// <para>Gets or sets the names of all arguments that have been
        /// populated.</para>
        /// <para>If learned execution tracing is in use, and learning is
        /// active, then this property, if set, will also record the
        /// provided target arguments.</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        #region  Code Generation usage
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }
            if (paramName == "Container")
                return "";
            return null;
        }

        /// <summary>
        /// The list of arguments specified. May contain duplicate argument
        /// names.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        /// <summary>
        /// List of which arguments have been populated.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        #endregion

    public void Execute(IFullContext context)
        {
            TraceWriter.WriteLine("***** UpdateCellCommand " + Container);

            if (Singleton<UpdateMonitor>.Instance.IsActive(Container))
            {
                throw new ApplicationBusyException(Message.Format("Can't update {0} because there is already a running component update.", Container.ToString()));
            }

            DataReference metaModelRef = Addin.GetMetaModelFromContainer(context, Container);
            if (metaModelRef == null)
                return;

            // Refresh the cell (retrieves new cell state from the underlying schematic service)
            RefreshCellCommand.InvokeAndWait(context, Container);

            ModelDataObject modelObj = context.Project.Bind<ModelDataObject>(metaModelRef);

            // check that update can be performed on this DataModel (e.g. is the analysis queued, or running ?)
            if (modelObj.PublishMessageIfCanNotRun(context, this.ToString()))
                return;

            ComponentState state = GetCellStateQuery.InvokeAndWait(context, Container, null);

            if (state.State == Melmedex.ProjectSchematic.State.Fresh)
            {
                context.EventManager.PublishAndWait(new DXModelUpdatedEvent(metaModelRef, TaskId));

                using (context.ContainerWriteLock(Container))
                {
                    context.Project.SignalOutputsGenerated(Container);
                }

                return;
            }

            if (state.State == Melmedex.ProjectSchematic.State.Corrupted ||
                state.State == Melmedex.ProjectSchematic.State.CanceledAndUnclean)
                throw new Exception("this should never happen");

            bool needsCalculateDesignSetHelper = modelObj.NeedsCalculateDesignSetHelper;
            bool supportsMonitoring            = modelObj.SupportsMonitoring;

            using (UpdateRegister register = new UpdateRegister(context, Container, true))
            {
                UserReadableFailureException exceptionToThrow = null;
                IEvent failureEvent                           = null;
                IEvent nonFatalFailureEvent                   = null;
                try
                {
                    List<object> param = new List<object>
                {
                    modelObj.AdaptedObject
                };

                    CalculateDesignSetHelper calculateDesignSetHelper = null;

                    if (needsCalculateDesignSetHelper)
                    {
                        DataReference evalContainerRef = Addin.GetSourceEntity(context, Container, "ParametricContext");

                        ParametricContextDataObject paraContext = context.Project.TryBind<ParametricContextDataObject>(evalContainerRef);
                        if (paraContext.ParameterDataCache.HasDirectCustomOutput)
                        {
                            context.EventManager.PublishAndWait(
                                EventBuilder.BuildStandardMessageEvent(Melmedex.Core.Messaging.MessageType.Warning,
                                                                       "HasDirectCustomOutput",
                                                                       ToString(),
                                                                       Message.Format("The project contains one or more Custom Constant Output Parameters. The values for those parameters returned by the update of Design Points may be inconsistent."),
                                                                       metaModelRef.Container));
                        }

                        calculateDesignSetHelper = Singleton<UpdateDesignPointsProxy>.Instance.GetHelper(modelObj);
                        calculateDesignSetHelper.Setup(context);
                    }

                    bool updateSucceded = true;

                    string message = Message.Format("Updating {0}", Addin.GetComponentName(context, Container));

                    using (ProgressHelper progressHelper = new ProgressHelper(context.ProgressMonitor, message, param))
                    {
                        if (needsCalculateDesignSetHelper)
                        {
                            calculateDesignSetHelper.ProgressHelper = progressHelper;
                        }

                        progressHelper.BeginTask(@"ExecuteUpdateCell", null, 100d);

                        EvaluationContainer evalContainer = Addin.GetEvaluationContainerObject(context, metaModelRef);
                        DataContainerReference evalContainerRef = evalContainer.ContainerReference;

                        try
                        {
                            progressHelper.OpenSubProgress("progressMonitorChart", null, 1d);

                            DataReference monitorRef = evalContainer.GenerateProgressMonitorResults(context, progressHelper);

                            if (monitorRef != null)
                            {
                                context.EventManager.PublishAndWait(new DXChartChangedEvent(monitorRef, "StartProgressMonitorChart", false));
                            }
                            else if (supportsMonitoring)
                            {
                                context.EventManager.PublishAndWait(new DXMonitoringEvent(metaModelRef, "StartMonitoring"));
                            }

                            progressHelper.CloseSubProgress();

                            try
                            {
                                progressHelper.OpenSubProgress("UpdateCellCommand:modelObjRun.Run", null, 90d);
                                ModelDataObject.ExecuteAllRunSteps(context, ref modelObj);
                            }
                            catch (Exception e)
                            {
                                updateSucceded = false;

                                TraceWriter.WriteLine(@"Pb in UpdateCellCommand : " + e);

                                string messageException = null;
                                if (needsCalculateDesignSetHelper && calculateDesignSetHelper.HasFatalFailures)
                                {
                                    messageException = Message.Format(@"An error has occurred while updating '{0}'. Please review any Design Point update failures and all previous error and warning messages.", modelObj.DisplayText);
                                }
                                else
                                {
                                    messageException = Message.Format(@"An error has occurred while updating the '{0}'.", modelObj.DisplayText);
                                }
                                throw new UserReadableFailureException(messageException, e);
                            }
                            finally
                            {
                                progressHelper.CloseSubProgress();

                                if (monitorRef != null)
                                {
                                    context.EventManager.PublishAndWait(new DXChartChangedEvent(monitorRef, "EndProgressMonitorChart", false));
                                }
                                else if (supportsMonitoring)
                                {
                                    context.EventManager.PublishAndWait(new DXMonitoringEvent(metaModelRef, "StopMonitoring"));
                                }
                            }
                        }
                        finally
                        {
                            enumMMSolveStatus result = modelObj.SolveStatus;
                            updateSucceded = updateSucceded &&
                                            (result == enumMMSolveStatus.Success || result == enumMMSolveStatus.SuccessAndNonFatalFailures);

                            if (needsCalculateDesignSetHelper)
                            {
                                if (result == enumMMSolveStatus.Success)
                                {
                                    failureEvent = calculateDesignSetHelper.ProcessFailuresAsMessage();
                                }
                                else
                                {
                                    exceptionToThrow = calculateDesignSetHelper.ProcessFailuresAsException();
                                }

                                nonFatalFailureEvent = calculateDesignSetHelper.ProcessNonFatalFailuresAsMessage();

                                Singleton<UpdateDesignPointsProxy>.Instance.RemoveHelper(modelObj);
                            }
                        }

                        progressHelper.UpdateTask(TaskId, null, 1d);
                        // do we need to generate results for the design points
                        if (updateSucceded || progressHelper.CancelledOrInterrupted)
                        {
                            progressHelper.UpdateTask(TaskId, null, 1d);
                            try
                            {
                                progressHelper.OpenSubProgress("UpdateCellCommand:evalContainer.GenerateResults", null, 5d);

                                using (context.ContainerReadLock(evalContainerRef))
                                {
                                    evalContainer = context.Project.GetContainerObject(evalContainerRef, "DesignXplorer_MagicKey") as EvaluationContainer;
                                }
                                evalContainer.GenerateResults(context, progressHelper);
                            }
                            catch(Exception e)
                            {
                                context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(
                                    Melmedex.Core.Messaging.MessageType.Error,
                                    typeof(UserReadableFailureException).ToString(),
                                    "Message", e.Message,
                                    e.StackTrace,
                                    e.ToString(),
                                    Melmedex.Core.Messaging.MessageType.Warning,
                                    metaModelRef.Container));
                            }
                            finally
                            {
                                progressHelper.CloseSubProgress();
                            }
                        }

                        context.EventManager.PublishAndWait(new DXModelUpdatedEvent(metaModelRef, TaskId));

                        modelObj.RefreshState_ProcessUnmanagedDataChanges(context);

                        if (updateSucceded)
                        {
                            using (context.ContainerWriteLock(Container))
                            {
                                context.Project.SignalOutputsGenerated(Container);
                            }
                        }

                        progressHelper.EndTask(TaskId, null);
                    }
                }
                finally
                {
                    /* Data Collection */
                    if (context.ApipService.ShouldCollectData)
                    {
                        try
                        {
                            modelObj.AddUpdateData(context, Singleton<Apip.DataAccumulator>.Instance);
                        }

                        catch (Exception e)
                        {
                            TraceWriter.WriteLine("DesignXplorer APIP data collection failed: {0}", e.Message);
                        }
                    }

                    Singleton<UnmanagedParameterSynchronizer>.Instance.CheckObsoleteParameters(context);

                    if (nonFatalFailureEvent != null)
                    {
                        context.EventManager.PublishAndWait(nonFatalFailureEvent);
                    }

                    if (failureEvent != null)
                    {
                        context.EventManager.PublishAndWait(failureEvent);
                    }

                    if (exceptionToThrow != null)
                    {
                        throw exceptionToThrow;
                    }
                }
            }
        }

    }
}
