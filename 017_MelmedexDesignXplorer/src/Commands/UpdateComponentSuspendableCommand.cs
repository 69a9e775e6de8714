using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Events;
using Melmedex.ProjectSchematic.Queries;
using System.Diagnostics;
using Melviren.ComponentSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Locale;
using Melmedex.ParameterManager.Queries;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Queries;
using Melmedex.DesignXplorer.Commands.Apip;

namespace Melmedex.DesignXplorer.Commands {
    /// <summary>
    /// Updates the component.
    /// 
    /// </summary>
    [Command("UpdateComponentSuspendable", Namespace="Parameters", Exposure=ExposureLevel.Public)]
    public class UpdateComponentSuspendableCommand: ISuspendableCommand {
        #region arguments
        [Parameter] public DataContainerReference Container;

		[Parameter(IsOptional=true, IsReturnValue=true)]
		public Output<UpdateState> UpdateState;

		bool _isDemo = false;

        #region Generated
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Invokes the command and waits for completion.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method is the most full-featured one.
        /// </remarks>
        /// <param name="context">The command context under which to invoke the command.
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ProjectSchematic.UpdateState InvokeAndWait(IProtectedContext context) {
            if ((object)UpdateState == null) {
                SetUpdateState(new Output<Melmedex.ProjectSchematic.UpdateState>());
            }
            context.InvokeAsync(this).Wait();
            return UpdateState.Get();
        }

        /// <summary>
        /// Invokes or schedules the command. The method returns immediately.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method is the most full-featured one.
        /// </remarks>
        /// <param name="context">The command context under which to invoke the command.
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> InvokeAsync(IProtectedContext context) {
            if ((object)UpdateState == null) {
                SetUpdateState(new Output<Melmedex.ProjectSchematic.UpdateState>());
            }
            context.InvokeAsync(this);
            return UpdateState;
        }

        /// <summary>
        /// Invokes the command and waits for completion.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method is the most full-featured one.
        /// </remarks>
        /// <param name="context">The command context under which to invoke the command.
        /// </param>
        /// <param name="progressMonitor">(Used if no <see cref="T:Melmedex.Core.Commands.InvokeConfiguration"/> instance is provided with
        /// <paramref name="invokeConfiguration"/>.) The progress monitor to use for the long-running operations
        /// induced by this command, if any. <see langword="null"/> to use the <see cref="P:Melmedex.Core.Commands.IQueryContext.ProgressMonitor"/> of
        /// <paramref name="context"/>.
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ProjectSchematic.UpdateState InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context) {
            if ((object)UpdateState == null) {
                SetUpdateState(new Output<Melmedex.ProjectSchematic.UpdateState>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return UpdateState.Get();
        }

        /// <summary>
        /// Invokes or schedules the command. The method returns immediately.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method is the most full-featured one.
        /// </remarks>
        /// <param name="context">The command context under which to invoke the command.
        /// </param>
        /// <param name="progressMonitor">(Used if no <see cref="T:Melmedex.Core.Commands.InvokeConfiguration"/> instance is provided with
        /// <paramref name="invokeConfiguration"/>.) The progress monitor to use for the long-running operations
        /// induced by this command, if any. <see langword="null"/> to use the <see cref="P:Melmedex.Core.Commands.IQueryContext.ProgressMonitor"/> of
        /// <paramref name="context"/>.
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context) {
            if ((object)UpdateState == null) {
                SetUpdateState(new Output<Melmedex.ProjectSchematic.UpdateState>());
            }
            context.InvokeAsync(progressMonitor, this);
            return UpdateState;
        }

        /// <summary>
        /// Invokes or schedules the command. The method returns immediately.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method provides parameters that are generated from
        /// the source DataReferences.
        /// 
        /// 
        /// Other command parameters than those explicitly specified will adopt
        /// their default values.
        /// </remarks>
        /// <param name="Container"><para>Generated from:</para>
        /// Container=<c>container</c><br/>
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new UpdateComponentSuspendableCommand();
            command.SetContainer(Container);
            var result = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(result);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return result;
        }

