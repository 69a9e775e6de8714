#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Determine whether or not restart is available
	/// </summary>
	[DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "IsRestartAvailable")]
	[Command("IsRestartAvailable", Namespace="Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
	public  class IsRestartAvailable :Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper 
	{
		[Parameter]
		public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
		
		[Parameter]
		public Output<bool> RestartAvailable;
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_ = false;
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
		
		public override void ExecuteCommand(IFullContext context)
		{
			ValidateArguments(context);
			DataSourceHelper sourceHelper = new DataSourceHelper(context);
			var simulationConnectionReference = sourceHelper.GetEntity(Container, "SimulationConnection");
			if (simulationConnectionReference != null)
			{
				var simulationConnectionObject = Addin.GetSimulationConnectionObject(context, simulationConnectionReference);
				var simulationSolutionRef = sourceHelper.GetEntity(Container, sourceHelper.GetSimulationSolutionEntityType(Container));
				if (simulationSolutionRef != null)
				{
					if (!simulationConnectionObject.IsRunning())
					{
						StartSimulationEditorInvoker.InvokeAndWait(context, Container, true, true, false);
					}
					int resultDsId = StateHelper.GetDSIdForContainer(context, Container);
					RestartAvailable.Set(simulationConnectionObject.MechanicalApplicationApi.IsRestartAvailable(resultDsId));
				}
			}
		}
		
		
		public override void ValidateArguments(IFullContext context)
		{
			if (context.Project.GetContainerType(Container) != "Melmedex.Simulation.Core.Addin:SimulationSolution")
			{
				throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("The Container parameter must be of type {0}.  It is of type {1}", "Melmedex.Simulation.Core.Addin:SimulationSolution", context.Project.GetContainerType(Container)));
			}
		}
		
		
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Output<bool> RestartAvailable)
		{
			IsRestartAvailable command = new IsRestartAvailable();
			command.SetContainer(Container);
			command.SetRestartAvailable(RestartAvailable);
			return context.InvokeAsync(command);
		}
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Output<bool> RestartAvailable)
		{
			IsRestartAvailable command = new IsRestartAvailable();
			command.SetContainer(Container);
			command.SetRestartAvailable(RestartAvailable);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Output<bool> RestartAvailable)
		{
			IsRestartAvailable command = new IsRestartAvailable();
			command.SetContainer(Container);
			command.SetRestartAvailable(RestartAvailable);
			return context.InvokeAsync(progressMonitor, command);
		}
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Output<bool> RestartAvailable)
		{
			IsRestartAvailable command = new IsRestartAvailable();
			command.SetContainer(Container);
			command.SetRestartAvailable(RestartAvailable);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Output<bool> RestartAvailable)
		{
			IsRestartAvailable command = new IsRestartAvailable();
			command.SetContainer(Container);
			command.SetRestartAvailable(RestartAvailable);
			return context.InvokeAsync(invokeConfiguration, command);
		}
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Output<bool> RestartAvailable)
		{
			IsRestartAvailable command = new IsRestartAvailable();
			command.SetContainer(Container);
			command.SetRestartAvailable(RestartAvailable);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Output<bool> RestartAvailable)
		{
			return IsRestartAvailable.InvokeAsync(CurrentContext.AsCommandContext, Container, RestartAvailable);
		}
		
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Output<bool> RestartAvailable)
		{
			IsRestartAvailable.InvokeAndWait(CurrentContext.AsCommandContext, Container, RestartAvailable);
		}
		
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Output<bool> RestartAvailable)
		{
			return IsRestartAvailable.InvokeAsync(CurrentContext.AsCommandContext, invokeConfiguration, Container, RestartAvailable);
		}
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Output<bool> RestartAvailable)
		{
			IsRestartAvailable.InvokeAndWait(CurrentContext.AsCommandContext, invokeConfiguration, Container, RestartAvailable);
		}
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static IsRestartAvailable Create()
		{
			return new IsRestartAvailable();
		}
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static IsRestartAvailable Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Output<bool> RestartAvailable)
		{
			IsRestartAvailable takesTwoJobsArgsCommand = new IsRestartAvailable();
			takesTwoJobsArgsCommand.SetContainer(Container);
			takesTwoJobsArgsCommand.SetRestartAvailable(RestartAvailable);
			return takesTwoJobsArgsCommand;
		}
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IsRestartAvailable SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			this.Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}

		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IsRestartAvailable SetRestartAvailable(Output<bool> new_RestartAvailable)
		{
			this.RestartAvailable = new_RestartAvailable;
			_arguments_.Add("RestartAvailable");
			return this;
		}

  
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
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

		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return  @"<summary>
 Determine whether or not restart is available
 </summary>";
			}
			
			return null;
		}

		/// <summary>
		/// This code was automatically generated.
		/// </summary>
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
#pragma warning restore 1591
