using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.FEModeler.Core.Commands;

using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.FEModeler.Core.DataModel
{
	/// <summary>
	///  Creates a link between the caller and the FEModeler Addin in order to retrieve some data from 
    ///  the FEM Setup Data Object.
	/// </summary>
	[CommandAttribute("AcquireFEMSetupConnection", Namespace = "FEModeler", Exposure = (ExposureLevel)3)]
	[DataEntityMethodForJournaling(ClassName = "Melmedex.FEModeler.Core.Addin:FEMSetup", MethodName = "FEMSetup", ScriptName = "AcquireDataConnection")]
	public class AcquireFEMSetupConnectionCommand : CommandHelper
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		private List<string> _arguments_ { get { if ( _argumentsList_== null ) _argumentsList_ = new List<string>(); return _argumentsList_; } }
		
		#region Parameter declarations

		
        /// <summary>
		/// The FEMSetup entity
		/// </summary>
		[ParameterAttribute()]
		public DataReference Entity;
		

        /// <summary>
		/// Here are all the data you could retrieve from it:
		/// - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can
        ///   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).
        /// - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can
        ///   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.
        /// - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed
        ///   to do a Solve by Mechanical APDL.
        /// If the DataType is wrong, we will return an empty GUID
		/// </summary>
		[ParameterAttribute()]
		public string DataType;
		

        /// <summary>
		/// The Key created for the caller to represent this very specific connection
		/// </summary>
		[ParameterAttribute(IsReturnValue=true)]
		public Output<Guid> ConnectionKey;
		
		#endregion
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public bool _IsArgListProcessed_;
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		private List<string> _argumentsList_;
		
		#region Command execution

		public override void ExecuteCommand(IFullContext context)
		{
			ConnectionKey.Set(Guid.Empty);
			if (!Enum.IsDefined(typeof(FEMSetupTransferDataType), DataType))
				return;

			FEMSetupTransferDataArgs transferArgs = new FEMSetupTransferDataArgs();
			transferArgs.FEMDataType = (FEMSetupTransferDataType)Enum.Parse(typeof(FEMSetupTransferDataType), DataType, true);
			ITransferData transferData = DataModelHelper.TryBind<ITransferData>((IQueryContext)context, Entity);
			Guid key = transferData.AcquireDataConnection(context, transferArgs);
			ConnectionKey.Set(key);
		}

		public override void ValidateArguments(IFullContext context)
		{
			if (Entity.Type != "FEMSetup")
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The entity type does not match the expected type.", new object[0]));
		}

		/// <summary>
		/// Creates a link between the caller and the FEModeler Addin in order to retrieve some data from 
        /// the FEM Setup Data Object.
		/// </summary>
		/// <param name="Entity">The FEMSetup entity</param>
		/// <param name="DataType">Here are all the data you could retrieve from it:
        /// - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can
        ///   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).
        /// - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can
        ///   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.
        /// - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed
        ///   to do a Solve by Mechanical APDL.
        /// If the DataType is wrong, we will return an empty GUID</param>
		/// <param name="ConnectionKey">The Key created for the caller to represent this very specific connection</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<Guid> InvokeAsync( IProtectedContext context, DataReference Entity, string DataType)
		{
			var command = new AcquireFEMSetupConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Output<Guid> ConnectionKey = new Output<Guid>();
			command.SetConnectionKey(ConnectionKey);
			context.InvokeAsync(command);
			return  ConnectionKey;
		}
		
		/// <summary>
		/// Creates a link between the caller and the FEModeler Addin in order to retrieve some data from 
        /// the FEM Setup Data Object.
		/// </summary>
		/// <param name="Entity">The FEMSetup entity</param>
		/// <param name="DataType">Here are all the data you could retrieve from it:
        /// - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can
        ///   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).
        /// - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can
        ///   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.
        /// - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed
        ///   to do a Solve by Mechanical APDL.
        /// If the DataType is wrong, we will return an empty GUID</param>
		/// <param name="ConnectionKey">The Key created for the caller to represent this very specific connection</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType)
		{
			var command = new AcquireFEMSetupConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Output<Guid> ConnectionKey = new Output<Guid>();
			command.SetConnectionKey(ConnectionKey);
			InvokeConfiguration command_invokeConfiguration = new InvokeConfiguration();
			command_invokeConfiguration.WillBeWaitedFor=true;
			context.InvokeAsync(command_invokeConfiguration, command).Wait();
			return ConnectionKey.Get();
		}
		
		/// <summary>
		/// Creates a link between the caller and the FEModeler Addin in order to retrieve some data from 
        /// the FEM Setup Data Object.
		/// </summary>
		/// <param name="Entity">The FEMSetup entity</param>
		/// <param name="DataType">Here are all the data you could retrieve from it:
        /// - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can
        ///   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).
        /// - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can
        ///   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.
        /// - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed
        ///   to do a Solve by Mechanical APDL.
        /// If the DataType is wrong, we will return an empty GUID</param>
		/// <param name="ConnectionKey">The Key created for the caller to represent this very specific connection</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<Guid> InvokeAsync( IProtectedContext context, IProgressMonitor progressMonitor , DataReference Entity, string DataType)
		{
			var command = new AcquireFEMSetupConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Output<Guid> ConnectionKey = new Output<Guid>();
			command.SetConnectionKey(ConnectionKey);
			context.InvokeAsync(progressMonitor, command);
			return  ConnectionKey;
		}
		
		/// <summary>
		/// Creates a link between the caller and the FEModeler Addin in order to retrieve some data from 
        /// the FEM Setup Data Object.
		/// </summary>
		/// <param name="Entity">The FEMSetup entity</param>
		/// <param name="DataType">Here are all the data you could retrieve from it:
        /// - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can
        ///   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).
        /// - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can
        ///   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.
        /// - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed
        ///   to do a Solve by Mechanical APDL.
        /// If the DataType is wrong, we will return an empty GUID</param>
		/// <param name="ConnectionKey">The Key created for the caller to represent this very specific connection</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Guid InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor , DataReference Entity, string DataType)
		{
			var command = new AcquireFEMSetupConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Output<Guid> ConnectionKey = new Output<Guid>();
			command.SetConnectionKey(ConnectionKey);
			InvokeConfiguration command_invokeConfiguration = new InvokeConfiguration();
			command_invokeConfiguration.WillBeWaitedFor=true;
			command_invokeConfiguration.ProgressMonitor=progressMonitor;
			context.InvokeAsync(command_invokeConfiguration, command).Wait();
			return ConnectionKey.Get();
		}
		
		/// <summary>
		/// Creates a link between the caller and the FEModeler Addin in order to retrieve some data from 
        /// the FEM Setup Data Object.
		/// </summary>
		/// <param name="Entity">The FEMSetup entity</param>
		/// <param name="DataType">Here are all the data you could retrieve from it:
        /// - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can
        ///   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).
        /// - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can
        ///   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.
        /// - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed
        ///   to do a Solve by Mechanical APDL.
        /// If the DataType is wrong, we will return an empty GUID</param>
		/// <param name="ConnectionKey">The Key created for the caller to represent this very specific connection</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<Guid> InvokeAsync( IProtectedContext context, InvokeConfiguration invokeConfiguration  , DataReference Entity, string DataType)
		{
			var command = new AcquireFEMSetupConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Output<Guid> ConnectionKey = new Output<Guid>();
			command.SetConnectionKey(ConnectionKey);
			context.InvokeAsync(invokeConfiguration, command);
			return  ConnectionKey;
		}
		
		/// <summary>
		/// Creates a link between the caller and the FEModeler Addin in order to retrieve some data from 
        /// the FEM Setup Data Object.
		/// </summary>
		/// <param name="Entity">The FEMSetup entity</param>
		/// <param name="DataType">Here are all the data you could retrieve from it:
        /// - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can
        ///   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).
        /// - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can
        ///   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.
        /// - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed
        ///   to do a Solve by Mechanical APDL.
        /// If the DataType is wrong, we will return an empty GUID</param>
		/// <param name="ConnectionKey">The Key created for the caller to represent this very specific connection</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Guid InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration  , DataReference Entity, string DataType)
		{
			var command = new AcquireFEMSetupConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Output<Guid> ConnectionKey = new Output<Guid>();
			command.SetConnectionKey(ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor=true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return ConnectionKey.Get();
		}
		
		/// <summary>
		/// Creates a link between the caller and the FEModeler Addin in order to retrieve some data from 
        /// the FEM Setup Data Object.
		/// </summary>
		/// <param name="Entity">The FEMSetup entity</param>
		/// <param name="DataType">Here are all the data you could retrieve from it:
        /// - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can
        ///   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).
        /// - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can
        ///   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.
        /// - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed
        ///   to do a Solve by Mechanical APDL.
        /// If the DataType is wrong, we will return an empty GUID</param>
		/// <param name="ConnectionKey">The Key created for the caller to represent this very specific connection</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<Guid> InvokeAsync( DataReference Entity, string DataType)
		{
			var command = new AcquireFEMSetupConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Output<Guid> ConnectionKey = new Output<Guid>();
			command.SetConnectionKey(ConnectionKey);
			CurrentContext.AsCommandContext.InvokeAsync(command);
			return  ConnectionKey;
		}
		
		/// <summary>
		/// Creates a link between the caller and the FEModeler Addin in order to retrieve some data from 
        /// the FEM Setup Data Object.
		/// </summary>
		/// <param name="Entity">The FEMSetup entity</param>
		/// <param name="DataType">Here are all the data you could retrieve from it:
        /// - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can
        ///   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).
        /// - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can
        ///   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.
        /// - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed
        ///   to do a Solve by Mechanical APDL.
        /// If the DataType is wrong, we will return an empty GUID</param>
		/// <param name="ConnectionKey">The Key created for the caller to represent this very specific connection</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Guid InvokeAndWait(DataReference Entity, string DataType)
		{
			var command = new AcquireFEMSetupConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Output<Guid> ConnectionKey = new Output<Guid>();
			command.SetConnectionKey(ConnectionKey);
			InvokeConfiguration command_invokeConfiguration = new InvokeConfiguration();
			command_invokeConfiguration.WillBeWaitedFor=true;
			CurrentContext.AsCommandContext.InvokeAsync(command_invokeConfiguration, command).Wait();
			return ConnectionKey.Get();
		}
		
		/// <summary>
		/// Creates a link between the caller and the FEModeler Addin in order to retrieve some data from 
        /// the FEM Setup Data Object.
		/// </summary>
		/// <param name="Entity">The FEMSetup entity</param>
		/// <param name="DataType">Here are all the data you could retrieve from it:
        /// - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can
        ///   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).
        /// - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can
        ///   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.
        /// - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed
        ///   to do a Solve by Mechanical APDL.
        /// If the DataType is wrong, we will return an empty GUID</param>
		/// <param name="ConnectionKey">The Key created for the caller to represent this very specific connection</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<Guid> InvokeAsync( InvokeConfiguration invokeConfiguration  , DataReference Entity, string DataType)
		{
			var command = new AcquireFEMSetupConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Output<Guid> ConnectionKey = new Output<Guid>();
			command.SetConnectionKey(ConnectionKey);
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
			return  ConnectionKey;
		}
		
		/// <summary>
		/// Creates a link between the caller and the FEModeler Addin in order to retrieve some data from 
        /// the FEM Setup Data Object.
		/// </summary>
		/// <param name="Entity">The FEMSetup entity</param>
		/// <param name="DataType">Here are all the data you could retrieve from it:
        /// - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can
        ///   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).
        /// - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can
        ///   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.
        /// - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed
        ///   to do a Solve by Mechanical APDL.
        /// If the DataType is wrong, we will return an empty GUID</param>
		/// <param name="ConnectionKey">The Key created for the caller to represent this very specific connection</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Guid InvokeAndWait(InvokeConfiguration invokeConfiguration  , DataReference Entity, string DataType)
		{
			var command = new AcquireFEMSetupConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Output<Guid> ConnectionKey = new Output<Guid>();
			command.SetConnectionKey(ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor=true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
			return ConnectionKey.Get();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static AcquireFEMSetupConnectionCommand Create()
		{
			return new AcquireFEMSetupConnectionCommand();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static AcquireFEMSetupConnectionCommand Create( DataReference Entity, string DataType)
		{
			var command = new AcquireFEMSetupConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			Output<Guid> ConnectionKey = new Output<Guid>();
			command.SetConnectionKey(ConnectionKey);
			return command;
		}

		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public AcquireFEMSetupConnectionCommand SetEntity(DataReference new_Entity)
		{
			Entity = new_Entity;
			_arguments_.Add("Entity");
			return this;
		}
		
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public AcquireFEMSetupConnectionCommand SetDataType(string new_DataType)
		{
			DataType = new_DataType;
			_arguments_.Add("DataType");
			return this;
		}
		
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public AcquireFEMSetupConnectionCommand SetConnectionKey(Output<Guid> new_ConnectionKey)
		{
			ConnectionKey = new_ConnectionKey;
			_arguments_.Add("ConnectionKey");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public Guid InvokeAndWait(IProtectedContext context)
		{
			if ( ConnectionKey == null ) SetConnectionKey( new Output<Guid>() );
			context.InvokeAsync(this).Wait();
			return ConnectionKey.Get();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public Output<Guid> InvokeAsync( IProtectedContext context)
		{
			if ( ConnectionKey == null ) SetConnectionKey( new Output<Guid>() );
			context.InvokeAsync(this);
			return  ConnectionKey;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public Guid InvokeAndWait( IProgressMonitor progressMonitor , IProtectedContext context)
		{
			if ( ConnectionKey == null ) SetConnectionKey( new Output<Guid>() );
			context.InvokeAsync(progressMonitor, this).Wait();
			return ConnectionKey.Get();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public Output<Guid> InvokeAsync( IProgressMonitor progressMonitor , IProtectedContext context)
		{
			if ( ConnectionKey == null ) SetConnectionKey( new Output<Guid>() );
			context.InvokeAsync(progressMonitor, this);
			return  ConnectionKey;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if(paramName.Length==0){return "<summary>\r\n Creates a link between the caller and the FEModeler Addin in order to retrieve some data from \r\n the FEM Setup Data Object.\r\n </summary>";}
			if(paramName=="Entity"){return "The FEMSetup entity";}
			if(paramName=="DataType"){return "Here are all the data you could retrieve from it:\r\n - 'FacetedGeometry' will retrieve a file data reference to the FEDB database (.fedb). This file can\r\n   be processed by the Part Manager in order to retrieve the faceted geometry (using the PlugInFEM project).\r\n - 'ParasolidGeometry' will retrieve a file data reference to a Parasoid database (.x_t). This file can\r\n   be processed by the Part Manager in import a geometry composed with nurbs and analytic entities.\r\n - 'InputFile' will retrieve a file data reference to an Mechanical APDL Input File. This file can be processed\r\n   to do a Solve by Mechanical APDL.\r\n If the DataType is wrong, we will return an empty GUID";}
			if(paramName=="ConnectionKey"){return "The Key created for the caller to represent this very specific connection";}
			return null;
		}
	
		#endregion
	}
}
