using Melmedex.Core.DataSpecs;
#pragma warning disable 1591

namespace  Melmedex.Simulation.Core.Commands
{

	/// <summary>
	/// Registers the command under the name "ResultsSourcesChanged" in the "Mechanical" namespace
	/// and exposes it only at the local API level.
	/// </summary>
	[global::Melmedex.Core.Commands.CommandAttribute("ResultsSourcesChanged", Namespace="Mechanical", Exposure = global::Melmedex.Core.DataSpecs.ExposureLevel.LocalAPI)]
	public class ResultsSourcesChanged : global::Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
	{
		///<summary>
		/// 
		/// Container Object
		/// 
		///</summary>
		[global::Melmedex.Core.Commands.ParameterAttribute(IsOptional = true)]
		public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

		///<summary>
		/// 
		/// SourceContainerDictionary Object
		/// 
		///</summary>
		[global::Melmedex.Core.Commands.ParameterAttribute(IsOptional = true)]
		public global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers;

		/// <summary>
		/// This flag is public so the command infrastructure can record whether the argument list
		/// has already been processed.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private global::System.Collections.Generic.List<string> _argumentsList_;
		///<summary>
		/// 
		/// Command execution code.
		/// 
		///</summary>
				public override void ExecuteCommand(global::Melmedex.Core.Commands.IFullContext context)
		{
			 // The helper is built only for what its constructor does with the container and its
			 // sources; the instance is never kept. It runs before the system lookup, so the
			 // container is wired to its sources even when the method returns early below.
			 new Melmedex.Simulation.Core.ContainerSourceHelper ((global::Melmedex.Core.Commands.IProtectedContext)context, Container, SourceContainers);

            string directoryName = context.Project.GetUniqueSystemDirectoryName(Container);

            // A null or empty directory name means no owning analysis system can be found, so the
            // command ends here with only the source wiring done.
            if (string.IsNullOrEmpty(directoryName)) return;

            // The directory name from the project is turned back into the data reference of the
            // system that owns it; that reference is what receives the marker.
            global::Melmedex.Core.DataModel.DataReference dataRef = Melmedex.Simulation.Core.CellUIDisplayHelper.GetSystemFromUniqueDirectory(context, directoryName);

            if (dataRef == null)
            {
                return;
            }

            if (dataRef != null)
            {
                // The system's "Attributes" property is read as a string-to-string dictionary and
                // then checked for the "AlreadyInSystem" key.
                global::System.Collections.Generic.Dictionary<string, string> referencedAttribs = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<global::System.Collections.Generic.Dictionary<string, string>>((global::Melmedex.Core.Commands.IQueryContext)context, dataRef, "Attributes");

                // The marker is added only once. On later runs the key is already there, so the
                // dictionary is left as it is and no property write happens.
                if (!referencedAttribs.ContainsKey("AlreadyInSystem"))
                {
                    referencedAttribs.Add("AlreadyInSystem", "Yes");
                    // The dictionary read above is changed and then written back through
                    // SetProperty, so the new entry is stored in the data model as well as in the
                    // local object.
                    Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<global::System.Collections.Generic.Dictionary<string, string>>(context, dataRef, "Attributes", referencedAttribs);
                }
            }
		}

