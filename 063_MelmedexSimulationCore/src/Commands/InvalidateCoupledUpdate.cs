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
	[Command("InvalidateCoupledUpdate", Namespace="Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
	[DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "InvalidateCoupledUpdate")]
	public  class InvalidateCoupledUpdate :Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper 
	{
		[Parameter]
		public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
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
			DataSourceHelper sourceHelper = new DataSourceHelper(context);
			var simulationConnectionReference = sourceHelper.GetEntity(Container, "SimulationConnection");
			if (simulationConnectionReference != null)
			{
				var simulationConnectionObject = Addin.GetSimulationConnectionObject(context, simulationConnectionReference);
				var simulationSolutionRef = sourceHelper.GetEntity(Container, sourceHelper.GetSimulationSolutionEntityType(Container));
				if (simulationSolutionRef != null)
				{
					if (simulationConnectionObject.IsRunning())
					{
						Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty(context, simulationSolutionRef,
							"ShouldInvalidateSolutionOnNextMechanicalStart", false);
						var resultId = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<int>(context,
							simulationSolutionRef, "ResultId");
						simulationConnectionObject.MechanicalApplicationApi.InvalidateSolution(resultId);
					}
					else
					{
						Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty(context, simulationSolutionRef,
							"ShouldInvalidateSolutionOnNextMechanicalStart", true);
					}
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
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			InvalidateCoupledUpdate command = new InvalidateCoupledUpdate();
			command.SetContainer(Container);
			return context.InvokeAsync(command);
		}
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			InvalidateCoupledUpdate command = new InvalidateCoupledUpdate();
			command.SetContainer(Container);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			InvalidateCoupledUpdate command = new InvalidateCoupledUpdate();
			command.SetContainer(Container);
			return context.InvokeAsync(progressMonitor, command);
		}
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			InvalidateCoupledUpdate command = new InvalidateCoupledUpdate();
			command.SetContainer(Container);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			InvalidateCoupledUpdate command = new InvalidateCoupledUpdate();
			command.SetContainer(Container);
			return context.InvokeAsync(invokeConfiguration, command);
		}
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			InvalidateCoupledUpdate command = new InvalidateCoupledUpdate();
			command.SetContainer(Container);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			return InvalidateCoupledUpdate.InvokeAsync(CurrentContext.AsCommandContext, Container);
		}
		
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			InvalidateCoupledUpdate.InvokeAndWait(CurrentContext.AsCommandContext, Container);
		}
		
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			return InvalidateCoupledUpdate.InvokeAsync(CurrentContext.AsCommandContext, invokeConfiguration, Container);
		}
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			InvalidateCoupledUpdate.InvokeAndWait(CurrentContext.AsCommandContext, invokeConfiguration, Container);
		}
		
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static InvalidateCoupledUpdate Create()
		{
			return new InvalidateCoupledUpdate();
		}
		
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static InvalidateCoupledUpdate Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			InvalidateCoupledUpdate takesTwoJobsArgsCommand = new InvalidateCoupledUpdate();
			takesTwoJobsArgsCommand.SetContainer(Container);
			return takesTwoJobsArgsCommand;
		}
		/// <summary>
		/// This code was automatically generated.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public InvalidateCoupledUpdate SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			this.Container = new_Container;
			_arguments_.Add("Container");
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
