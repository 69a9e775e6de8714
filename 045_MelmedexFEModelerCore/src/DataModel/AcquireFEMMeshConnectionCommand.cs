using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
namespace Melmedex.FEModeler.Core.DataModel
{
	/// <summary>
	/// Command that will allow us to share our data in a data transfer logic.
	/// This command will initiate the FEMMesh transfer logic
	/// </summary>
	[DataEntityMethodForJournaling("Melmedex.FEModeler.Core.Addin:FEMSetup", "FEMMesh", "AcquireDataConnection")]
	[Command("AcquireFEMMeshConnection", Namespace = "FEModeler", Exposure = ExposureLevel.System)] public  class AcquireFEMMeshConnectionCommand : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
	{
		[Parameter] public DataReference Entity;
		[Parameter] public string DataType;
		[Parameter(IsReturnValue = true)] public Melmedex.Core.Commands.Output<Guid> ConnectionKey;
		/// <summary>
		/// Executes the command to create a data transfer connection <br />
		/// @param[in] context The context
		/// </summary>
		public override void ExecuteCommand(IFullContext context)
		{
			ConnectionKey.Set(Guid.Empty);
			//Check if the File_Type is valid
			if (!Enum.IsDefined(typeof(Melmedex.FEModeler.Core.Commands.FEMMeshTransferDataType), DataType))
			{
				return;
			}
			//Create the command argument with che Mesh Export Type
			Melmedex.FEModeler.Core.Commands.FEMMeshTransferDataArgs femMeshTransferDataArgs = new Melmedex.FEModeler.Core.Commands.FEMMeshTransferDataArgs();
			femMeshTransferDataArgs.FEMDataType = (Melmedex.FEModeler.Core.Commands.FEMMeshTransferDataType)Enum.Parse(typeof(Melmedex.FEModeler.Core.Commands.FEMMeshTransferDataType), DataType, true);
			//FEM is the addin delivering the connection.
			Melmedex.Addins.Infrastructure.Interfaces.ITransferData transfertConnectionAddin = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.TryBind<Melmedex.Addins.Infrastructure.Interfaces.ITransferData>(
				context, Entity);
			Guid cachedConnectionKey = transfertConnectionAddin.AcquireDataConnection(context, femMeshTransferDataArgs);
			//Fill the output parameter
			ConnectionKey.Set(cachedConnectionKey);
		}
		/// <summary>
		/// Validate the arguments <br />
		/// @param[in] context The context
		/// </summary>
		public override void ValidateArguments(IFullContext context)
		{
			if (this.Entity.Type != "FEMMesh")
			{
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The entity type does not match the expected type."));
			}
		}
		/// <summary>
		/// AcquireFEMMeshConnectionCommand's main invoke method.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.Output<Guid> InvokeAsync(IProtectedContext context, DataReference Entity, string DataType)
		{
			AcquireFEMMeshConnectionCommand command = new AcquireFEMMeshConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Melmedex.Core.Commands.Output<Guid> connectionKey = new Melmedex.Core.Commands.Output<Guid>();
			command.SetConnectionKey(connectionKey);
			context.InvokeAsync(command);
			return connectionKey;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType)
		{
			AcquireFEMMeshConnectionCommand command = new AcquireFEMMeshConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Melmedex.Core.Commands.Output<Guid> connectionKey = new Melmedex.Core.Commands.Output<Guid>();
			command.SetConnectionKey(connectionKey);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return connectionKey.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.Output<Guid> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, string DataType)
		{
			AcquireFEMMeshConnectionCommand command = new AcquireFEMMeshConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Melmedex.Core.Commands.Output<Guid> connectionKey = new Melmedex.Core.Commands.Output<Guid>();
			command.SetConnectionKey(connectionKey);
			context.InvokeAsync(progressMonitor, command);
			return connectionKey;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Guid InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, string DataType)
		{
			AcquireFEMMeshConnectionCommand command = new AcquireFEMMeshConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Melmedex.Core.Commands.Output<Guid> connectionKey = new Melmedex.Core.Commands.Output<Guid>();
			command.SetConnectionKey(connectionKey);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return connectionKey.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.Output<Guid> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			AcquireFEMMeshConnectionCommand command = new AcquireFEMMeshConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Melmedex.Core.Commands.Output<Guid> connectionKey = new Melmedex.Core.Commands.Output<Guid>();
			command.SetConnectionKey(connectionKey);
			context.InvokeAsync(invokeConfiguration, command);
			return connectionKey;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Guid InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			AcquireFEMMeshConnectionCommand command = new AcquireFEMMeshConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Melmedex.Core.Commands.Output<Guid> connectionKey = new Melmedex.Core.Commands.Output<Guid>();
			command.SetConnectionKey(connectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return connectionKey.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.Output<Guid> InvokeAsync(DataReference Entity, string DataType)
		{
			AcquireFEMMeshConnectionCommand command = new AcquireFEMMeshConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Melmedex.Core.Commands.Output<Guid> connectionKey = new Melmedex.Core.Commands.Output<Guid>();
			command.SetConnectionKey(connectionKey);
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
			return connectionKey;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Guid InvokeAndWait(DataReference Entity, string DataType)
		{
			AcquireFEMMeshConnectionCommand command = new AcquireFEMMeshConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Melmedex.Core.Commands.Output<Guid> connectionKey = new Melmedex.Core.Commands.Output<Guid>();
			command.SetConnectionKey(connectionKey);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
			return connectionKey.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.Output<Guid> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			AcquireFEMMeshConnectionCommand command = new AcquireFEMMeshConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Melmedex.Core.Commands.Output<Guid> connectionKey = new Melmedex.Core.Commands.Output<Guid>();
			command.SetConnectionKey(connectionKey);
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
			return connectionKey;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Guid InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			AcquireFEMMeshConnectionCommand command = new AcquireFEMMeshConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Melmedex.Core.Commands.Output<Guid> connectionKey = new Melmedex.Core.Commands.Output<Guid>();
			command.SetConnectionKey(connectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
			return connectionKey.Get();
		}
		/// <summary>
		/// Creates command When you use other overloads of InvokeAsync you might want to
		/// prepare the command without setting parameters/arguments.
		/// One of the reasons to use separate Create method is to make the object
		/// prepopulated with Resource or OwnerResource
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static AcquireFEMMeshConnectionCommand Create()
		{
			return new AcquireFEMMeshConnectionCommand();
		}
		/// <summary>
		/// Creates command with parameters/arguments set as well as prepared to be used with other overloads of InvokeAsync methods.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static AcquireFEMMeshConnectionCommand Create(DataReference Entity, string DataType)
		{
			AcquireFEMMeshConnectionCommand command = new AcquireFEMMeshConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Melmedex.Core.Commands.Output<Guid> connectionKey = new Melmedex.Core.Commands.Output<Guid>();
			command.SetConnectionKey(connectionKey);
			return command;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public AcquireFEMMeshConnectionCommand SetEntity(DataReference new_Entity)
		{
			this.Entity = new_Entity;
			this._arguments_.Add("Entity");
			return this;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public AcquireFEMMeshConnectionCommand SetDataType(string new_DataType)
		{
			this.DataType = new_DataType;
			this._arguments_.Add("DataType");
			return this;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public AcquireFEMMeshConnectionCommand SetConnectionKey(Melmedex.Core.Commands.Output<Guid> new_ConnectionKey)
		{
			this.ConnectionKey = new_ConnectionKey;
			this._arguments_.Add("ConnectionKey");
			return this;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public Guid InvokeAndWait(IProtectedContext context)
		{
			if (this.ConnectionKey == null)
			{
				this.SetConnectionKey(new Melmedex.Core.Commands.Output<Guid>());
			}
			context.InvokeAsync(this).Wait();
			return this.ConnectionKey.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public Melmedex.Core.Commands.Output<Guid> InvokeAsync(IProtectedContext context)
		{
			if (this.ConnectionKey == null)
			{
				this.SetConnectionKey(new Melmedex.Core.Commands.Output<Guid>());
			}
			context.InvokeAsync(this);
			return this.ConnectionKey;
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public Guid InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (this.ConnectionKey == null)
			{
				this.SetConnectionKey(new Melmedex.Core.Commands.Output<Guid>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.ConnectionKey.Get();
		}
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public Melmedex.Core.Commands.Output<Guid> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (this.ConnectionKey == null)
			{
				this.SetConnectionKey(new Melmedex.Core.Commands.Output<Guid>());
			}
			context.InvokeAsync(progressMonitor, this);
			return this.ConnectionKey;
		}
		/// <summary>
		/// Indicates which arguments are explicitly specified.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return this._argumentsList_;
			}
			set
			{
				this._argumentsList_ = new List<string>(value); ;
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return @"<summary>
 Creates a link between the caller and the FEModeler Addin in order to retrieve a FEM Mesh.
 This mesh will be transfered as an ACMO database file.
 </summary>";
			}
			if (paramName == "Entity")
			{
				return @"The FEMMesh entity";
			}
			if (paramName == "DataType")
			{
				return @"You can retrieve only one type of data from the FEMesh object:
 - 'ACMOFile' will retrieve a file data reference to the ACMO database (.acmo). This file can
   be processed by an ACMO Assembly object in order to retrieve the mesh.
 If the DataType is wrong, we will return an empty GUID";
			}
			if (paramName == "ConnectionKey")
			{
				return @"The Key created for the caller to represent this very specific connection";
			}
			return null;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public bool _IsArgListProcessed_;
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private List<string> _argumentsList_;
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private List<string> _arguments_ {get {
				if (_argumentsList_ == null){_argumentsList_ = new List<string>();} return _argumentsList_; }}
		public AcquireFEMMeshConnectionCommand() 
		{
		}
	}
}
