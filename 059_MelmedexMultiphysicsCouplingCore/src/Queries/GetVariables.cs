using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using ProgressMonitoring = Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	/// <summary>
	/// Returns the collection of coupling variables for a region
	/// </summary>
	[Query("GetVariables", Namespace="MultiphysicsCoupling", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Advanced)]
	[DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "SystemCouplingRegion", "GetVariables")]
	public class GetVariables: IQuery
	{
		/// <summary>
		/// System coupling region.
		/// </summary>
		[Parameter]
		public DataReference Region;
		
		/// <summary>
		/// Option to list Input/Output variables. If not supplied then all system coupling variables in the region are returned.
		/// </summary>
		[Parameter(IsOptional=true, Default=InputOutput.Any)]
		public InputOutput Type;
		
		/// <summary>
		/// A collection of the variables in the region.
		/// </summary>
		[Parameter(IsReturnValue=true)]
		public Output<DataReferenceSet> Variables;
		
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
			SystemCouplingRegion region = QueryHelper.GetDataObjectFromReference<SystemCouplingRegion>(context, Region);
			IEnumerable<string> variables=null;
			using(context.ContainerReadLock(Region.Container))
			{
				switch(Type)
				{
					case InputOutput.Input:
						variables = region.InputVariableNames;
						break;
					case InputOutput.Output:
						variables = region.OutputVariableNames;
						break;
					default:
						List<string> variablesList = new List<string>(region.InputVariableNames);
		                variablesList.AddRange(region.OutputVariableNames);
		                variables = variablesList;
						break;
				}
				// Get variable references from the names
				Output.SetIfNotNull(Variables, new DataReferenceSet(QueryHelper.GetVariableReferencesFromNames(region, variables)));
			}
		}
		
		/// <summary>
		/// Schedules the command for asynchronous invocation.
		/// </summary>
		/// <remarks>
			/// The result is stored in the <see cref="Melmedex.MultiphysicsCoupling.Core.Queries.GetVariables_1_Variables" /> property of the instantiated Query.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReferenceSet> InvokeAsync(
			IQueryContext context,
			DataReference Region,
			InputOutput Type)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region) ;
			instance.SetType(Type) ;
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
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
		public static DataReferenceSet InvokeAndWait(
			IQueryContext context,
			DataReference Region,
			InputOutput Type)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region) ;
			instance.SetType(Type) ;
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, instance as IQuery).Wait();
			return result.Get();
		}
		
		/// <summary>
		/// Schedules the command for asynchronous invocation.
		/// </summary>
		/// <remarks>
			/// The result is stored in the <see cref="Melmedex.MultiphysicsCoupling.Core.Queries.GetVariables_1_Variables" /> property of the instantiated Query.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReferenceSet> InvokeAsync(
			IQueryContext context,
			ProgressMonitoring.IProgressMonitor progressMonitor,
			DataReference Region,
			InputOutput Type)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region) ;
			instance.SetType(Type) ;
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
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
		public static DataReferenceSet InvokeAndWait(
			IQueryContext context,
			ProgressMonitoring.IProgressMonitor progressMonitor,
			DataReference Region,
			InputOutput Type)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region) ;
			instance.SetType(Type) ;
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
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
			/// The result is stored in the <see cref="Melmedex.MultiphysicsCoupling.Core.Queries.GetVariables_1_Variables" /> property of the instantiated Query.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReferenceSet> InvokeAsync(
			IQueryContext context,
			InvokeConfiguration invokeConfiguration,
			DataReference Region,
			InputOutput Type)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region) ;
			instance.SetType(Type) ;
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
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
		public static DataReferenceSet InvokeAndWait(
			IQueryContext context,
			InvokeConfiguration invokeConfiguration,
			DataReference Region,
			InputOutput Type)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region) ;
			instance.SetType(Type) ;
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, instance as IQuery).Wait();
			return result.Get();
		}
		
		/// <summary>
		/// Schedules the command for asynchronous invocation.
		/// </summary>
		/// <remarks>
			/// The result is stored in the <see cref="Melmedex.MultiphysicsCoupling.Core.Queries.GetVariables_1_Variables" /> property of the instantiated Query.
		/// This method will use <see cref="Melmedex.Commands.CurrentContext.AsQueryContext" /> 
		/// as the invoking context.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReferenceSet> InvokeAsync(
			DataReference Region,
			InputOutput Type)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region) ;
			instance.SetType(Type) ;
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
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
		public static DataReferenceSet InvokeAndWait(
			DataReference Region,
			InputOutput Type)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region) ;
			instance.SetType(Type) ;
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(configuration, instance as IQuery).Wait();
			return result.Get();
		}

		/// <summary>
		/// Schedules the command for asynchronous invocation.
		/// </summary>
		/// <remarks>
			/// The result is stored in the <see cref="Melmedex.MultiphysicsCoupling.Core.Queries.GetVariables_1_Variables" /> property of the instantiated Query.
		/// This method will use <see cref="Melmedex.Commands.CurrentContext.AsQueryContext" /> 
		/// as the invoking context.
		/// </remarks>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReferenceSet> InvokeAsync(
			InvokeConfiguration invokeConfiguration,
			DataReference Region,
			InputOutput Type)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region) ;
			instance.SetType(Type) ;
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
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
		public static DataReferenceSet InvokeAndWait(
			InvokeConfiguration invokeConfiguration,
			DataReference Region,
			InputOutput Type)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region) ;
			instance.SetType(Type) ;
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance as IQuery).Wait();
			return result.Get();
		}

		/// <summary>
		/// Constructs the command object.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetVariables Create()
		{
			return new GetVariables();
		}
		
		/// <summary>
		/// Constructs the command object.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetVariables Create(
			DataReference Region)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region);
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
			return instance;
		}
		
		/// <summary>
		/// Constructs the command object.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetVariables Create(
			DataReference Region,
			InputOutput Type)
		{
			GetVariables instance = new GetVariables();
			instance.SetRegion(Region);
			instance.SetType(Type);
			Output<DataReferenceSet> result = new Output<DataReferenceSet>();
			instance.SetVariables(result);
			return instance;
		}

		/// <summary>
		/// System coupling region.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetVariables SetRegion(DataReference new_Region)
		{
			Region = new_Region;
			_arguments_.Add("Region");
			return this;
		}

		/// <summary>
		/// Option to list Input/Output variables. If not supplied then all system coupling variables in the region are returned.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetVariables SetType(InputOutput new_Type)
		{
			Type = new_Type;
			_arguments_.Add("Type");
			return this;
		}

		/// <summary>
		/// A collection of the variables in the region.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetVariables SetVariables(Output<DataReferenceSet> new_Variables)
		{
			Variables = new_Variables;
			_arguments_.Add("Variables");
			return this;
		}

		/// <summary>
		/// Invokes the query and waits for results.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReferenceSet InvokeAndWait(IQueryContext context)
		{
			if (Variables == null)
			{
				 SetVariables(new Output<DataReferenceSet>());
			}
			context.InvokeAsync(this as IQuery).Wait();
			return Variables.Get();
		}

		/// <summary>
		/// Invokes the query.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReferenceSet> InvokeAsync(IQueryContext context)
		{
			if (Variables == null)
			{
				 SetVariables(new Output<DataReferenceSet>());
			}
			context.InvokeAsync(this as IQuery);
			return Variables;
		}

		/// <summary>
		/// Invokes the query and waits for results.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReferenceSet InvokeAndWait(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (Variables == null)
			{
				 SetVariables(new Output<DataReferenceSet>());
			}
			context.InvokeAsync(progressMonitor, this as IQuery).Wait();
			return Variables.Get();
		}

		/// <summary>
		/// Invokes the query.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReferenceSet> InvokeAsync(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (Variables == null)
			{
				 SetVariables(new Output<DataReferenceSet>());
			}
			context.InvokeAsync(progressMonitor, this as IQuery);
			return Variables;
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
				return "<summary>\r\n Returns the collection of coupling variables for a region\r\n </summary>";
			}
			if (paramName == "Region")
			{
				return "System coupling region.";
			}
			if (paramName == "Type")
			{
				return "Option to list Input/Output variables. If not supplied then all system coupling variables in the region are returned.";
			}
			if (paramName == "Variables")
			{
				return "A collection of the variables in the region.";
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
