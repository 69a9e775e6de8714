namespace Melmedex.FEModeler.Core.Commands
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using global::Melmedex.Core.Commands;
	using global::Melmedex.Core.DataModel;
	using global::Melmedex.Core.DataModel.DataObjects;
	using global::Melmedex.Core.DataModel.ProjectSystem;
	using global::Melmedex.Core.DataSpecs;
	using global::Melmedex.Core.Locale;
	using global::Melmedex.Core.ProgressMonitoring;
	using global::Melmedex.Core.Units;
	using global::Melmedex.Addins.Infrastructure.StaticHelpers;
	using global::Melmedex.FEModeler.Core.Commands;
	using global::Melmedex.FEModeler.Core.DataModel;

	/// <summary>
	/// This class adds a Input Mesh to represent an Upstream Connection for a FE Modeler Model component. 
 /// Note that it is forbidden to link multiple time from the same component.
 /// This command is unnaccessible to the Users and is used only embedded into other commands.
	/// </summary>
	[global::Melmedex.Core.Commands.CommandAttribute("AddUpstreamConnection", Namespace="FEModeler", Exposure=global::Melmedex.Core.DataSpecs.ExposureLevel.IdeLevel)]
	public class AddUpstreamConnectionCommand : FEMCommand
	{
		/// <summary>
		/// The container of the model on which the input mesh will be added.
		/// </summary>
		[ParameterAttribute]
		public DataContainerReference Container;
		
		/// <summary>
		/// The input mesh file path.
		/// </summary>
		[ParameterAttribute(SpecType = typeof(FilePathSpec))]
		public string FilePath;
		
		/// <summary>
		/// The format of the input mesh file.
		/// </summary>
		[ParameterAttribute]
		public ModelType ModelType;
		
		/// <summary>
		/// The connection key corresponding to the upstream connection.
		/// </summary>
		[ParameterAttribute]
		public Guid ConnectionKey;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
		
		public override void ExecuteCommand(IFullContext context)
		{
			InputMeshObject oInputMeshObject = null;
			
			DataObjectContainer containerObject = context.Project.GetContainerObject(this.Container, Internal.szMagicKey) as DataObjectContainer;
			
			using (context.ContainerWriteLock(this.Container))
			{
				oInputMeshObject = new UpstreamInputMeshObject("UpstreamInputMesh", containerObject);
			}
			
			oInputMeshObject.UpdateFile(context, this.ModelType, this.FilePath, false);
			UpstreamInputMeshObject upstreamInputMeshObject = oInputMeshObject as UpstreamInputMeshObject;
			upstreamInputMeshObject.ConnectionKey = this.ConnectionKey;
			
			DataReference refFEMModel = Addin.GetFEMModel(context, this.Container);
			global::Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.TryBind<ModelObject>(context, refFEMModel).InputMeshes.Add(oInputMeshObject.GetDataReference());
			
			oInputMeshObject.UnitSystem = global::Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string[]>(context, refFEMModel, "UnitSystem");
			
			DataReference dataRef = Addin.GetFEMInternalModel(context, this.Container);
			global::Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty<ImportationStatus>(context, dataRef, "UserFileImported", ImportationStatus.NotYetImported);
		}
		
		public override void ValidateArguments(IFullContext context)
		{
			string containerType = context.Project.GetContainerType(this.Container);
			if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
			{
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: the container type does not match the expected type."));
			}
			
			if (this.ConnectionKey == Guid.Empty)
			{
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: the ConnectionKey parameter must be set"));
			}
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath, ModelType ModelType, Guid ConnectionKey)
		{
			AddUpstreamConnectionCommand command = Create(Container, FilePath, ModelType, ConnectionKey);
			return context.InvokeAsync(command);
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath, ModelType ModelType, Guid ConnectionKey)
		{
			AddUpstreamConnectionCommand command = Create(Container, FilePath, ModelType, ConnectionKey);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string FilePath, ModelType ModelType, Guid ConnectionKey)
		{
			AddUpstreamConnectionCommand command = Create(Container, FilePath, ModelType, ConnectionKey);
			return context.InvokeAsync(progressMonitor, command);
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string FilePath, ModelType ModelType, Guid ConnectionKey)
		{
			AddUpstreamConnectionCommand command = Create(Container, FilePath, ModelType, ConnectionKey);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, command).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath, ModelType ModelType, Guid ConnectionKey)
		{
			AddUpstreamConnectionCommand command = Create(Container, FilePath, ModelType, ConnectionKey);
			return context.InvokeAsync(invokeConfiguration, command);
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath, ModelType ModelType, Guid ConnectionKey)
		{
			AddUpstreamConnectionCommand command = Create(Container, FilePath, ModelType, ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataContainerReference Container, string FilePath, ModelType ModelType, Guid ConnectionKey)
		{
			AddUpstreamConnectionCommand command = Create(Container, FilePath, ModelType, ConnectionKey);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference Container, string FilePath, ModelType ModelType, Guid ConnectionKey)
		{
			AddUpstreamConnectionCommand command = Create(Container, FilePath, ModelType, ConnectionKey);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath, ModelType ModelType, Guid ConnectionKey)
		{
			AddUpstreamConnectionCommand command = Create(Container, FilePath, ModelType, ConnectionKey);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FilePath, ModelType ModelType, Guid ConnectionKey)
		{
			AddUpstreamConnectionCommand command = Create(Container, FilePath, ModelType, ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static AddUpstreamConnectionCommand Create()
		{
			return new AddUpstreamConnectionCommand();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static AddUpstreamConnectionCommand Create(DataContainerReference Container, string FilePath, ModelType ModelType, Guid ConnectionKey)
		{
			AddUpstreamConnectionCommand command = new AddUpstreamConnectionCommand();
			command.SetContainer(Container);
			command.SetFilePath(FilePath);
			command.SetModelType(ModelType);
			command.SetConnectionKey(ConnectionKey);
			return command;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public AddUpstreamConnectionCommand SetContainer(DataContainerReference new_Container)
		{
			this.Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public AddUpstreamConnectionCommand SetFilePath(string new_FilePath)
		{
			this.FilePath = new_FilePath;
			_arguments_.Add("FilePath");
			return this;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public AddUpstreamConnectionCommand SetModelType(ModelType new_ModelType)
		{
			this.ModelType = new_ModelType;
			_arguments_.Add("ModelType");
			return this;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public AddUpstreamConnectionCommand SetConnectionKey(Guid new_ConnectionKey)
		{
			this.ConnectionKey = new_ConnectionKey;
			_arguments_.Add("ConnectionKey");
			return this;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n This class adds a Input Mesh to represent an Upstream Connection for a FE Modeler Model component. \r\n Note that it is forbidden to link multiple time from the same component.\r\n This command is unnaccessible to the Users and is used only embedded into other commands.\r\n </summary>";
			}
			if (paramName == "Container")
			{
				return "The container of the model on which the input mesh will be added.";
			}
			if (paramName == "FilePath")
			{
				return "The input mesh file path.";
			}
			if (paramName == "ModelType")
			{
				return "The format of the input mesh file.";
			}
			if (paramName == "ConnectionKey")
			{
				return "The connection key corresponding to the upstream connection.";
			}
			return null;
		}
		
		[System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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
	}
}
