#pragma warning disable 1591
#region Using Directives
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.DataModel;
#endregion
namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Clean the Results
	/// </summary>
	[CommandAttribute("CleanResults", Namespace = "Mechanical", Exposure = ExposureLevel.DataModelCommand)]
	public class CleanResults : CommandHelper
	{
		[ParameterAttribute]
		public DataContainerReference Container;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		#region CommandHelper members
		/// <summary>
		/// Execute the command
		/// </summary>
		public override void ExecuteCommand(IFullContext context)
		{
			Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);
			DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
			var resultsContainer = dataSourceHelper.GetSourceContainer(
				Container,
				"Melmedex.Simulation.Core.Addin:SimulationResults", /* expeceted container */
				false /* do not auto resolve */);
			var modelContainer = dataSourceHelper.GetSourceContainer(
				Container,
				"Melmedex.Simulation.Core.Addin:SimulationModel", /* expeceted container */
				false /* do not auto resolve */);

			if (modelContainer == null)
			{
				throw new InvalidOperationException(Message.Format("Cannot find model container for {0}", Container.Name));
			}
			var resultsDataObject = dataSourceHelper.GetEntity(modelContainer, "MechanicalModel"); // Always use the model container for results to ensure that supports will be carried over.
			var simulationResultsDataObject = dataSourceHelper.GetEntity(resultsContainer, "SimulationResults");

			if (resultsDataObject == null)
			{
				return; // Nothing to do...
			}
			int modelId = DataModelHelper.GetProperty<int>(context, resultsDataObject, "ModelId");
			if (modelId == -1)
			{
				return; // Nothing to do...
			}
			var simulationConnectionDataObjectReference = dataSourceHelper.GetEntity(modelContainer, "SimulationConnection");
			if (simulationConnectionDataObjectReference == null)
			{
				return; // Nothing to do...
			}
			var simulationConnectionDataObject = Addin.GetSimulationConnectionObject(context, simulationConnectionDataObjectReference);

			var ownerDataContainerObject = Container;

			ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper simulationBatchModeHelper = null;
			DataReference simulationSolutionDataReference;
			int ResultId;
			DataReference simulationResultsDataObjectToBeUpdated;

			try
			{
				simulationBatchModeHelper = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, modelContainer, true);
			
				simulationSolutionDataReference = dataSourceHelper.GetEntity(ownerDataContainerObject, dataSourceHelper.GetSimulationSolutionEntityType(ownerDataContainerObject));
				ResultId = DataModelHelper.GetProperty<int>(context, simulationSolutionDataReference, "ResultId");
				simulationResultsDataObjectToBeUpdated = dataSourceHelper.GetEntity(ownerDataContainerObject, dataSourceHelper.GetSimulationResultsEntityType(ownerDataContainerObject));

				using (var zeroDesignPointOnlyDataChanges = new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(simulationResultsDataObjectToBeUpdated))
				{
					simulationConnectionDataObject.MechanicalApplicationApi.CleanResults(ResultId);
				}

				ExternalModelOutputProviderHelper.ClearExternalModelOutput(context, Container);
			}
			finally
			{
				if (simulationBatchModeHelper != null)
				{
					simulationBatchModeHelper.Dispose();
				}
			}

			CleanupStlData(context, resultsContainer);

			using (var designPointZeroOnlyDataModificationEvent = new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(simulationResultsDataObject))
			{
				StateHelper.SetCellModified(context, simulationResultsDataObject, null, false, null);
			}
		}

		/// <summary>
		/// Validate arguments
		/// </summary>
		public override void ValidateArguments(IFullContext context)
		{
			String availableContainerType = context.Project.GetContainerType(Container);
			if (!availableContainerType.Equals("Melmedex.Simulation.Core.Addin:SimulationResults"))
			{
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
			}
		}

		public override IEnumerable<string> FilesThatAreGoingToBeDeleted
		{
			get
			{
				return ExternalModelOutputProviderHelper.ReturnFilesThatAreGoingToBeDeleted(CurrentContext.AsCommandContext, Container);
			}
		}

		#endregion
		public static void CleanupStlData(IFullContext context, DataContainerReference container)
		{
			var stlData = DataTransferHelper.FindSimulationResultsStlZipDataObject(context, container);
			if (stlData == null)
				return;
			DataReference fileReference = DataModelHelper.GetProperty<DataReference>(context, ((DataObject)stlData).GetDataReference(), "TransferFile");
			if (fileReference != null)
			{
				Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, fileReference, true, true);
			}
			DataModelHelper.SetProperty<DataReference>(context, ((DataObject)stlData).GetDataReference(), "TransferFile", null);
		}

		#region Invocation members
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			var command = Create(Container);
			return context.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			var command = Create(Container);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			var command = Create(Container);
			return context.InvokeAsync(progressMonitor, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			var command = Create(Container);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var command = Create(Container);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var command = Create(Container);
			var configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
		{
			var command = Create(Container);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference Container)
		{
			var command = Create(Container);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var command = Create(Container);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var command = Create(Container);
			var configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CleanResults Create()
		{
			return new CleanResults();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CleanResults Create(DataContainerReference Container)
		{
			return new CleanResults().SetContainer(Container);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CleanResults SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}
		#endregion

		#region Argument bookkeeping
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return _argumentsList_;
			}
			set
			{
				_argumentsList_ = new List<string>(value);
			}
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			return null;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
				{
					_argumentsList_ = new List<string>();
				}
				return _argumentsList_;
			}
		}
		#endregion
	}
}
#pragma warning restore 1591
