using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Command to Retrieve Design Simulation Data
	/// </summary>
	/// <param name="Data">Design Simulation Data</param>
	/// <param name="Entity">Associated setup container</param>
	/// <param name="ConnectionKey">Simulation Data Connection Key</param>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RetrieveSimulationDataInvoker
	{
		/// <summary>
		/// Name of command
		/// </summary>
		public static string Name = "RetrieveSimulationData";

		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		/// <summary>
		/// Invokes command asynchronously
		/// </summary>
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,object ConnectionKey

		)
		{
            RetrieveSimulationDataInvoker _instance = new RetrieveSimulationDataInvoker();
			
            _instance.SetEntity(Entity);
			_instance.SetConnectionKey(ConnectionKey);

			var dataOutput = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			_instance.SetData(dataOutput);
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args);
			return dataOutput;
		}
		/// <summary>
		/// Invokes command and waits for execution to complete
		/// </summary>
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,object ConnectionKey

		)
		{
            RetrieveSimulationDataInvoker _instance = new RetrieveSimulationDataInvoker();
			_instance.SetEntity(Entity);
			_instance.SetConnectionKey(ConnectionKey);
			
			var dataOutput = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			_instance.SetData(dataOutput);
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args).Wait();
			return dataOutput.Get();
		}


		/// <summary>
		/// Creates an instantiation of the invoker
		/// </summary>
		public static RetrieveSimulationDataInvoker Create()
		{
			return new RetrieveSimulationDataInvoker();
		}

		/// <summary>
		/// Sets Associated setup container
		/// </summary>
		public RetrieveSimulationDataInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}

		/// <summary>
		/// Sets Simulation Data Connection Key
		/// </summary>
		public RetrieveSimulationDataInvoker SetConnectionKey(object ConnectionKey)
		{
			_args["ConnectionKey"] = ConnectionKey;
			return this;
		}

		/// <summary>
		/// Sets Design Simulation Data
		/// </summary>
		public RetrieveSimulationDataInvoker SetData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Data)
		{
			_args["Data"] = Data;
			return this;
		}

		/// <summary>
		/// Executes command and waits for command to finishes
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args).Wait();
		}

		/// <summary>
		/// Executes command asynchronous 
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args);
		}
	}
	
	/// <summary>
	/// Command to release Design Simulation Data Connection Key
	/// </summary>
	/// <param name="Entity">Associated setup container</param>
	/// <param name="ConnectionKey">Simulation Data Connection Key</param>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ReleaseSimulationDataConnectionInvoker
	{
		/// <summary>
		/// Name of command
		/// </summary>
		public static string Name = "ReleaseSimulationDataConnection";

		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		/// <summary>
		/// Invokes command asynchronously
		/// </summary>
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,object ConnectionKey

		)
		{
            ReleaseSimulationDataConnectionInvoker _instance = new ReleaseSimulationDataConnectionInvoker();
			
            _instance.SetEntity(Entity);
			_instance.SetConnectionKey(ConnectionKey);

			return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args);
		}
		/// <summary>
		/// Invokes command and waits for execution to complete
		/// </summary>
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,object ConnectionKey

		)
		{
            ReleaseSimulationDataConnectionInvoker _instance = new ReleaseSimulationDataConnectionInvoker();
			_instance.SetEntity(Entity);
			_instance.SetConnectionKey(ConnectionKey);
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args).Wait();

		}


		/// <summary>
		/// Creates an instantiation of the invoker
		/// </summary>
		public static ReleaseSimulationDataConnectionInvoker Create()
		{
			return new ReleaseSimulationDataConnectionInvoker();
		}

		/// <summary>
		/// Sets Associated setup container
		/// </summary>
		public ReleaseSimulationDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}

		/// <summary>
		/// Sets Simulation Data Connection Key
		/// </summary>
		public ReleaseSimulationDataConnectionInvoker SetConnectionKey(object ConnectionKey)
		{
			_args["ConnectionKey"] = ConnectionKey;
			return this;
		}

		/// <summary>
		/// Executes command and waits for command to finishes
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args).Wait();
		}

		/// <summary>
		/// Executes command asynchronous 
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args);
		}
	}
	
	/// <summary>
	/// Command to acquire Design Simulation Data Connection Key for a simulation generated mesh
	/// </summary>
	/// <param name="Entity">Associated setup container</param>
	/// <param name="DataType">Type of data referenced</param>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class AcquireSimulationGeneratedMeshConnectionInvoker
	{
		/// <summary>
		/// Name of command
		/// </summary>
		public static string Name = "AcquireSimulationGeneratedMeshConnection";

		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		/// <summary>
		/// Invokes command asynchronously
		/// </summary>
		public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,string DataType

		)
		{
            AcquireSimulationGeneratedMeshConnectionInvoker _instance = new AcquireSimulationGeneratedMeshConnectionInvoker();
			
            _instance.SetEntity(Entity);
			_instance.SetDataType(DataType);

			var connectionKeyOutput = new Melmedex.Core.Commands.Output<System.Guid>();
			_instance.SetConnectionKey(connectionKeyOutput);
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args);
			return connectionKeyOutput;
		}
		/// <summary>
		/// Invokes command and waits for execution to complete
		/// </summary>
		public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,string DataType

		)
		{
            AcquireSimulationGeneratedMeshConnectionInvoker _instance = new AcquireSimulationGeneratedMeshConnectionInvoker();
			_instance.SetEntity(Entity);
			_instance.SetDataType(DataType);
			
			var connectionKeyOutput = new Melmedex.Core.Commands.Output<System.Guid>();
			_instance.SetConnectionKey(connectionKeyOutput);
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args).Wait();
			return connectionKeyOutput.Get();
		}


		/// <summary>
		/// Creates an instantiation of the invoker
		/// </summary>
		public static AcquireSimulationGeneratedMeshConnectionInvoker Create()
		{
			return new AcquireSimulationGeneratedMeshConnectionInvoker();
		}

		/// <summary>
		/// Sets Associated setup container
		/// </summary>
		public AcquireSimulationGeneratedMeshConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}

		/// <summary>
		/// Sets Type of data referenced
		/// </summary>
		public AcquireSimulationGeneratedMeshConnectionInvoker SetDataType(string DataType)
		{
			_args["DataType"] = DataType;
			return this;
		}

		/// <summary>
		/// Sets Simulation Data Connection Key
		/// </summary>
		public AcquireSimulationGeneratedMeshConnectionInvoker SetConnectionKey(object ConnectionKey)
		{
			_args["ConnectionKey"] = ConnectionKey;
			return this;
		}

		/// <summary>
		/// Executes command and waits for command to finishes
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args).Wait();
		}

		/// <summary>
		/// Executes command asynchronous 
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args);
		}
	}
	
	/// <summary>
	/// Command to acquire Design Simulation Data Connection Key for simulation results
	/// </summary>
	/// <param name="Entity">Associated setup container</param>
	/// <param name="DataType">Type of data referenced</param>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class AcquireSimulationResultsConnectionInvoker
	{
		/// <summary>
		/// Name of command
		/// </summary>
		public static string Name = "AcquireSimulationResultsConnection";

		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		/// <summary>
		/// Invokes command asynchronously
		/// </summary>
		public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,string DataType

		)
		{
            AcquireSimulationResultsConnectionInvoker _instance = new AcquireSimulationResultsConnectionInvoker();
			
            _instance.SetEntity(Entity);
			_instance.SetDataType(DataType);

			var connectionKeyOutput = new Melmedex.Core.Commands.Output<System.Guid>();
			_instance.SetConnectionKey(connectionKeyOutput);
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args);
			return connectionKeyOutput;
		}
		/// <summary>
		/// Invokes command and waits for execution to complete
		/// </summary>
		public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,string DataType

		)
		{
            AcquireSimulationResultsConnectionInvoker _instance = new AcquireSimulationResultsConnectionInvoker();
			_instance.SetEntity(Entity);
			_instance.SetDataType(DataType);
			
			var connectionKeyOutput = new Melmedex.Core.Commands.Output<System.Guid>();
			_instance.SetConnectionKey(connectionKeyOutput);
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args).Wait();
			return connectionKeyOutput.Get();
		}


		/// <summary>
		/// Creates an instantiation of the invoker
		/// </summary>
		public static AcquireSimulationResultsConnectionInvoker Create()
		{
			return new AcquireSimulationResultsConnectionInvoker();
		}

		/// <summary>
		/// Sets Associated setup container
		/// </summary>
		public AcquireSimulationResultsConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}

		/// <summary>
		/// Sets Type of data referenced
		/// </summary>
		public AcquireSimulationResultsConnectionInvoker SetDataType(string DataType)
		{
			_args["DataType"] = DataType;
			return this;
		}

		/// <summary>
		/// Sets Simulation Data Connection Key
		/// </summary>
		public AcquireSimulationResultsConnectionInvoker SetConnectionKey(object ConnectionKey)
		{
			_args["ConnectionKey"] = ConnectionKey;
			return this;
		}

		/// <summary>
		/// Executes command and waits for command to finishes
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args).Wait();
		}

		/// <summary>
		/// Executes command asynchronous 
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args);
		}
	}
	
	/// <summary>
	/// Command to acquire Design Simulation Data Connection Key to access project specific data
	/// </summary>
	/// <param name="Entity">Associated setup container</param>
	/// <param name="DataType">Type of data referenced</param>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class AcquireSetupDataConnectionInvoker
	{
		/// <summary>
		/// Name of command
		/// </summary>
		public static string Name = "AcquireSetupDataConnection";

		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		/// <summary>
		/// Invokes command asynchronously
		/// </summary>
		public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,string DataType

		)
		{
            AcquireSetupDataConnectionInvoker _instance = new AcquireSetupDataConnectionInvoker();
			
            _instance.SetEntity(Entity);
			_instance.SetDataType(DataType);

			var connectionKeyOutput = new Melmedex.Core.Commands.Output<System.Guid>();
			_instance.SetConnectionKey(connectionKeyOutput);
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args);
			return connectionKeyOutput;
		}
		/// <summary>
		/// Invokes command and waits for execution to complete
		/// </summary>
		public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,string DataType

		)
		{
            AcquireSetupDataConnectionInvoker _instance = new AcquireSetupDataConnectionInvoker();
			_instance.SetEntity(Entity);
			_instance.SetDataType(DataType);
			
			var connectionKeyOutput = new Melmedex.Core.Commands.Output<System.Guid>();
			_instance.SetConnectionKey(connectionKeyOutput);
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args).Wait();
			return connectionKeyOutput.Get();
		}


		/// <summary>
		/// Creates an instantiation of the invoker
		/// </summary>
		public static AcquireSetupDataConnectionInvoker Create()
		{
			return new AcquireSetupDataConnectionInvoker();
		}

		/// <summary>
		/// Sets Associated setup container
		/// </summary>
		public AcquireSetupDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}

		/// <summary>
		/// Sets Type of data referenced
		/// </summary>
		public AcquireSetupDataConnectionInvoker SetDataType(string DataType)
		{
			_args["DataType"] = DataType;
			return this;
		}

		/// <summary>
		/// Sets Simulation Data Connection Key
		/// </summary>
		public AcquireSetupDataConnectionInvoker SetConnectionKey(object ConnectionKey)
		{
			_args["ConnectionKey"] = ConnectionKey;
			return this;
		}

		/// <summary>
		/// Executes command and waits for command to finishes
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args).Wait();
		}

		/// <summary>
		/// Executes command asynchronous 
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args);
		}
	}
	
	/// <summary>
	/// Command to acquire Design Simulation Data Connection Key to access simulation results data
	/// </summary>
	/// <param name="Entity">Associated container</param>
	/// <param name="AdditionalPrerequisites">list of additional prerequisites</param>
	/// <param name="DataType">Name of data to manipulate</param>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class AcquireSimulationSolutionConnectionInvoker
	{
		/// <summary>
		/// Name of command
		/// </summary>
		public static string Name = "AcquireSimulationSolutionConnection";

		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

		/// <summary>
		/// Invokes command asynchronously
		/// </summary>
		public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,string DataType
			,System.Collections.Generic.List<string> AdditionalPrerequisites

		)
		{
            AcquireSimulationSolutionConnectionInvoker _instance = new AcquireSimulationSolutionConnectionInvoker();
			
            _instance.SetEntity(Entity);
			_instance.SetDataType(DataType);
			_instance.SetAdditionalPrerequisites(AdditionalPrerequisites);

			var connectionKeyOutput = new Melmedex.Core.Commands.Output<System.Guid>();
			_instance.SetConnectionKey(connectionKeyOutput);
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args);
			return connectionKeyOutput;
		}
		/// <summary>
		/// Invokes command and waits for execution to complete
		/// </summary>
		public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,
			Melmedex.Core.DataModel.DataReference Entity
			,string DataType
			,System.Collections.Generic.List<string> AdditionalPrerequisites

		)
		{
            AcquireSimulationSolutionConnectionInvoker _instance = new AcquireSimulationSolutionConnectionInvoker();
			_instance.SetEntity(Entity);
			_instance.SetDataType(DataType);
			_instance.SetAdditionalPrerequisites(AdditionalPrerequisites);
			
			var connectionKeyOutput = new Melmedex.Core.Commands.Output<System.Guid>();
			_instance.SetConnectionKey(connectionKeyOutput);
			
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _instance._args).Wait();
			return connectionKeyOutput.Get();
		}


		/// <summary>
		/// Creates an instantiation of the invoker
		/// </summary>
		public static AcquireSimulationSolutionConnectionInvoker Create()
		{
			return new AcquireSimulationSolutionConnectionInvoker();
		}

		/// <summary>
		/// Sets Associated container
		/// </summary>
		public AcquireSimulationSolutionConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}

		/// <summary>
		/// Sets Name of data to manipulate
		/// </summary>
		public AcquireSimulationSolutionConnectionInvoker SetDataType(string DataType)
		{
			_args["DataType"] = DataType;
			return this;
		}

		/// <summary>
		/// Sets List of additional prerequisites
		/// </summary>
		public AcquireSimulationSolutionConnectionInvoker SetAdditionalPrerequisites(System.Collections.Generic.List<string> AdditionalPrerequisites)
		{
			_args["AdditionalPrerequisites"] = AdditionalPrerequisites;
			return this;
		}

		/// <summary>
		/// Sets Simulation Data Connection Key
		/// </summary>
		public AcquireSimulationSolutionConnectionInvoker SetConnectionKey(object ConnectionKey)
		{
			_args["ConnectionKey"] = ConnectionKey;
			return this;
		}

		/// <summary>
		/// Executes command and waits for command to finishes
		/// </summary>
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args).Wait();
		}

		/// <summary>
		/// Executes command asynchronous 
		/// </summary>
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name,_args);
		}
	}
}