		/// <summary>
		/// This runs on the arguments before the command executes. It throws
		/// InvalidOperationException when a given container is not a simulation results container.
		/// </summary>
		public override void ValidateArguments(global::Melmedex.Core.Commands.IFullContext context)
		{
			// Container is optional, so a null container passes validation and no type check is
			// made.
			if ( Container == null ) return;
			string containerType = context.Project.GetContainerType(Container);
			// The container type must equal this exact string. The comparison is ordinal and
			// case-sensitive, so any other type, or a difference only in letter case, is rejected.
			if ( !containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationResults") )
			{
				throw new global::System.InvalidOperationException(global::Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
			}

		}

		///<summary>
		/// 
		/// Strongly-typed asynchronous invocation method.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
		{
			var command = new global::Melmedex.Simulation.Core.Commands.ResultsSourcesChanged(); // (ResultsSourcesChanged)Create() does the same but is less clear
			// Setting the arguments through the setters, rather than assigning the fields, also
			// records each name as a specified argument.
			command.SetContainer(Container);
			command.SetSourceContainers(SourceContainers);
			return context.InvokeAsync(command);
		}

		///<summary>
		/// 
		/// Strongly-typed synchronous invocation method.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
		{
			var command = new global::Melmedex.Simulation.Core.Commands.ResultsSourcesChanged(); // (ResultsSourcesChanged)Create() does the same but is less clear
			command.SetContainer(Container);
			command.SetSourceContainers(SourceContainers);
			var configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
			// The framework is told before invocation that the caller will block on the result,
			// and Wait then blocks until the command finishes.
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}

		///<summary>
		/// 
		/// Strongly-typed asynchronous invocation method with progress monitoring.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
		{
			var command = new global::Melmedex.Simulation.Core.Commands.ResultsSourcesChanged(); // (ResultsSourcesChanged)Create() does the same but is less clear
			command.SetContainer(Container);
			command.SetSourceContainers(SourceContainers);
			return context.InvokeAsync(progressMonitor, command);
		}

		///<summary>
		/// 
		/// Strongly-typed synchronous invocation method with progress monitoring.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
		{
			var command = new global::Melmedex.Simulation.Core.Commands.ResultsSourcesChanged(); // (ResultsSourcesChanged)Create() does the same but is less clear
			command.SetContainer(Container);
			command.SetSourceContainers(SourceContainers);
			var configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			// The monitor goes on the configuration here because this overload passes only the
			// configuration and the command to InvokeAsync.
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, command).Wait();
		}

		///<summary>
		/// 
		/// Strongly-typed asynchronous invocation method with InvokeConfiguration.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
		{
			var command = new global::Melmedex.Simulation.Core.Commands.ResultsSourcesChanged(); // (ResultsSourcesChanged)Create() does the same but is less clear
			command.SetContainer(Container);
			command.SetSourceContainers(SourceContainers);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		///<summary>
		/// 
		/// Strongly-typed synchronous invocation method with InvokeConfiguration.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
		{
			var command = new global::Melmedex.Simulation.Core.Commands.ResultsSourcesChanged(); // (ResultsSourcesChanged)Create() does the same but is less clear
			command.SetContainer(Container);
			command.SetSourceContainers(SourceContainers);
			// The caller's configuration is cloned before WillBeWaitedFor is set, so the object
			// passed in is never changed.
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		///<summary>
		/// 
		/// Strongly-typed asynchronous invocation method (uses the current context).
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
		{
			var command = new global::Melmedex.Simulation.Core.Commands.ResultsSourcesChanged(); // (ResultsSourcesChanged)Create() does the same but is less clear
			command.SetContainer(Container);
			command.SetSourceContainers(SourceContainers);
			// With no context passed in, the command is invoked on the ambient current context.
			return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		///<summary>
		/// 
		/// Strongly-typed synchronous invocation method (uses the current context).
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
		{
			var command = new global::Melmedex.Simulation.Core.Commands.ResultsSourcesChanged(); // (ResultsSourcesChanged)Create() does the same but is less clear
			command.SetContainer(Container);
			command.SetSourceContainers(SourceContainers);
			var configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}

		///<summary>
		/// 
		/// Strongly-typed asynchronous invocation method with InvokeConfiguration (uses the current context).
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
		{
			var command = new global::Melmedex.Simulation.Core.Commands.ResultsSourcesChanged(); // (ResultsSourcesChanged)Create() does the same but is less clear
			command.SetContainer(Container);
			command.SetSourceContainers(SourceContainers);
			return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		///<summary>
		/// 
		/// Strongly-typed synchronous invocation method with InvokeConfiguration (uses the current context).
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
		{
			var command = new global::Melmedex.Simulation.Core.Commands.ResultsSourcesChanged(); // (ResultsSourcesChanged)Create() does the same but is less clear
			command.SetContainer(Container);
			command.SetSourceContainers(SourceContainers);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		///<summary>
		///
		/// Strongly-typed command factory for use with the command builder.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ResultsSourcesChanged Create()
		{
			return new ResultsSourcesChanged();
		}

		///<summary>
		///
		/// Strongly-typed command factory for use with the command builder.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ResultsSourcesChanged Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, global::Melmedex.ProjectSchematic.SourceContainerDictionary SourceContainers)
		{
			// This builds the same command as the static invoke methods but returns it without
			// invoking it, so the caller can configure it further.
			var command = new global::Melmedex.Simulation.Core.Commands.ResultsSourcesChanged(); // (ResultsSourcesChanged)Create() does the same but is less clear
			command.SetContainer(Container);
			command.SetSourceContainers(SourceContainers);
			return command;
		}

		/// <summary>
		/// The setter returns this so calls can be chained, as the factory and invoke methods do.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ResultsSourcesChanged SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			Container = new_Container;
			// Each call appends the name, so setting the same argument twice lists it twice.
			_arguments_.Add("Container");
			return this;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ResultsSourcesChanged SetSourceContainers(global::Melmedex.ProjectSchematic.SourceContainerDictionary new_SourceContainers)
		{
			SourceContainers = new_SourceContainers;
			_arguments_.Add("SourceContainers");
			return this;
		}

		///<summary>
		/// 
		/// Convenience synchronous invocation method.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
		{
			// This waits on the invocation without a WillBeWaitedFor configuration, unlike the
			// static InvokeAndWait methods.
			context.InvokeAsync(this).Wait();
		}

		///<summary>
		/// 
		/// Convenience asynchronous invocation method.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		///<summary>
		/// 
		/// Convenience synchronous invocation method with progress monitoring.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
		{
			// Unlike the static overloads, the progress monitor comes before the context in this
			// method's parameters.
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		///<summary>
		/// 
		/// Convenience asynchronous invocation method with progress monitoring.
		/// 
		///</summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			// This returns null until an argument has been set or the list has been assigned,
			// because the list is created only on first use.
			get { return _argumentsList_; }
			// The incoming sequence is copied into a new list, so later changes to the caller's
			// sequence do not affect the command. A null value throws ArgumentNullException from
			// the List constructor.
			set { _argumentsList_ = new global::System.Collections.Generic.List<string>(value); }
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			// No documentation is returned for any parameter name.
			return null;
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private global::System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				// The list is created on first access, so the setters can add names without a
				// constructor having to allocate it.
				if (_argumentsList_ == null)
				{
					_argumentsList_ = new global::System.Collections.Generic.List<string>();
				}
				return _argumentsList_;
			}
		}
	}
}

#pragma warning restore 1591