        /// <summary>
        /// Invokes the command and waits for completion.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method provides parameters that are generated from
        /// the source DataReferences.
        /// 
        /// 
        /// Other command parameters than those explicitly specified will adopt
        /// their default values.
        /// </remarks>
        /// <param name="Container"><para>Generated from:</para>
        /// Container=<c>container</c><br/>
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.UpdateState InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new UpdateComponentSuspendableCommand();
            command.SetContainer(Container);
            var result = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(result);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        /// <summary>
        /// Invokes the command with a specific invocation configuration and waits for completion.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method provides parameters that are generated from
        /// the source DataReferences, and a little more configuration options.
        /// 
        /// 
        /// Other command parameters than those explicitly specified will adopt
        /// their default values.
        /// </remarks>
        /// <param name="invokeConfiguration">(This parameter can be <see langword="null"/>.) Specific invocation configuration.
        /// If not provided, some default configuration async, not awaited will be used.
        /// </param>
        /// <param name="Container"><para>Generated from:</para>
        /// Container=<c>container</c><br/>
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.UpdateState InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new UpdateComponentSuspendableCommand();
            command.SetContainer(Container);
            var result = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(result);
            invokeConfiguration = invokeConfiguration == null ? new InvokeConfiguration() : invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        /// <summary>
        /// Invokes or schedules the command with a specific invocation configuration. The method returns immediately.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method provides parameters that are generated from
        /// the source DataReferences, and a little more configuration options.
        /// 
        /// 
        /// Other command parameters than those explicitly specified will adopt
        /// their default values.
        /// </remarks>
        /// <param name="invokeConfiguration">(This parameter can be <see langword="null"/>.) Specific invocation configuration.
        /// If not provided, some default configuration async, not awaited will be used.
        /// </param>
        /// <param name="Container"><para>Generated from:</para>
        /// Container=<c>container</c><br/>
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new UpdateComponentSuspendableCommand();
            command.SetContainer(Container);
            var result = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(result);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        /// <summary>
        /// Invokes or schedules the command. The method returns immediately.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method provides parameters that are generated from
        /// the source DataReferences.
        /// 
        /// 
        /// Other command parameters than those explicitly specified will adopt
        /// their default values.
        /// </remarks>
        /// <param name="Container"><para>Generated from:</para>
        /// Container=<c>container</c><br/>
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new UpdateComponentSuspendableCommand();
            command.SetContainer(Container);
            var result = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(result);
            context.InvokeAsync(command);
            return result;
        }

        /// <summary>
        /// Invokes the command and waits for completion.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method provides parameters that are generated from
        /// the source DataReferences.
        /// 
        /// 
        /// Other command parameters than those explicitly specified will adopt
        /// their default values.
        /// </remarks>
        /// <param name="Container"><para>Generated from:</para>
        /// Container=<c>container</c><br/>
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.UpdateState InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new UpdateComponentSuspendableCommand();
            command.SetContainer(Container);
            var result = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(result);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        /// <summary>
        /// Invokes the command with a specific invocation configuration and waits for completion.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method provides parameters that are generated from
        /// the source DataReferences, and a little more configuration options.
        /// 
        /// 
        /// Other command parameters than those explicitly specified will adopt
        /// their default values.
        /// </remarks>
        /// <param name="invokeConfiguration">(This parameter can be <see langword="null"/>.) Specific invocation configuration.
        /// If not provided, some default configuration async, not awaited will be used.
        /// </param>
        /// <param name="Container"><para>Generated from:</para>
        /// Container=<c>container</c><br/>
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.UpdateState InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new UpdateComponentSuspendableCommand();
            command.SetContainer(Container);
            var result = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(result);
            invokeConfiguration = invokeConfiguration == null ? new InvokeConfiguration() : invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        /// <summary>
        /// Invokes or schedules the command with a specific invocation configuration. The method returns immediately.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method provides parameters that are generated from
        /// the source DataReferences, and a little more configuration options.
        /// 
        /// 
        /// Other command parameters than those explicitly specified will adopt
        /// their default values.
        /// </remarks>
        /// <param name="invokeConfiguration">(This parameter can be <see langword="null"/>.) Specific invocation configuration.
        /// If not provided, some default configuration async, not awaited will be used.
        /// </param>
        /// <param name="Container"><para>Generated from:</para>
        /// Container=<c>container</c><br/>
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new UpdateComponentSuspendableCommand();
            command.SetContainer(Container);
            var result = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(result);
            context.InvokeAsync(invokeConfiguration, command);
            return result;
        }

        /// <summary>
        /// Invokes or schedules the command. The method returns immediately.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method provides parameters that are generated from
        /// the source DataReferences.
        /// 
        /// 
        /// Other command parameters than those explicitly specified will adopt
        /// their default values.
        /// </remarks>
        /// <param name="Container"><para>Generated from:</para>
        /// Container=<c>container</c><br/>
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new UpdateComponentSuspendableCommand();
            command.SetContainer(Container);
            var result = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(result);
            context.InvokeAsync(progressMonitor, command);
            return result;
        }


        /// <summary>
        /// Invokes the command and waits for completion.
        /// 
        /// </summary>
        /// <remarks>
        /// This overload of the method provides parameters that are generated from
        /// the source DataReferences.
        /// 
        /// 
        /// Other command parameters than those explicitly specified will adopt
        /// their default values.
        /// </remarks>
        /// <param name="Container"><para>Generated from:</para>
        /// Container=<c>container</c><br/>
        /// </param>
        /// <returns>See the command's return value in its documentation.
        /// </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.ProjectSchematic.UpdateState InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new UpdateComponentSuspendableCommand();
            command.SetContainer(Container);
            var result = new Output<Melmedex.ProjectSchematic.UpdateState>();
            command.SetUpdateState(result);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ {
            get {
                return _argumentsList_;
            }
            set {
                _argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if (paramName.Length == 0) {
                return "<summary>\r\n \r\n </summary>";
            }
            if (paramName == "Container") {
                return "";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get {
                if (_argumentsList_ == null) {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the Create command. 
        /// 
        /// Options are not set, but they can be set. The returned command instance
        /// can be stored or directly invoked.
        /// 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateComponentSuspendableCommand Create() {
            return new UpdateComponentSuspendableCommand();
        }

        /// <summary>
        /// Initializes a new instance of the Create command. 
        /// References are set on parameters. The command's requirements and provisions
        /// are already calculated, if the command instance is stored and invoked later.
        /// 
        /// </summary>
        /// <param name="Container">Options will be applied from references: <c>Container</c></param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateComponentSuspendableCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            var command = new UpdateComponentSuspendableCommand();
            command.SetContainer(Container);
            return command;
        }


        /// <summary>
        /// Sets the <see cref="F:Container"/> argument's value.
        /// </summary>
        /// <returns>This command object.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateComponentSuspendableCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container) {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Sets the <see cref="F:UpdateState"/> argument's value.
        /// </summary>
        /// <returns>This command object.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateComponentSuspendableCommand SetUpdateState(Output<Melmedex.ProjectSchematic.UpdateState> new_UpdateState) {
            UpdateState = new_UpdateState;
            _arguments_.Add("UpdateState");
            return this;
        }
        #endregion

        #region execution
        public System.Collections.Generic.IEnumerable<Suspension> Execute(IFullContext context)
		{
			TraceWriter.WriteLine("***** UpdateComponentSuspendable " + Container);
			DataReference model = Addin.GetMetaModelFromContainer(context, Container);
			if (model == null)
				yield break;

			RefreshCellCommand.InvokeAndWait(context, Container);

			var model2 = context.Project.Bind<ModelDataObject>(model);
			if (model2.PublishMessageIfCanNotRun(context, ToString()))
				yield break;

			var state = GetCellStateQuery.InvokeAndWait(context, Container);

			if (state.State == State.UpToDate || state.State == State.Pending)
				throw new Exception("this should never happen");

			if (state.State == State.CantBeUpdated)
			{
				context.EventManager.PublishAndWait(new DXModelUpdatedEvent(model, "UpdateCellCommand"));
				using (context.ContainerWriteLock(Container))
					context.Project.SignalOutputsGenerated(Container);
				yield break;
			}
            

			// INTERRUPT 1: only for remote update. UpdateComponentSuspendableCommand will set IsPending state to true before sending the component to be updated.
			bool useRemote = model2.NeedsCalculateDesignSetHelper;
			if (useRemote)
			{
				DataReference evalContainer = Addin.GetSourceEntity(context, Container, "ParametricContext");
				var evalContainer2 = context.Project.TryBind<ParametricContextDataObject>(evalContainer);
				_isDemo = evalContainer2.AdaptedObject.MetaModelManager.UnitTestMode;
				if(evalContainer2.ParameterDataCache.HasDirectCustomOutput)
				{
					context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(
						MessageType.Warning,
						"HasDirectCustomOutput",
						ToString(),
						Message.Format("The project contains one or more Custom Constant Output Parameters. The values for those parameters returned by the update of Design Points may be inconsistent."),
						model.Container));
				}
			}
			foreach (var suspension1 in DoExecute(context, false))
			{
				yield return suspension1;
			}
		}

		public static System.Collections.Generic.IEnumerable<Suspension> Resume(IFullContext context, DataReference bgEntity)
		{
			DataReference model;
			using (context.ContainerReadLock(bgEntity.Container))
				model = (DataReference)context.Project.GetProperty(bgEntity, "Model");
			var command = new UpdateComponentSuspendableCommand();
			command.Container = bgEntity.Container;
			if (!Singleton<UpdateDesignPointsProxy>.Instance.HasHelper(model))
			{
				command.MarkBackgroundTaskAsComplete(context, bgEntity);
				throw new UserReadableFailureException(Message.Format("The background task attached to the model {0} can't be resumed.", model.Name));
			}
			return command.DoExecute(context, true);
		}

		private System.Collections.Generic.IEnumerable<Suspension> DoExecute(IFullContext context, bool resuming)
		{
			DataReference modelDataReference = Addin.GetMetaModelFromContainer(context, Container);
			ModelDataObject modelDataObject = context.Project.Bind<ModelDataObject>(
				modelDataReference);
			var useRemote = modelDataObject.NeedsCalculateDesignSetHelper && !_isDemo;
			
			using (UpdateRegister register = new UpdateRegister(context, Container, true))
			{
				UserReadableFailureException failedEx = null;
				IEvent failureMessage = null;
				IEvent nonFatalFailuresMessage = null;

				try
				{
					List<object> progressData = new List<object>();
					progressData.Add(modelDataObject.AdaptedObject);

					CalculateDesignSetHelperSuspendable suspendableHelper = null;
					if (useRemote)
					{
						suspendableHelper = Singleton<UpdateDesignPointsProxy>.Instance.
							GetSuspendableHelper(modelDataObject);
						if (resuming)
						{
							suspendableHelper.CommandContext = context;
						}
						else
						{
							suspendableHelper.Setup(context);
						}
					}
				
					bool hasRemoteDoneWork = false;
					bool updatedSuccessfully = true;
					string taskName = Message.Format("Updating {0}", Addin.GetComponentName(context, Container));
					using (ProgressHelper progressHelper = new ProgressHelper(context.ProgressMonitor, taskName, progressData))
					{
						if (useRemote)
							suspendableHelper.ProgressHelper = progressHelper;
						progressHelper.BeginTask("ExecuteUpdateComponentSuspendable", null, 100.0);
						var evalContainer = Addin.GetEvaluationContainerObject(context, modelDataReference);
						var evalContainerReference = evalContainer.ContainerReference;
						bool skipRun = false;

						try
						{
							if (!resuming)
							{
								try
								{
									progressHelper.OpenSubProgress("Preview", null, 15.0);
									progressHelper.BeginTask("DoPreview", Message.Format("Building preview..."), 100.0);
									DoPreview(context, modelDataObject, progressHelper);
								}
								catch (DXNoLicenseException)
								{
									failedEx = Singleton<LicenseManager>.Instance.GetLicenseFailureMessage("");
									skipRun = true;
								}
								finally
								{
									progressHelper.EndTask("DoPreview");
									progressHelper.CloseSubProgress();
								}
							}

							if (!progressHelper.CancelledOrInterrupted && !skipRun)
							{
								progressHelper.OpenSubProgress("progressMonitorChart", null, 1.0);					
								var progressMonitorChart = evalContainer.GenerateProgressMonitorResults(context, progressHelper);
								if(progressMonitorChart != null)
									context.EventManager.PublishAndWait(new DXChartChangedEvent(progressMonitorChart, "StartProgressMonitorChart", false));
								progressHelper.CloseSubProgress();

								try
								{
									progressHelper.OpenSubProgress("Run", Message.Format("Updating..."), 75.0);
									modelDataObject.RunInit(context);

									IListCpp parametricEvaluations = null;
									if (!resuming)
									{
										parametricEvaluations = modelDataObject.Run(context);
										if (progressMonitorChart != null)
										{
											context.EventManager.PublishAndWait(new DXChartChangedEvent(progressMonitorChart, "ChartUpdated", true));
											progressHelper.UpdateTask("Run", null, 0.0);
										}
									}

									while(modelDataObject.AdaptedObject.SolveStatus == MetaModelManager.enumMMSolveStatus.mmssPrecalculationRequested && 
										(resuming || (parametricEvaluations != null && parametricEvaluations.Count > 0)))
									{
										if (_isDemo)
										{
											modelDataObject.AdaptedObject.CalculateDesignSets(parametricEvaluations);
										}
										else
										{
											// INTERRUPT 2: for local update - mark component as pending before calculating 
											if (resuming || suspendableHelper.InitializeForCalculate(parametricEvaluations))
											{
												if (suspendableHelper.UseRemote)
												{
													// in resume path, the bg session object at proxy DataContainer
													// already exists and we can't overwrite it.
													if (suspendableHelper.BackgroundSession == null)
													{
														UpdateState state = CreateBackgroundUpdateState(
															context, modelDataObject.GetDataReference());
										
														Output.SetIfNotNull(UpdateState, state);
													}
													modelDataObject.State.Set(ModelStateDetails.IsPending);
												}
												foreach (var suspension2 in suspendableHelper.CalculateDesignSetsSuspendable(resuming))
												{
													yield return suspension2;
												}
											}
											suspendableHelper.FinalizeCalculateTask();
										}

										// INTERRUPT 3: if UpdateMonitor is not active anymore it means that this model's Finalize has been executed (ie CancelUpdateCommand's Finalize command run) 
										//              which interrupted the UpdateCommand. This can only happen when we are not using remote calculation (awaitable command) because in the case
										//              of remote calculation the UpdateComponentSuspendableCommand takes care of closing the calc session when suspending (ie the user will have to
										//              manually invoke Finalize as the command is asynchronous). 
										//              In this case we need to return without updating the state of the modelDataObject or issueing DesignPointUpdatedEvent events because these 
										//              actions will override the state set by the actual Finalize command
										if (!Singleton<UpdateMonitor>.Instance.IsActive(Container))
										{
											yield break;
										}

										resuming = false;

										// INTERRUPT 4: for local update this statement will be only run once because it won't be the first iteration of the loop
										if (useRemote)
										{
											hasRemoteDoneWork = suspendableHelper.UseRemote &&
												suspendableHelper.BackgroundSession != null;
										}

										modelDataObject = context.Project.Bind<ModelDataObject>(
											modelDataReference);

										// INTERRUPT 5: for remote update this sets the state of the modelDataObject to not pending
										//              If this state change has to be produced due to this suspendableHelper.UseRemote being true
										//              then later we will issue a DXModelUpdatedEvent causing the dx component to refresh its UI
										//              and show the modelDataObject is no longer pending. With the current code the state of
										//              modelDataObject could be set from pending to another state like applicable or needs update
										//		        In that case we will not issue any DXModelUpdatedEvent causing the UI to miss the fact that
										//              it should not be showing the model as pending any more. Find bug in core for more details.
										modelDataObject.State.Unset(ModelStateDetails.IsPending);
										try
										{
											parametricEvaluations = modelDataObject.Run(context);
										}
										catch (Exception bex)
										{
											updatedSuccessfully = false;
											throw new UserReadableFailureException(
												Message.Format("An error has occurred when running the {0}.", 
												modelDataObject.DisplayText), 
												bex);
										}
										if(progressMonitorChart != null)
										{
											context.EventManager.PublishAndWait(new DXChartChangedEvent(
												progressMonitorChart, "ChartUpdated", true, hasRemoteDoneWork));
											progressHelper.UpdateTask("Run", null, 0.0);
										}
									}
									ModelDataObject.ExecutePostRun(context, ref modelDataObject);
								}
								finally
								{
									if (Singleton<UpdateMonitor>.Instance.IsActive(Container))
									{
										modelDataObject = context.Project.Bind<ModelDataObject>(modelDataReference);
										modelDataObject.ExecuteFinalizeRun(context);
										//after the mmm session has finished, the final run chart state is raised here
										progressHelper.CloseSubProgress();
										if (progressMonitorChart != null)
										{
											context.EventManager.PublishAndWait(new DXChartChangedEvent(
												progressMonitorChart, "EndProgressMonitorChart", false));
											progressHelper.UpdateTask("Run", null, 0.0);
										}
									}
								}
							}
						}
						finally
						{
							var solveStatus = modelDataObject.SolveStatus;
							updatedSuccessfully = updatedSuccessfully &&
								(solveStatus == MetaModelManager.enumMMSolveStatus.mmssSolved ||
								 solveStatus == MetaModelManager.enumMMSolveStatus.mmssInterrupted);
							if (useRemote)
							{
								if (solveStatus == MetaModelManager.enumMMSolveStatus.mmssSolved)
									failureMessage = suspendableHelper.ProcessFailuresAsMessage();
								else if (failedEx == null)
									failedEx = suspendableHelper.ProcessFailuresAsException();
								nonFatalFailuresMessage = suspendableHelper.ProcessNonFatalFailuresAsMessage();
								hasRemoteDoneWork = suspendableHelper.UseRemote &&
									suspendableHelper.BackgroundSession != null;
								Singleton<UpdateDesignPointsProxy>.Instance.RemoveHelper(modelDataObject);
							}
						}

						progressHelper.UpdateTask("UpdateCellCommand", null, 1.0);
						if (updatedSuccessfully || progressHelper.CancelledOrInterrupted)
						{
							progressHelper.UpdateTask("UpdateCellCommand", null, 1.0);
							try
							{
								progressHelper.OpenSubProgress("evalContainer.GenerateResults", null, 8.0);
								using (context.ContainerReadLock(evalContainerReference))
								{
									evalContainer = context.Project.GetContainerObject(
										evalContainerReference, "DesignXplorer_MagicKey") as EvaluationContainer;
								}
								evalContainer.GenerateResults(context, progressHelper);
							}
							catch (Exception ex)
							{						
								context.EventManager.PublishAndWait(
									EventBuilder.BuildStandardMessageEvent(MessageType.Error, typeof(UserReadableFailureException).ToString(), "Message", ex.Message, ex.StackTrace, ex.ToString(), MessageType.Warning, modelDataReference.Container));
							}
							finally
							{
								progressHelper.CloseSubProgress();
							}
						}

						context.EventManager.PublishAndWait(new DXModelUpdatedEvent(modelDataReference, "UpdateCellCommand"));	
				
						modelDataObject.RefreshState_ProcessUnmanagedDataChanges(context);
						if(modelDataObject.State.IsTrue(ModelStateDetails.DoesNotHaveEnoughVerificationPoints))
						{
							modelDataObject.State.Set(ModelStateDetails.DoesNotHaveEnoughVerificationPoints, false);
							context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(
								MessageType.Info, 
								"VerificationPointsNotGenerated", 
								"ModelDataObject.PostRunOperations",
								Message.Format("The required number of verification points couldn't be reached because all the possible combinations have been calculated."),
								modelDataReference.Container));
						}

						if(updatedSuccessfully)
						{
							using (context.ContainerWriteLock(Container))
								context.Project.SignalOutputsGenerated(Container);
						}

						if (hasRemoteDoneWork)
							MarkBackgroundTaskAsComplete(context, null);

						progressHelper.EndTask("UpdateCellCommand");

						var updateState = new UpdateState();
						updateState.State = Melmedex.ProjectSchematic.UpdateState.StateCode.Done;
						Output.SetIfNotNull(UpdateState, updateState);
					}
				}
				finally
				{
					// Explicitly collect APIP data to eliminate erroneous execution by other event subscribers, 
					// like PostUpdateCellSuccess in Addin.cs
					if (context.ApipService.ShouldCollectData)
					{
						try
						{
							modelDataObject.AddUpdateData(context, Singleton<DataAccumulator>.Instance);
						}
						catch (Exception e)
						{
							TraceWriter.WriteLine("DesignXplorer APIP data collection failed: {0}", e.Message);
						}
					}

					//*****reference parameters are refreshed here*****
					Singleton<UnmanagedParameterSynchronizer>.Instance.CheckObsoleteParameters(context);
				
					// These are done after finalize run to avoid projectSchematic from displaying a failure icon
					if (nonFatalFailuresMessage != null)
						context.EventManager.PublishAndWait(nonFatalFailuresMessage);
					if(failureMessage != null)
						context.EventManager.PublishAndWait(failureMessage);
					if (failedEx != null)
						throw failedEx;
				}
			}
		}

		private static void DoPreview(IFullContext context, ModelDataObject model, ProgressHelper progressHelper)
		{
			try
			{ 
				progressHelper.OpenSubProgress("modelObj.Preview", null, 75.0);
				model.PreviewInit();
				model.Preview(context);
			}
			finally
			{ 
				progressHelper.CloseSubProgress();
			}
		}

		private UpdateState CreateBackgroundUpdateState(IFullContext context, DataReference model)
		{
			DataObjectContainer container = context.Project.GetContainerObject(
				Container, "DesignXplorer_MagicKey")
				as DataObjectContainer;			
			DataReference bgTask;
			BackgroundTaskDataObject backgroundTask;

			using (container.LockForWrites(context))
			{
				if(!container.TryGetDataObject(
					new TypeNamePair("BackgroundTask", "BackgroundTask"),
					out backgroundTask))
				{
					backgroundTask = new BackgroundTaskDataObject("BackgroundTask", container);
					backgroundTask.Model = model;
				}

				backgroundTask.IsCompleted = false;
				bgTask = backgroundTask.GetDataReference();
			}

			UpdateState state = new UpdateState();
			state.State = Melmedex.ProjectSchematic.UpdateState.StateCode.Updating;
			state.BackgroundTask = bgTask;
			var bgInfo = new Dictionary<string, string>();
			bgInfo.Add("TaskId", bgTask.DataIdentifier.ToString());
			bgInfo.Add("ContainerType", context.Project.GetContainerType(Container));
			state.AddinBackgroundTaskInfo = bgInfo;
			return state;
		}

		private void MarkBackgroundTaskAsComplete(IFullContext context, DataReference bgTask)
		{
			// we need this when this method is called outside the temporary protected context obtained
			// inside project's Update custom command
			if (bgTask == null)
			{
				DataObjectContainer container = context.Project.GetContainerObject(
					Container, "DesignXplorer_MagicKey")
					as DataObjectContainer;
				using (container.LockForWrites(context))
				{
					BackgroundTaskDataObject backgroundTask;
					if (container.TryGetDataObject(
						new TypeNamePair("BackgroundTask", "BackgroundTask"),
						out backgroundTask))
					{
						bgTask = backgroundTask.GetDataReference();
						backgroundTask.IsCompleted = true;
					}
				}
			}
			
			if (bgTask != null)
			{
				DataReference currentMetaModelReference = GetBaseDesignPointQuery.InvokeAndWait(context);
				EventPublisher.SignalBackgroundTaskCompleted(bgTask, currentMetaModelReference, "UpdateCellCommand");
			}
		}
        #endregion
    }
}
