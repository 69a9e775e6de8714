using System;

using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core
{
	/// <summary>
	/// The alias lets scripts that still call the old query name resolve to this class. Each
	/// journaling entry below ties the query to one container type, so all four are recorded in
	/// journals under this name.
	/// </summary>
	[Melmedex.Core.Commands.QueryAttribute("GetMechanicalSystemType", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Viewer, Namespace = "Mechanical", DeprecatedAlias = "GetSystemTypeObject")]
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "GetMechanicalSystemType")]
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSetup", "GetMechanicalSystemType")]
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "GetMechanicalSystemType")]
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationResults", "GetMechanicalSystemType")]
	public class GetMechanicalSystemType : IQuery
	{
	/// <summary>
	/// Query to return the reference to the container's MechanicalSystemType data entity.
	/// </summary>
		public void Execute(IQueryContext context)
		{

			// The read lock covers only the lookup. Both the early return and the throw below
			// leave the using block first, so the lock is always released before the caller sees a
			// result or an exception.
			using (context.ContainerReadLock(Container))
			{
				// Only the first reference the project yields is used. If a container holds
				// several entities of this type, the rest are ignored, and which one counts as
				// first depends on the order GetDataReferencesByType returns them in.
				foreach (var reference in context.Project.GetDataReferencesByType(Container, "MechanicalSystemType"))
				{
					// The result goes into the caller's Output, not a return value. Callers
					// holding that Output from InvokeAsync see it only once the query has run.
					DataEntity.Set(reference);
					return;
				}
			}
			// This is reached only when the container holds no entity of this type. The message
			// names the container so the missing entity can be traced.
			throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("{0} does not contain the required entity type {1}.", Container.Name, "MechanicalSystemType"));
		}


		/// <summary>
		/// Call this method to execute a new Query and return its unique id string.
		/// </summary>
		/// <param name="context">Context manager.</param>
		/// <param name="Container">Reference to the owning container.</param>
		/// <returns>unique id string that identifies the Query being executed.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			 // Each static invoker builds a fresh query, so concurrent calls never share argument
			 // state or an Output.
			 var query = new Melmedex.Simulation.Core.GetMechanicalSystemType();
			 // The setters are called rather than the fields assigned directly, because each
			 // setter also records the argument name that the kernel reads.
			 query.SetContainer(Container);
			 var returnValue = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			 query.SetDataEntity(returnValue);
			 // The Output is returned before the query has run, and its value is only meaningful
			 // after execution completes.
			 context.InvokeAsync(query);
			 return returnValue;

		}

		/// <summary>
		/// Call this method to execute a new Query that will be blocked until the Query has been executed.
		/// For example, this method can instantiate a Query and directly display its result:
		/// <code>
		/// System.Diagnostics.Debug.WriteLine(invokeAndWait(context, container));
		/// </code>
		/// </summary>
		/// <param name="context">Context manager.</param>
		/// <param name="Container">Reference to the owning container.</param>
		/// <returns>query result.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			 var query = new Melmedex.Simulation.Core.GetMechanicalSystemType();
			 query.SetContainer(Container);
			 var returnValue = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			 query.SetDataEntity(returnValue);
			 var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			 // Marks the invocation as one the caller blocks on before Wait is called. Per the
			 // remarks above, calling this from the UI thread can lock the application.
			 configuration.WillBeWaitedFor = true;
			 context.InvokeAsync(configuration, query).Wait();
			 // Get is read only after Wait returns, so the Output is populated here unless
			 // execution threw.
			 return returnValue.Get();

		}

		/// <summary>
		/// Call this method to execute a new Query and return its unique id string.
		/// A progress monitor is usually created when invoking Commands from the GUI. It is visible in the
		/// status bar.
		/// </summary>
		/// <param name="context">Context manager.</param>
		/// <param name="progressMonitor">Wrapper around a task that is executed in the query.</param>
		/// <param name="Container">Reference to the owning container.</param>
		/// <returns>unique id string that identifies the Query being executed.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			 var query = new Melmedex.Simulation.Core.GetMechanicalSystemType();
			 query.SetContainer(Container);
			 var returnValue = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			 query.SetDataEntity(returnValue);
			 context.InvokeAsync(progressMonitor, query);
			 return returnValue;

		}

		/// <summary>
		/// Call this method to execute a new Query that will be blocked until the Query has been executed.
		/// For example, this method can instantiate a Query and directly display its result:
		/// <code>
		/// System.Diagnostics.Debug.WriteLine(invokeAndWait(context, container));
		/// </code>
		/// A progress monitor is usually created when invoking Commands from the GUI. It is visible in the
		/// status bar.
		/// </summary>
		/// <param name="context">Context manager.</param>
		/// <param name="progressMonitor">Wrapper around a task that is executed in the query.</param>
		/// <param name="Container">Reference to the owning container.</param>
		/// <returns>query result.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			 var query = new Melmedex.Simulation.Core.GetMechanicalSystemType();
			 query.SetContainer(Container);
			 var returnValue = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			 query.SetDataEntity(returnValue);
			 var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			 configuration.WillBeWaitedFor = true;
			 // The monitor travels inside the configuration here, because the waited overload of
			 // InvokeAsync takes a configuration rather than a monitor.
			 configuration.ProgressMonitor = progressMonitor;
			 context.InvokeAsync(configuration, query).Wait();
			 return returnValue.Get();

		}

		/// <summary>
		/// Call this method to execute a new Query and return its unique id string.
		/// </summary>
		/// <param name="context">Context manager.</param>
		/// <param name="invokeConfiguration">Extra execution configuration parameters.</param>
		/// <param name="Container">Reference to the owning container.</param>
		/// <returns>unique id string that identifies the Query being executed.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			 var query = new Melmedex.Simulation.Core.GetMechanicalSystemType();
			 query.SetContainer(Container);
			 var returnValue = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			 query.SetDataEntity(returnValue);
			 context.InvokeAsync(invokeConfiguration, query);
			 return returnValue;

		}

		/// <summary>
		/// Call this method to execute a new Query that will be blocked until the Query has been executed.
		/// For example, this method can instantiate a Query and directly display its result:
		/// <code>
		/// System.Diagnostics.Debug.WriteLine(invokeAndWait(context, container));
		/// </code>
		/// </summary>
		/// <param name="context">Context manager.</param>
		/// <param name="invokeConfiguration">Extra execution configuration parameters.</param>
		/// <param name="Container">Reference to the owning container.</param>
		/// <returns>query result.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			 var query = new Melmedex.Simulation.Core.GetMechanicalSystemType();
			 query.SetContainer(Container);
			 var returnValue = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			 query.SetDataEntity(returnValue);
			 // The configuration is cloned before WillBeWaitedFor is set, so the caller's object
			 // is never changed and can be reused for asynchronous calls.
			 invokeConfiguration = invokeConfiguration.Clone();
			 invokeConfiguration.WillBeWaitedFor = true;
			 context.InvokeAsync(invokeConfiguration, query).Wait();
			 return returnValue.Get();

		}

		/// <summary>
		/// Use this method to execute a new Query with the current context.
		/// If no context is set, the new query will be executed with the current application context if any.
		/// </summary>
		/// <param name="Container">Reference to the owning container.</param>
		/// <returns>unique id string that identifies the Query being executed.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.Simulation.Core.GetMechanicalSystemType();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetDataEntity(returnValue);
			// Without an explicit context, this goes through CurrentContext.AsQueryContext, so the
			// result depends on whichever context is current on the calling thread.
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
			return returnValue;

		}

		/// <summary>
		/// Use this method to execute a new Query that will be blocked until the Query has been executed with the current context.
		/// If no context is set, the new query will be executed with the current application context if any. The invokeAndWait method is blocking: 
		/// it cannot be executed from the UI thread otherwise it
		/// would lead to a lock of the application.
		/// For example, this method can instantiate a Query and directly display its result:
		/// <code>
		/// System.Diagnostics.Debug.WriteLine(invokeAndWait(container));
		/// </code>
		/// </summary>
		/// <param name="Container">Reference to the owning container.</param>
		/// <returns>query result.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.Simulation.Core.GetMechanicalSystemType();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetDataEntity(returnValue);
			var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
			return returnValue.Get();

		}

		/// <summary>
		/// Use this method to execute a new Query with the current context and an extra execution configuration.
		/// If no context is set, the new query will be executed with the current application context if any.
		/// </summary>
		/// <param name="invokeConfiguration">Extra execution configuration parameters.</param>
		/// <param name="Container">Reference to the owning container.</param>
		/// <returns>unique id string that identifies the Query being executed.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.Simulation.Core.GetMechanicalSystemType();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetDataEntity(returnValue);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return returnValue;

		}

		/// <summary>
		/// Use this method to execute a new Query that will be blocked until the Query has been executed with the current context.
		/// If no context is set, the new query will be executed with the current application context if any. The invokeAndWait method is blocking: 
		/// it cannot be executed from the UI thread otherwise it
		/// would lead to a lock of the application.
		/// For example, this method can instantiate a Query and directly display its result:
		/// <code>
		/// System.Diagnostics.Debug.WriteLine(invokeAndWait(context, container));
		/// </code>
		/// </summary>
		/// <param name="invokeConfiguration">Extra execution configuration parameters.</param>
		/// <param name="Container">Reference to the owning container.</param>
		/// <returns>query result.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new Melmedex.Simulation.Core.GetMechanicalSystemType();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			query.SetDataEntity(returnValue);
			// Cloned for the same reason as the context overload: the caller's configuration must
			// stay unchanged.
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return returnValue.Get();

		}

		/// <summary>
		/// Creates a new instance of GetMechanicalSystemType that can be executed later asynchronously.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetMechanicalSystemType Create()
		{
			// No arguments are recorded and no Output is attached. The instance InvokeAsync and
			// InvokeAndWait methods create the Output on demand, but Container must still be set
			// before running.
			return new GetMechanicalSystemType();
		}

		/// <summary>
		/// Creates a new instance of GetMechanicalSystemType that can be executed later asynchronously.
		/// </summary>
		/// <param name="Container">Reference to the owning container.</param>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetMechanicalSystemType Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var instance = new GetMechanicalSystemType();
			// Creates the Output up front, so the instance can be run right away or its Output
			// handed out before execution.
			instance.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
			instance.SetDataEntity(returnValue);
			return instance;

		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetMechanicalSystemType SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			this.Container = new_Container;
			// The name is appended each time the setter is called, so repeated calls leave
			// duplicate entries in the list.
			this._arguments_.Add("Container");
			return this;
		}
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetMechanicalSystemType SetDataEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_DataEntity)
		{
			this.DataEntity = new_DataEntity;
			// The return-value slot is also recorded as specified, so the kernel writes into this
			// Output instead of supplying a default.
			this._arguments_.Add("DataEntity");
			return this;
		}


		[ParameterAttribute]
		public  Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
		/// <summary>
		/// Flagged as the return value, so the kernel treats DataEntity as the query's output
		/// rather than an input.
		/// </summary>
		[ParameterAttribute(IsReturnValue = true)]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity;



		/// <summary>
		/// Call this method to execute this Query synchronously.
		/// </summary>
		/// <param name="context">Context manager.</param> 
		/// <returns>query result.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context)
		{
			// Supplies an Output only when none was set, so an Output attached earlier by Create
			// or a setter is kept and filled.
			if (this.DataEntity == null)
			{
				this.SetDataEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			// The instance is passed as is, so any arguments already set on it are the ones that
			// run.
			context.InvokeAsync(this).Wait();
			return this.DataEntity.Get();
		}

		/// <summary>
		/// Call this method to execute this Query.
		/// </summary>
		/// <param name="context">Context manager.</param> 
		/// <returns>unique id string that identifies this Query being executed.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context)
		{
			// Same lazy Output creation as the synchronous path, so the returned Output is never
			// null.
			if (this.DataEntity == null)
			{
				this.SetDataEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(this);
			return this.DataEntity;
		}

		/// <summary>
		/// Call this method to execute this Query synchronously.
		/// A progress monitor is usually created when invoking Commands from the GUI. It is visible in the
		/// status bar.
		/// </summary>
		/// <param name="context">Context manager.</param>
		/// <param name="progressMonitor">Wrapper around a task that is executed in the query.</param> 
		/// <returns>query result.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (this.DataEntity == null)
			{
				this.SetDataEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.DataEntity.Get();
		}

		/// <summary>
		/// Call this method to execute this Query.
		/// A progress monitor is usually created when invoking Commands from the GUI. It is visible in the
		/// status bar.
		/// </summary>
		/// <param name="context">Context manager.</param>
		/// <param name="progressMonitor">Wrapper around a task that is executed in the query.</param> 
		/// <returns>unique id string that identifies this Query being executed.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (this.DataEntity == null)
			{
				this.SetDataEntity(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return this.DataEntity;
		}
		/// <summary>
		/// Specifies which arguments have explicitly been set by the setters. This is used by the kernel
		/// when the command is executed, to avoid assigning default values to the undefined arguments.
		/// In most cases, do not call this method directly, and use a setter to specify the arguments that
		/// should be made available to the Execute function if specified by the caller.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				// Returns the backing list itself, not a copy, so it reflects every setter call
				// made before and after it is read.
				return this._argumentsList_;
			}
			set
			{
				// The incoming sequence is copied into a new list, so later changes to the
				// caller's collection do not affect the recorded arguments. A null value makes the
				// List constructor throw.
				this._argumentsList_ = new System.Collections.Generic.List<string>(value);
			}
		}

		/// <summary>
		/// Query documentation accessor, mainly used by kernel help function.
		/// </summary>
		/// <param name="paramName">Name of the parameter for which documentation is requested.
		/// If the parameter name is empty, the method returns documentation for the command itself. In this case,
		/// the method may return null if no documentation was found (equivalent to requesting the documentation of an
		/// unknown command).</param>
		/// <returns>XML documentation of the requested parameter or null if no documentation was found.</returns>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			// An empty name asks for the query's own documentation. paramName is dereferenced
			// here, so a null name throws instead of returning null.
			if (paramName.Length == 0)
			{
				return "<summary>\r\n Query to return the reference to the container's MechanicalSystemType data entity.\r\n </summary>";
			}

			if (paramName == "Container")
			{
				return @"Reference to the owning container.";
			}

			if (paramName == "DataEntity")
			{
				return @"A reference to the requested MechanicalSystemType data entity.";
			}

			// Any name that is not a declared parameter gets null, the same answer as for an
			// unknown command.
			return null;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _argumentsList_;

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				// Created lazily, so instances built by Create() with no setters carry no list
				// until the first argument is recorded.
				if (this._argumentsList_ == null)
				{
					this._argumentsList_ = new System.Collections.Generic.List<string>();
				}
				return _argumentsList_;
			}
		}
}
}
