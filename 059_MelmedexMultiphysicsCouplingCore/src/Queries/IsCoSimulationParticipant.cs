using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using ProgressMonitoring = Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	/// <summary>
	/// Returns true if the participant is co-simulation participant.
	/// </summary>
	[Query("IsCoSimulationParticipant", Namespace="MultiphysicsCoupling", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
	[DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "SystemCouplingParticipant", "IsCoSimulation")]
	public class IsCoSimulationParticipant: IQuery
	{
		/// <summary>
		/// System coupling participant
		/// </summary>
		[Parameter]
		public DataReference Participant;
		
		/// <summary>
		/// A Boolean value suggesting if the participant is a co-simulation participant or not.True if the participant is a Co-Simulation Participant
		/// </summary>
		[Parameter(IsReturnValue=true)]
		public Output<bool> IsCoSimulation;
		
		/// <summary>
		/// True if the arguments list has been processed.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		
		/// <summary>
		/// Stores the list of arguments specified in a serialized query.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _argumentsList_;
		
		/// <summary>
		/// Executes the function.
		/// </summary>
		public void Execute(IQueryContext context)
		{
            var participantObject = context.Project.TryBind<SystemCouplingCoSimulationParticipant>(Participant);
            Output.SetIfNotNull(IsCoSimulation, !(participantObject == null)); 
		}
		
		/// <summary>
		/// Schedules the command for asynchronous invocation.
		/// </summary>
		/// <remarks>
			/// The result is stored in the <see cref="Melmedex.MultiphysicsCoupling.Core.Queries.IsCoSimulationParticipant_1_IsCoSimulation" /> property of the instantiated Query.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync(
			IQueryContext context,
			DataReference Participant)
		{
			IsCoSimulationParticipant instance = new IsCoSimulationParticipant();
			instance.SetParticipant(Participant) ;
			Output<bool> result = new Output<bool>();
			instance.SetIsCoSimulation(result);
			context.InvokeAsync(instance as IQuery);
			return result;
		}
		
		/// <summary>
		/// Invokes the command and waits for the result.
		/// </summary>
		/// <remarks>
		/// This method blocks and waits until the command has been scheduled and executed.
		/// The return value is the result of the query.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(
			IQueryContext context,
			DataReference Participant)
		{
			IsCoSimulationParticipant instance = new IsCoSimulationParticipant();
			instance.SetParticipant(Participant) ;
			Output<bool> result = new Output<bool>();
			instance.SetIsCoSimulation(result);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, instance as IQuery).Wait();
			return result.Get();
		}
		
		/// <summary>
		/// Schedules the command for asynchronous invocation.
		/// </summary>
		/// <remarks>
			/// The result is stored in the <see cref="Melmedex.MultiphysicsCoupling.Core.Queries.IsCoSimulationParticipant_1_IsCoSimulation" /> property of the instantiated Query.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync(
			IQueryContext context,
			ProgressMonitoring.IProgressMonitor progressMonitor,
			DataReference Participant)
		{
			IsCoSimulationParticipant instance = new IsCoSimulationParticipant();
			instance.SetParticipant(Participant) ;
			Output<bool> result = new Output<bool>();
			instance.SetIsCoSimulation(result);
			context.InvokeAsync(progressMonitor, instance as IQuery);
			return result;
		}
		
		/// <summary>
		/// Invokes the command and waits for the result.
		/// </summary>
		/// <remarks>
		/// This method blocks and waits until the command has been scheduled and executed.
		/// The return value is the result of the query.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(
			IQueryContext context,
			ProgressMonitoring.IProgressMonitor progressMonitor,
			DataReference Participant)
		{
			IsCoSimulationParticipant instance = new IsCoSimulationParticipant();
			instance.SetParticipant(Participant) ;
			Output<bool> result = new Output<bool>();
			instance.SetIsCoSimulation(result);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;	        
			context.InvokeAsync(configuration, instance as IQuery).Wait();
			return result.Get();
		}
		
		/// <summary>
		/// Schedules the command for asynchronous invocation.
		/// </summary>
		/// <remarks>
			/// The result is stored in the <see cref="Melmedex.MultiphysicsCoupling.Core.Queries.IsCoSimulationParticipant_1_IsCoSimulation" /> property of the instantiated Query.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync(
			IQueryContext context,
			InvokeConfiguration invokeConfiguration,
			DataReference Participant)
		{
			IsCoSimulationParticipant instance = new IsCoSimulationParticipant();
			instance.SetParticipant(Participant) ;
			Output<bool> result = new Output<bool>();
			instance.SetIsCoSimulation(result);
			context.InvokeAsync(invokeConfiguration, instance as IQuery);
			return result;
		}
		
		/// <summary>
		/// Invokes the command and waits for the result.
		/// </summary>
		/// <remarks>
		/// This method blocks and waits until the command has been scheduled and executed.
		/// The return value is the result of the query.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(
			IQueryContext context,
			InvokeConfiguration invokeConfiguration,
			DataReference Participant)
		{
			IsCoSimulationParticipant instance = new IsCoSimulationParticipant();
			instance.SetParticipant(Participant) ;
			Output<bool> result = new Output<bool>();
			instance.SetIsCoSimulation(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, instance as IQuery).Wait();
			return result.Get();
		}
		
		/// <summary>
		/// Schedules the command for asynchronous invocation.
		/// </summary>
		/// <remarks>
			/// The result is stored in the <see cref="Melmedex.MultiphysicsCoupling.Core.Queries.IsCoSimulationParticipant_1_IsCoSimulation" /> property of the instantiated Query.
		/// This method will use <see cref="Melmedex.Commands.CurrentContext.AsQueryContext" /> 
		/// as the invoking context.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync(
			DataReference Participant)
		{
			IsCoSimulationParticipant instance = new IsCoSimulationParticipant();
			instance.SetParticipant(Participant) ;
			Output<bool> result = new Output<bool>();
			instance.SetIsCoSimulation(result);
			CurrentContext.AsQueryContext.InvokeAsync(instance as IQuery);
			return result;
		}

		/// <summary>
		/// Invokes the command and waits for the result.
		/// </summary>
		/// <remarks>
		/// This method blocks and waits until the command has been scheduled and executed.
		/// The return value is the result of the query.
		/// This method will use <see cref="Melmedex.Commands.CurrentContext.AsQueryContext" /> 
		/// as the invoking context.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(
			DataReference Participant)
		{
			IsCoSimulationParticipant instance = new IsCoSimulationParticipant();
			instance.SetParticipant(Participant) ;
			Output<bool> result = new Output<bool>();
			instance.SetIsCoSimulation(result);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(configuration, instance as IQuery).Wait();
			return result.Get();
		}

		/// <summary>
		/// Schedules the command for asynchronous invocation.
		/// </summary>
		/// <remarks>
			/// The result is stored in the <see cref="Melmedex.MultiphysicsCoupling.Core.Queries.IsCoSimulationParticipant_1_IsCoSimulation" /> property of the instantiated Query.
		/// This method will use <see cref="Melmedex.Commands.CurrentContext.AsQueryContext" /> 
		/// as the invoking context.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync(
			InvokeConfiguration invokeConfiguration,
			DataReference Participant)
		{
			IsCoSimulationParticipant instance = new IsCoSimulationParticipant();
			instance.SetParticipant(Participant) ;
			Output<bool> result = new Output<bool>();
			instance.SetIsCoSimulation(result);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance as IQuery);
			return result;
		}
		
		/// <summary>
		/// Invokes the command and waits for the result.
		/// </summary>
		/// <remarks>
		/// This method blocks and waits until the command has been scheduled and executed.
		/// The return value is the result of the query.
		/// This method will use <see cref="Melmedex.Commands.CurrentContext.AsQueryContext" /> 
		/// as the invoking context.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(
			InvokeConfiguration invokeConfiguration,
			DataReference Participant)
		{
			IsCoSimulationParticipant instance = new IsCoSimulationParticipant();
			instance.SetParticipant(Participant) ;
			Output<bool> result = new Output<bool>();
			instance.SetIsCoSimulation(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance as IQuery).Wait();
			return result.Get();
		}

		/// <summary>
		/// Constructs the command object.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static IsCoSimulationParticipant Create()
		{
			return new IsCoSimulationParticipant();
		}
		
		/// <summary>
		/// Constructs the command object.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static IsCoSimulationParticipant Create(
			DataReference Participant)
		{
			IsCoSimulationParticipant instance = new IsCoSimulationParticipant();
			instance.SetParticipant(Participant);
			Output<bool> result = new Output<bool>();
			instance.SetIsCoSimulation(result);
			return instance;
		}

		/// <summary>
		/// System coupling participant
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IsCoSimulationParticipant SetParticipant(DataReference new_Participant)
		{
			Participant = new_Participant;
			_arguments_.Add("Participant");
			return this;
		}

		/// <summary>
		/// A Boolean value suggesting if the participant is a co-simulation participant or not.True if the participant is a Co-Simulation Participant
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IsCoSimulationParticipant SetIsCoSimulation(Output<bool> new_IsCoSimulation)
		{
			IsCoSimulation = new_IsCoSimulation;
			_arguments_.Add("IsCoSimulation");
			return this;
		}

		/// <summary>
		/// Invokes the query and waits for results.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool InvokeAndWait(IQueryContext context)
		{
			if (IsCoSimulation == null)
			{
				 SetIsCoSimulation(new Output<bool>());
			}
			context.InvokeAsync(this as IQuery).Wait();
			return IsCoSimulation.Get();
		}

		/// <summary>
		/// Invokes the query.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<bool> InvokeAsync(IQueryContext context)
		{
			if (IsCoSimulation == null)
			{
				 SetIsCoSimulation(new Output<bool>());
			}
			context.InvokeAsync(this as IQuery);
			return IsCoSimulation;
		}

		/// <summary>
		/// Invokes the query and waits for results.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool InvokeAndWait(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (IsCoSimulation == null)
			{
				 SetIsCoSimulation(new Output<bool>());
			}
			context.InvokeAsync(progressMonitor, this as IQuery).Wait();
			return IsCoSimulation.Get();
		}

		/// <summary>
		/// Invokes the query.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<bool> InvokeAsync(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (IsCoSimulation == null)
			{
				 SetIsCoSimulation(new Output<bool>());
			}
			context.InvokeAsync(progressMonitor, this as IQuery);
			return IsCoSimulation;
		}

		/// <summary>
		/// Stores the list of arguments specified in a serialized query.
		/// This is only used in very limited cases where the query does not
		/// exist on the server.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		/// <summary>
		/// Documentation for parameters.
		/// </summary>
		/// <remarks>
		/// If paramName is empty it returns documentation for the query.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n Returns true if the participant is co-simulation participant.\r\n </summary>";
			}
			if (paramName == "Participant")
			{
				return "System coupling participant";
			}
			if (paramName == "IsCoSimulation")
			{
				return "A Boolean value suggesting if the participant is a co-simulation participant or not.True if the participant is a Co-Simulation Participant";
			}
			return null;
		}

		/// <summary>
		/// Access to arglist for construction.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _arguments_ { get { if( _argumentsList_ == null) { _argumentsList_ = new List<string>(); } return _argumentsList_; } }
	}
}
