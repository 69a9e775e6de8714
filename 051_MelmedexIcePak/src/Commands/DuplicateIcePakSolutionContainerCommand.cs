using System.ComponentModel; using System.Collections.Generic; using System.CodeDom.Compiler;  using Melmedex.Core.Locale; using Melmedex.Core.Commands; using Melmedex.Core.DataSpecs; using Melmedex.Core.DataModel.ProjectSystem; 
using System.Collections.ObjectModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects; 
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.IceUtils;
using Melmedex.IcePak.Core;
using Melmedex.IcePak.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.IcePak.Commands {
	[Command("DuplicateIcePakSolutionContainerCommand", Exposure = ExposureLevel.Api)]
	public class DuplicateIcePakSolutionContainerCommand : ICommand, ICommandBase {
		#region Arguments
        //name of new Icepak design
		[Parameter] public string Name;

		//Container is be the container reference handle that will be used to operate
		//on the existing schematic component to be duplicated.
		[Parameter] public DataContainerReference Container;

		///<summary>This Dictionary packages all the container references which were copied for the upstream system participants.
		///Key references the original container that was duplicated.
		///Value references the resulting container copy.
		///An IcePak addin can use this information to find any dependencies that were copied upstream by the framework.
		///These references need to be restored since the copies passed to the Addin during DuplicateDesign argument list
		///will have copies of its upstream connections whereas the new container copy's are not pointing to the correct reference.
		///Also need to update the containers design point input parameters with the appropriate container reference copies.
		///</summary>
		[Parameter] public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;
		#endregion

		#region Returns
		[Parameter(IsOptional = true)] public Output<DataContainerReference> CreatedContainer;
		#endregion

		public void Execute(IFullContext context) {
			///Container must always be non-null for Execute to proceed
			if (Container == null) {
				throw new System.ArgumentNullException("Container", Message.Format("Container cannot be null"));
			}

			///Get the component data to replicate
			string containerType = context.Project.GetContainerType(Container);
			var newContainerData = new DataObjectContainer(containerType);
			var newContainerRef = context.Project.AddContainer(newContainerData, this.Name, Addin.IcepakContainerKey);

			DataObjectContainer dataContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, Addin.IcepakContainerKey);
			StandardDataObjectReplicator replicator = new StandardDataObjectReplicator(dataContainer, newContainerData, context.Project);

			List<string> algorithm = new List<string>();
			algorithm.Add("ComponentSolveSettingsForAddin");
			algorithm.Add("ComponentSettingsForRsmDpUpdate");
			algorithm.Add("ExpertProperties");

			using (context.ContainerReadLock(Container)) {
				using (context.ContainerWriteLock(newContainerRef)) {
					replicator.Replicate(algorithm);
				}
			}

			ReadOnlyCollection<DataReference> newContainerRefForComponent = GetComponentsForContainerQuery.InvokeAndWait(context, Container, false);
		    ComponentState newContainerReferencesForComponent = GetComponentStateQuery.InvokeAndWait(context, newContainerRefForComponent[0]);

			if (newContainerReferencesForComponent.State == State.Consistent) {
                Melmedex.IceUtils.Utilities.SignalRefreshed(context, newContainerRef, Addin.IcepakContainerKey);
			}

			//create new results file
			using (context.ContainerWriteLock(newContainerRef)) {
				ResultsDataObject resultsDataObject = new ResultsDataObject("IcePakResults", newContainerData);
			}

			Output.SetIfNotNull(CreatedContainer, newContainerRef);
		}

			#region Submit Methods
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap).SetCreatedContainer(CreatedContainer);
			return context.InvokeAsync(command );
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap).SetCreatedContainer(CreatedContainer);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command ).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap).SetCreatedContainer(CreatedContainer);
			return context.InvokeAsync(progressMonitor, command );
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap).SetCreatedContainer(CreatedContainer);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command ).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap).SetCreatedContainer(CreatedContainer);
			return context.InvokeAsync(invokeConfiguration, command );
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap).SetCreatedContainer(CreatedContainer);
			invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command ).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap).SetCreatedContainer(CreatedContainer);
			return CurrentContext.AsCommandContext.InvokeAsync(command );
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap).SetCreatedContainer(CreatedContainer);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command ).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap).SetCreatedContainer(CreatedContainer);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command );
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap).SetCreatedContainer(CreatedContainer);
			invokeConfiguration = invokeConfiguration.Clone(); invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command ).Wait();
		}

		#endregion

		#region Standard underlying functionality
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DuplicateIcePakSolutionContainerCommand Create() {
			return new DuplicateIcePakSolutionContainerCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DuplicateIcePakSolutionContainerCommand Create(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap);
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DuplicateIcePakSolutionContainerCommand Create(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer) {
			var command = new DuplicateIcePakSolutionContainerCommand();
			command.SetName(Name).SetContainer(Container).SetUpstreamContainerMap(UpstreamContainerMap).SetCreatedContainer(CreatedContainer);
			return command;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DuplicateIcePakSolutionContainerCommand SetName(System.String new_Name) {
			Name = new_Name;
			
			_arguments_.Add("Name");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DuplicateIcePakSolutionContainerCommand SetContainer(DataContainerReference new_Container) {
			Container = new_Container;
			
			_arguments_.Add("Container");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DuplicateIcePakSolutionContainerCommand SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> new_UpstreamContainerMap) {
			UpstreamContainerMap = new_UpstreamContainerMap;
			
			_arguments_.Add("UpstreamContainerMap");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DuplicateIcePakSolutionContainerCommand SetCreatedContainer(Output<DataContainerReference> new_CreatedContainer) {
			CreatedContainer = new_CreatedContainer;
			
			_arguments_.Add("CreatedContainer");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context) {
			context.InvokeAsync(this).Wait();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context) {
			return context.InvokeAsync(this);
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,IProtectedContext context) {
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,IProtectedContext context) {
			return context.InvokeAsync(progressMonitor, this);
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Boolean _IsArgListProcessed_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_ {
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName) {
			return null;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _arguments_ {
			get {
				if (_argumentsList_ == null) {
					_argumentsList_ = new List<string>();
				}
				return _argumentsList_;
			}
		}
		#endregion
	}
}
