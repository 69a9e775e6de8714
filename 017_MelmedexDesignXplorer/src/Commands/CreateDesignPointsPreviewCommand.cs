using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Core.Events;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.Commands
{
	/// <summary>
	/// Previews the Design Points of a model, without actually updating them, so that the user can adjust settings 
	/// before launching a long update operation. This command applies to a Design of Experiments model, 
	/// or the Refinement Points of a Kriging Response Surface, or a Parameters Correlation model.
	/// The command returns the table of the generated points. 
	/// </summary>
	/// <example>
	/// <para>
	/// The following example shows how to preview a DOE model. 
	/// </para>
	/// <code>
	///     container = system1.GetContainer(ComponentName="Design of Experiment")
	///     model = container.GetModel()
	///     DOEMatrix = model.PreviewDesignPoints()
	/// </code>
	/// </example>
	[CommandAttribute("CreateDesignPointsPreview", Namespace = "Parameters", Exposure = ExposureLevel.Hidden)]
	[DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "PreviewDesignPoints")]
	[DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "CorrelationModel", "PreviewDesignPoints")]
	[DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "PreviewDesignPoints")]
	public class CreateDesignPointsPreviewCommand : ICommand
	{
		/// <summary>
		/// The Model
		/// </summary>
		[Parameter]
		public DataReference Model;

		/// <summary>
		/// If a table is passed in, it is filled with the generated data and returned by the command in place of the internal table.
		/// </summary>
		[Parameter(IsOptional = true, Default = null, Exposure = ExposureLevel.Private)]
		public DataReference ParametricTable;

		/// <summary>
		/// The DataReference of the ParametricTable containing the generated data.
		/// </summary>
		[Parameter(IsReturnValue = true, ReturnValueVariableName = "designPointsTable")]
		public Output<DataReference> DesignPointsTable;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public CreateDesignPointsPreviewCommand()
		{
		}

		public void Execute(IFullContext context)
		{
			Output.SetIfNotNull<DataReference>(DesignPointsTable, null);
			// validate Model is specified
			if (Model == null)
				throw new ArgumentNullException("Model");

			// validate we are idle
			if (Singleton<UpdateMonitor>.Instance.HasActiveUpdates())
			{
				throw new ApplicationBusyException(Message.Format( "CreateDesignPointsPreview {0} called when the DesignXplorer Addin is still running.", Model.ToString() ));
			}

			RefreshCellCommand.InvokeAndWait( context, Model.Container );

			ModelDataObject model = context.Project.TryBind<ModelDataObject>(Model);
			if (model == null)
			{
				throw new ArgumentException("Invalid data reference", "Model");
			}

			if (model.PublishMessageIfCanNotRun(context, this.ToString()))
				return;

			string componentName = String.Empty;
			string systemName = String.Empty;
			using (UpdateRegister updateRegister = new UpdateRegister(context, Model.Container, true))
			{
				try
				{
					CalculateDesignSetHelper helper = Singleton<UpdateDesignPointsProxy>.Instance.GetHelper(model);
					helper.Setup(context);

					Addin.GetComponentAndSystemName( context, Model.Container, out componentName, out systemName );

					string taskName = Message.Format("Previewing {0}", componentName);
					using( ProgressHelper progressHelper = new ProgressHelper( context.ProgressMonitor, taskName, model.AdaptedObject ) )
					{
						helper.ProgressHelper = progressHelper;

						string progressMonitorMsg = Message.Format( "Building preview for the {0} component in {1}", componentName, systemName );
						progressHelper.BeginTask("Preview", Message.Format("Building preview..."), progressMonitorMsg, 100.0);
						progressHelper.OpenSubProgress("mmobj.Preview", null, 75.0);

						{
							using (ErrorInterceptor interceptor = new ErrorInterceptor(context.EventManager))
							{
								model.Preview(context);
							}
						}

						progressHelper.CloseSubProgress();
						if (!progressHelper.CancelledOrInterrupted)
						{
							progressHelper.OpenSubProgress("evalContainer.GenerateResults", null, 25.0);
							EvaluationContainer evalContainer = Addin.GetEvaluationContainerObject(context, Model);
							evalContainer.GenerateResults(context, progressHelper);
							progressHelper.CloseSubProgress();
						}
						progressHelper.EndTask("Preview", null);
					}

					DataReference parametricTable = Addin.GetOrCopyParametricTable( context, Model, "DesignPoints", ParametricTable, null );

					model.RefreshState_ProcessUnmanagedDataChanges(context);

					using (context.ContainerWriteLock(Model.Container))
					{
						context.Project.SignalOutputsGenerated(Model.Container);
					}

					Output.SetIfNotNull<DataReference>(DesignPointsTable, parametricTable);

					context.EventManager.PublishAndWait(new DXModelUpdatedEvent(Model, "CreateDesignPointsPreview"));
				}
				catch (DXNoLicenseException)
				{
					model.RefreshState_ProcessUnmanagedDataChanges(context);
					string failureMsg = "";
					if (!String.IsNullOrEmpty(componentName) && !String.IsNullOrEmpty(systemName))
					{
						failureMsg = Message.Format("Preview failed for the {0} component in {1}. ", componentName, systemName);
					}
					throw Singleton<LicenseManager>.Instance.GetLicenseFailureMessage(failureMsg);
				}
				catch (Exception ex)
				{
					model.RefreshState_ProcessUnmanagedDataChanges(context);
					TraceWriter.WriteLine("CreateDesignPointsPreview thrown exception: " + ex.ToString());
					throw;
				}
				finally
				{
					Singleton<UpdateDesignPointsProxy>.Instance.RemoveHelper( model );
				}
			}
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Model, DataReference ParametricTable)
		{
			CreateDesignPointsPreviewCommand command = Create(Model, ParametricTable);
			context.InvokeAsync(command);
			return command.DesignPointsTable;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, DataReference Model, DataReference ParametricTable)
		{
			CreateDesignPointsPreviewCommand command = Create(Model, ParametricTable);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
			return command.DesignPointsTable.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Model, DataReference ParametricTable)
		{
			CreateDesignPointsPreviewCommand command = Create(Model, ParametricTable);
			context.InvokeAsync(progressMonitor, command);
			return command.DesignPointsTable;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Model, DataReference ParametricTable)
		{
			CreateDesignPointsPreviewCommand command = Create(Model, ParametricTable);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, command).Wait();
			return command.DesignPointsTable.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, DataReference ParametricTable)
		{
			CreateDesignPointsPreviewCommand command = Create(Model, ParametricTable);
			context.InvokeAsync(invokeConfiguration, command);
			return command.DesignPointsTable;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Model, DataReference ParametricTable)
		{
			CreateDesignPointsPreviewCommand command = Create(Model, ParametricTable);
			InvokeConfiguration configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
			return command.DesignPointsTable.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(DataReference Model, DataReference ParametricTable)
		{
			CreateDesignPointsPreviewCommand command = Create(Model, ParametricTable);
			CurrentContext.AsCommandContext.InvokeAsync(command);
			return command.DesignPointsTable;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(DataReference Model, DataReference ParametricTable)
		{
			CreateDesignPointsPreviewCommand command = Create(Model, ParametricTable);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
			return command.DesignPointsTable.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Model, DataReference ParametricTable)
		{
			CreateDesignPointsPreviewCommand command = Create(Model, ParametricTable);
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
			return command.DesignPointsTable;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Model, DataReference ParametricTable)
		{
			CreateDesignPointsPreviewCommand command = Create(Model, ParametricTable);
			InvokeConfiguration configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
			return command.DesignPointsTable.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CreateDesignPointsPreviewCommand Create()
		{
			return new CreateDesignPointsPreviewCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CreateDesignPointsPreviewCommand Create(DataReference Model)
		{
			CreateDesignPointsPreviewCommand command = new CreateDesignPointsPreviewCommand();
			command.SetModel(Model);
			command.SetDesignPointsTable(new Output<DataReference>());
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CreateDesignPointsPreviewCommand Create(DataReference Model, DataReference ParametricTable)
		{
			CreateDesignPointsPreviewCommand command = new CreateDesignPointsPreviewCommand();
			command.SetModel(Model);
			command.SetParametricTable(ParametricTable);
			command.SetDesignPointsTable(new Output<DataReference>());
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CreateDesignPointsPreviewCommand SetModel(DataReference new_Model)
		{
			Model = new_Model;
			_arguments_.Add("Model");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CreateDesignPointsPreviewCommand SetParametricTable(DataReference new_ParametricTable)
		{
			ParametricTable = new_ParametricTable;
			_arguments_.Add("ParametricTable");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CreateDesignPointsPreviewCommand SetDesignPointsTable(Output<DataReference> new_DesignPointsTable)
		{
			DesignPointsTable = new_DesignPointsTable;
			_arguments_.Add("DesignPointsTable");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IProtectedContext context)
		{
			if (DesignPointsTable == null)
				SetDesignPointsTable(new Output<DataReference>());
			context.InvokeAsync(this).Wait();
			return DesignPointsTable.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProtectedContext context)
		{
			if (DesignPointsTable == null)
				SetDesignPointsTable(new Output<DataReference>());
			context.InvokeAsync(this);
			return DesignPointsTable;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (DesignPointsTable == null)
				SetDesignPointsTable(new Output<DataReference>());
			context.InvokeAsync(progressMonitor, this).Wait();
			return DesignPointsTable.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (DesignPointsTable == null)
				SetDesignPointsTable(new Output<DataReference>());
			context.InvokeAsync(progressMonitor, this);
			return DesignPointsTable;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n Previews the Design Points of a model, without actually updating them, so that the user can adjust settings \r\n before launching a long update operation. This command applies to a Design of Experiments model, \r\n or the Refinement Points of a Kriging Response Surface, or a Parameters Correlation model.\r\n The command returns the table of the generated points. \r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to preview a DOE model. \r\n </para>\r\n <code>\r\n     container = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     model = container.GetModel()\r\n     DOEMatrix = model.PreviewDesignPoints()\r\n </code>\r\n </example>";
			}
			if (paramName == "Model")
				return "The Model";
			if (paramName == "ParametricTable")
				return "If a table is passed in, it is filled with the generated data and returned by the command in place of the internal table.";
			if (paramName == "DesignPointsTable")
				return "The DataReference of the ParametricTable containing the generated data.";
			return null;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
					_argumentsList_ = new List<string>();
				return _argumentsList_;
			}
		}
	}
}
