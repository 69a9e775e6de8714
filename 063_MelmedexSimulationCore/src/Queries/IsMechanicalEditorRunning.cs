/*
 * Reports whether the mechanical editor for a container's system is running. Execute looks up the
 * system reference for Container, gets the matching SimulationConnection from Addin, and stores
 * its IsRunning result in the MechanicalEditorRunning output. The static InvokeAsync/InvokeAndWait
 * overloads each build a new query, set Container and a fresh output through the setters, and
 * submit it either to the given context or to CurrentContext.AsQueryContext. The setters also
 * record each argument name in the specified-argument list that the kernel reads. The async forms
 * return the output right away. The wait forms mark the configuration WillBeWaitedFor, block on
 * Wait, and then read the output.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melviren.Simulation.RemoteItf;
using Melmedex.Core;
using Melmedex.Simulation.Core.DataModel;
using System.Collections.Generic;


namespace Melmedex.Simulation.Core.Queries
{
	/// <summary>
	/// Registered under the name IsMechanicalEditorRunning in the Mechanical namespace with Hidden
	/// exposure.
	/// </summary>
	[global::Melmedex.Core.Commands.QueryAttribute("IsMechanicalEditorRunning", Namespace = "Mechanical", Exposure = global::Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
	public class IsMechanicalEditorRunning : IQuery
	{
		/// <summary>
		/// Runs in the kernel once the query is invoked. MechanicalEditorRunning must already hold
		/// an Output, or the Set call fails. Every static overload, Create(Container) and the
		/// instance invoke methods supply one. Create() with no arguments does not.
		/// </summary>
		public void Execute(IQueryContext context)
		{
			Melmedex.Core.DataModel.DataReference originalSystemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
			// A container with no resolvable system stops the query here with
			// InvalidOperationException, before any connection lookup, and the message names the
			// container.
			if (originalSystemReference == null)
			{
				throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Unable to get system reference for container {0}.", Container.Name));
			}

			// The connection lookup takes both the system reference and the container, so the same
			// system seen from different containers goes through this one call.
			SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(context, originalSystemReference, this.Container);
			this.MechanicalEditorRunning.Set(simulationConnection.IsRunning());

		}

		/// <summary>
		/// Returns the output before Execute has run. Its value can be read only after the kernel
		/// finishes the query.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<bool> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new IsMechanicalEditorRunning();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<bool>();
			query.SetMechanicalEditorRunning(returnValue);
			context.InvokeAsync(query);
			return returnValue;
		}

		/// <summary>
		/// Uses a fresh configuration with WillBeWaitedFor set, blocks on the task from
		/// InvokeAsync, then reads the value Execute stored in returnValue.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new IsMechanicalEditorRunning();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<bool>();
			query.SetMechanicalEditorRunning(returnValue);
			var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, query).Wait();
			return returnValue.Get();
		}

		/// <summary>
		/// The progress monitor goes straight to the context's InvokeAsync overload rather than
		/// into a configuration.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<bool> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new IsMechanicalEditorRunning();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<bool>();
			query.SetMechanicalEditorRunning(returnValue);
			context.InvokeAsync(progressMonitor, query);
			return returnValue;
		}

		/// <summary>
		/// Unlike the async form, the monitor is attached to a new configuration, because the
		/// waited call needs WillBeWaitedFor on that same configuration.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new IsMechanicalEditorRunning();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<bool>();
			query.SetMechanicalEditorRunning(returnValue);
			var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, query).Wait();
			return returnValue.Get();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<bool> InvokeAsync(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new IsMechanicalEditorRunning();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<bool>();
			query.SetMechanicalEditorRunning(returnValue);
			context.InvokeAsync(invokeConfiguration, query);
			return returnValue;
		}

		/// <summary>
		/// The caller's configuration is cloned before WillBeWaitedFor is set. A configuration
		/// shared across calls therefore keeps its original flag, and a later async call with it is
		/// not marked as waited for.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new IsMechanicalEditorRunning();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<bool>();
			query.SetMechanicalEditorRunning(returnValue);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return returnValue.Get();
		}

		/// <summary>
		/// Same as the context overload, but submits through CurrentContext.AsQueryContext, so the
		/// caller needs no context of its own.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new IsMechanicalEditorRunning();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<bool>();
			query.SetMechanicalEditorRunning(returnValue);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
			return returnValue;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new IsMechanicalEditorRunning();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<bool>();
			query.SetMechanicalEditorRunning(returnValue);
			var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
			return returnValue.Get();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new IsMechanicalEditorRunning();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<bool>();
			query.SetMechanicalEditorRunning(returnValue);
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return returnValue;
		}

		/// <summary>
		/// Also clones the caller's configuration, so setting WillBeWaitedFor does not leak back
		/// into the passed object.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var query = new IsMechanicalEditorRunning();
			query.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<bool>();
			query.SetMechanicalEditorRunning(returnValue);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return returnValue.Get();
		}

		/// <summary>
		/// No argument is set, so _argumentsList_ stays null and _SpecifiedArguments_ returns null
		/// until a setter runs.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static IsMechanicalEditorRunning Create()
		{
			return new IsMechanicalEditorRunning();
		}

		/// <summary>
		/// Prepares a query with both Container and a fresh output set, ready for the instance
		/// invoke methods.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static IsMechanicalEditorRunning Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var instance = new IsMechanicalEditorRunning();
			instance.SetContainer(Container);
			var returnValue = new Melmedex.Core.Commands.Output<bool>();
			instance.SetMechanicalEditorRunning(returnValue);
			return instance;
		}

		/// <summary>
		/// Records "Container" as specified so the kernel does not assign it a default. Each call
		/// appends again, so calling twice lists the name twice. Returns this for chaining.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IsMechanicalEditorRunning SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			this.Container = new_Container;
			this._arguments_.Add("Container");
			return this;
		}

		/// <summary>
		/// Replaces the output object that Execute writes to and records "MechanicalEditorRunning"
		/// as specified. Outputs obtained earlier are no longer updated.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IsMechanicalEditorRunning SetMechanicalEditorRunning(Melmedex.Core.Commands.Output<bool> new_MechanicalEditorRunning)
		{
			this.MechanicalEditorRunning = new_MechanicalEditorRunning;
			this._arguments_.Add("MechanicalEditorRunning");
			return this;
		}

		/// <summary>
		/// Input parameter. Execute reads it both to find the system and for the error message.
		/// </summary>
		[ParameterAttribute]
		public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
		/// <summary>
		/// Marked as the query's return value. Execute fills it through Set.
		/// </summary>
		[ParameterAttribute(IsReturnValue = true)]
		public Melmedex.Core.Commands.Output<bool> MechanicalEditorRunning;

		/// <summary>
		/// Creates an output only if none is set, so an output supplied through Create(Container)
		/// or the setter is reused and stays valid for the caller.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool InvokeAndWait(IQueryContext context)
		{
			if (this.MechanicalEditorRunning == null)
			{
				this.SetMechanicalEditorRunning(new Melmedex.Core.Commands.Output<bool>());
			}
			context.InvokeAsync(this).Wait();
			return this.MechanicalEditorRunning.Get();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<bool> InvokeAsync(IQueryContext context)
		{
			if (this.MechanicalEditorRunning == null)
			{
				this.SetMechanicalEditorRunning(new Melmedex.Core.Commands.Output<bool>());
			}
			context.InvokeAsync(this);
			return this.MechanicalEditorRunning;
		}

		/// <summary>
		/// Note the parameter order: the progress monitor comes before the context, the reverse of
		/// the static overloads.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (this.MechanicalEditorRunning == null)
			{
				this.SetMechanicalEditorRunning(new Melmedex.Core.Commands.Output<bool>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.MechanicalEditorRunning.Get();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (this.MechanicalEditorRunning == null)
			{
				this.SetMechanicalEditorRunning(new Melmedex.Core.Commands.Output<bool>());
			}
			context.InvokeAsync(progressMonitor, this);
			return this.MechanicalEditorRunning;
		}

		/// <summary>
		/// The getter returns the live backing list, which may be null. The setter copies the given
		/// sequence into a new list, so later setter calls do not change the caller's collection. A
		/// null value makes the List constructor throw ArgumentNullException.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return this._argumentsList_;
			}
			set
			{
				this._argumentsList_ = new System.Collections.Generic.List<string>(value);
			}
		}

		/// <summary>
		/// An empty name returns a summary element with an empty body. "Container" and
		/// "MechanicalEditorRunning" return empty strings. Any other name returns null. A null
		/// paramName throws when Length is read.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n \r\n </summary>";
			}

			if (paramName == "Container")
			{
				return "";
			}

			if (paramName == "MechanicalEditorRunning")
			{
				return "";
			}

			return null;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _argumentsList_;

		/// <summary>
		/// Creates the backing list on first use, so the setters never append to null. This list
		/// and _SpecifiedArguments_ share the same storage.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				if (this._argumentsList_ == null)
				{
					this._argumentsList_ = new System.Collections.Generic.List<string>();
				}
				return _argumentsList_;
			}
		}
	
}
}
