using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Exit the Mechanical editor
	/// </summary>
	[DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "Exit")]
	[DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "Exit")]
	[DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationResults", "Exit")]
	[DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel", "Exit")]
	[DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSetup", "Exit")]
	[Command("ExitSimulationEditor", Namespace = "Mechanical", Exposure = ExposureLevel.Public)]
	public class ExitSimulationEditor : CommandHelper
	{
		#region Properties

		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// Indicates whether the Mechanical database will be saved prior to exiting
		/// </summary>
		[Parameter(IsOptional = true, Default = true)]
		public bool SaveDatabase;

		#endregion

		#region Constructors and Destructors

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ExitSimulationEditor()
		{
		}

		#endregion

		#region Methods

		public override void ExecuteCommand(IFullContext context)
		{
			DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
			DataReference mechanicalModel = dataSourceHelper.GetEntity(Container, "MechanicalModel");
			dataSourceHelper.GetEntity(Container, "SimulationConnection");

			if (SaveDatabase)
				ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, mechanicalModel.Container);
			else
				ExternalProcessHandlers.CloseSimulationEditor(context, mechanicalModel.Container);
		}

		public override void ValidateArguments(IFullContext context)
		{
			string run_on_type = context.Project.GetContainerType(Container);
			if (!run_on_type.StartsWith("Melmedex.Simulation.Core.Addin"))
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">The CommandContext in which the command will be executed</param> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		/// <param name="SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, bool SaveDatabase)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			command.SetSaveDatabase(SaveDatabase);
			return context.InvokeAsync(command);
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">The CommandContext in which the command will be executed</param> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		/// <param name="SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool SaveDatabase)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			command.SetSaveDatabase(SaveDatabase);
		InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">The CommandContext in which the command will be executed</param> 
		/// <param name="progressMonitor">The ProgressMonitor to be used</param> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		/// <param name="SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, bool SaveDatabase)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			command.SetSaveDatabase(SaveDatabase);
			return context.InvokeAsync(progressMonitor, command);
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">Melmedex.Core.Commands.IProtectedContext context</param> 
		/// <param name="progressMonitor">The ProgressMonitor to be used</param> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		/// <param name="SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, bool SaveDatabase)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			command.SetSaveDatabase(SaveDatabase);
		InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
		invokeConfiguration.WillBeWaitedFor = true;
		invokeConfiguration.ProgressMonitor = progressMonitor;
		context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">The CommandContext in which the command will be executed</param> 
		/// <param name="invokeConfiguration">The InvokeConfiguration to use</param> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		/// <param name="SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool SaveDatabase)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			command.SetSaveDatabase(SaveDatabase);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">The CommandContext in which the command will be executed</param> 
		/// <param name="invokeConfiguration">The InvokeConfiguration to use</param> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		/// <param name="SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool SaveDatabase)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			command.SetSaveDatabase(SaveDatabase);
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, command).Wait();
		}




		#region Convenience Methods

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		/// <param name="SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataContainerReference Container, bool SaveDatabase)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			command.SetSaveDatabase(SaveDatabase);
			IProtectedContext context = CurrentContext.AsCommandContext;
			return context.InvokeAsync(command);
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		/// <param name="SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference Container, bool SaveDatabase)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			command.SetSaveDatabase(SaveDatabase);
			IProtectedContext context = CurrentContext.AsCommandContext;
		InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="invokeConfiguration">The InvokeConfiguration to use</param> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		/// <param name="SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool SaveDatabase)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			command.SetSaveDatabase(SaveDatabase);
			IProtectedContext context = CurrentContext.AsCommandContext;
			return context.InvokeAsync(invokeConfiguration, command);
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="invokeConfiguration">The InvokeConfiguration to use</param> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		/// <param name="SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool SaveDatabase)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			command.SetSaveDatabase(SaveDatabase);
			IProtectedContext context = CurrentContext.AsCommandContext;
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ExitSimulationEditor Create()
		{
			return new ExitSimulationEditor();
		}
		/// <summary> 
		/// Sets the Container for this command instance and returns it for convenience 
		/// </summary> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ExitSimulationEditor Create(DataContainerReference Container)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			return command;
		}

		/// <summary> 
		/// Sets the Container and SaveDatabase for this command instance and returns it for convenience 
		/// </summary> 
		/// <param name="Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		/// <param name="SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ExitSimulationEditor Create(DataContainerReference Container, bool SaveDatabase)
		{
			ExitSimulationEditor command = new ExitSimulationEditor();
			command.SetContainer(Container);
			command.SetSaveDatabase(SaveDatabase);
			return command;
		}

		/// <summary> 
		/// Sets the value of the Container property for this command instance and returns a reference to the command for convenience 
		/// </summary> 
		/// <param name="new_Container">(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ExitSimulationEditor SetContainer(DataContainerReference new_Container)
		{
			this.Container = new_Container;
			this._arguments_.Add("Container");
			return this;
		}

		/// <summary> 
		/// Sets the value of the SaveDatabase property for this command instance and returns a reference to the command for convenience 
		/// </summary> 
		/// <param name="new_SaveDatabase">Indicates whether the Mechanical database will be saved prior to exiting</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ExitSimulationEditor SetSaveDatabase(bool new_SaveDatabase)
		{
			this.SaveDatabase = new_SaveDatabase;
			this._arguments_.Add("SaveDatabase");
			return this;
		}

		/// <summary> 
		/// Invokes this command and blocks until completion. 
		/// </summary> 
		/// <param name="context">The Context to use when executing the command</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		/// <summary> 
		/// Invokes this command asynchronously, returning the corresponding CommandAsyncResult 
		/// </summary> 
		/// <param name="context">The Context to use when executing the command</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		/// <summary> 
		/// Invokes this command and blocks until completion. 
		/// </summary> 
		/// <param name="context">The Context to use when executing the command</param> 
		/// <param name="progressMonitor">The ProgressMonitor to use</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		/// <summary> 
		/// Invokes this command asynchronously, returning the corresponding CommandAsyncResult 
		/// </summary> 
		/// <param name="context">The Context to use when executing the command</param> 
		/// <param name="progressMonitor">The ProgressMonitor to use</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}
		#endregion
		#endregion

		#region Methods Invoked Internally

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			switch (paramName)
			{
				case "": return "<summary>\r\n Exit the Mechanical editor\r\n </summary>";
				case "SaveDatabase": return "Indicates whether the Mechanical database will be saved prior to exiting";
				default:
					return null;
			}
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
