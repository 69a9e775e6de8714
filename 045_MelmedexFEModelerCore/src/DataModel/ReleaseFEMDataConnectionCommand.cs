using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.DataTransfer;

namespace Melmedex.FEModeler.Core.DataModel
{
	[CommandAttribute("ReleaseFEMDataConnection", Namespace = "FEModeler", Exposure = (ExposureLevel)3)]
	[DataEntityMethodForJournaling(ClassName = "Melmedex.FEModeler.Core.Addin:FEMSetup", MethodName = "FEMSetup", ScriptName = "ReleaseDataConnection")]
	[DataEntityMethodForJournaling(ClassName = "Melmedex.FEModeler.Core.Addin:FEMSetup", MethodName = "Geometry", ScriptName = "ReleaseDataConnection")]
	[DataEntityMethodForJournaling(ClassName = "Melmedex.FEModeler.Core.Addin:FEMSetup", MethodName = "FEMMesh", ScriptName = "ReleaseDataConnection")]
	public class ReleaseFEMDataConnectionCommand : CommandHelper
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		private List<string> _arguments_ { get { if ( _argumentsList_== null ) _argumentsList_ = new List<string>(); return _argumentsList_; } }
		
		#region Parameter declarations

		
		[ParameterAttribute()]
		public DataReference Entity;
		

		[ParameterAttribute()]
		public Guid ConnectionKey;
		
		#endregion
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public bool _IsArgListProcessed_;
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		private List<string> _argumentsList_;
		
		#region Command execution

		public override void ExecuteCommand(IFullContext context)
		{
			TransferDataHelper.ReleaseDataConnection(context, Entity, ConnectionKey);
		}

		public override void ValidateArguments(IFullContext context)
		{
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CommandAsyncResult InvokeAsync( IProtectedContext context, DataReference Entity, Guid ConnectionKey)
		{
			var command = new ReleaseFEMDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			return context.InvokeAsync(command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataReference Entity, Guid ConnectionKey)
		{
			var command = new ReleaseFEMDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			InvokeConfiguration command_invokeConfiguration = new InvokeConfiguration();
			command_invokeConfiguration.WillBeWaitedFor=true;
			context.InvokeAsync(command_invokeConfiguration, command).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CommandAsyncResult InvokeAsync( IProtectedContext context, IProgressMonitor progressMonitor , DataReference Entity, Guid ConnectionKey)
		{
			var command = new ReleaseFEMDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			return context.InvokeAsync(progressMonitor, command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor , DataReference Entity, Guid ConnectionKey)
		{
			var command = new ReleaseFEMDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			InvokeConfiguration command_invokeConfiguration = new InvokeConfiguration();
			command_invokeConfiguration.WillBeWaitedFor=true;
			command_invokeConfiguration.ProgressMonitor=progressMonitor;
			context.InvokeAsync(command_invokeConfiguration, command).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CommandAsyncResult InvokeAsync( IProtectedContext context, InvokeConfiguration invokeConfiguration  , DataReference Entity, Guid ConnectionKey)
		{
			var command = new ReleaseFEMDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			return context.InvokeAsync(invokeConfiguration, command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration  , DataReference Entity, Guid ConnectionKey)
		{
			var command = new ReleaseFEMDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor=true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CommandAsyncResult InvokeAsync( DataReference Entity, Guid ConnectionKey)
		{
			var command = new ReleaseFEMDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static void InvokeAndWait(DataReference Entity, Guid ConnectionKey)
		{
			var command = new ReleaseFEMDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			InvokeConfiguration command_invokeConfiguration = new InvokeConfiguration();
			command_invokeConfiguration.WillBeWaitedFor=true;
			CurrentContext.AsCommandContext.InvokeAsync(command_invokeConfiguration, command).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CommandAsyncResult InvokeAsync( InvokeConfiguration invokeConfiguration  , DataReference Entity, Guid ConnectionKey)
		{
			var command = new ReleaseFEMDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration  , DataReference Entity, Guid ConnectionKey)
		{
			var command = new ReleaseFEMDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor=true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static ReleaseFEMDataConnectionCommand Create()
		{
			return new ReleaseFEMDataConnectionCommand();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static ReleaseFEMDataConnectionCommand Create( DataReference Entity, Guid ConnectionKey)
		{
			var command = new ReleaseFEMDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			return command;
		}

		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public ReleaseFEMDataConnectionCommand SetEntity(DataReference new_Entity)
		{
			Entity = new_Entity;
			_arguments_.Add("Entity");
			return this;
		}
		
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public ReleaseFEMDataConnectionCommand SetConnectionKey(Guid new_ConnectionKey)
		{
			ConnectionKey = new_ConnectionKey;
			_arguments_.Add("ConnectionKey");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CommandAsyncResult InvokeAsync( IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public void InvokeAndWait( IProgressMonitor progressMonitor , IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CommandAsyncResult InvokeAsync( IProgressMonitor progressMonitor , IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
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
			if(paramName.Length==0){return "<summary>\r\n \r\n </summary>";}
			if(paramName=="Entity"){return "";}
			if(paramName=="ConnectionKey"){return "";}
			return null;
		}
	
		#endregion
	}
}
