using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.CFX.Foundation.Data
{
	[Command(Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Product, Namespace="CFX")]
	public class ReleaseDataConnectionCommand : ICommand, ICommandBase
	{
		[Parameter]
		public DataReference Entity;
		
		[Parameter]
		public System.Guid ConnectionKey;
#region Default Generated code

[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
		
		/// <summary>
		///  Command implementation of ReleaseDataConnection method: bridge to C# method of the same name.
		///  </summary>
		public void Execute(IFullContext context)
		{
			TransferDataObject p0_ = null;
			try
			{
				p0_ = context.Project.Bind<TransferDataObject>(Entity);
			}
			catch(Exception)
			{}
			if (p0_ != null)
			{
				p0_.ReleaseDataConnection(context, ConnectionKey);
			}
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, System.Guid ConnectionKey)
		{
			var command_ = new ReleaseDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetConnectionKey(ConnectionKey);
			return context.InvokeAsync(command_);
		}

		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataReference Entity, System.Guid ConnectionKey)
		{
			var command_ = new ReleaseDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetConnectionKey(ConnectionKey);
			var invokeConfig_ = new InvokeConfiguration();
			invokeConfig_.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfig_, command_).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, System.Guid ConnectionKey)
		{
			var command_ = new ReleaseDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetConnectionKey(ConnectionKey);
			return context.InvokeAsync(progressMonitor, command_);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, System.Guid ConnectionKey)
		{
			var command_ = new ReleaseDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetConnectionKey(ConnectionKey);
			var invokeConfig_ = new InvokeConfiguration();
			invokeConfig_.WillBeWaitedFor = true;
			invokeConfig_.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfig_, command_).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, System.Guid ConnectionKey)
		{
			var command_ = new ReleaseDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetConnectionKey(ConnectionKey);
			return context.InvokeAsync(invokeConfiguration, command_);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, System.Guid ConnectionKey)
		{
			var command_ = new ReleaseDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetConnectionKey(ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command_).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataReference Entity, System.Guid ConnectionKey)
		{
			var command_ = new ReleaseDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetConnectionKey(ConnectionKey);
			return CurrentContext.AsCommandContext.InvokeAsync(command_);
		}

		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataReference Entity, System.Guid ConnectionKey)
		{
			var command_ = new ReleaseDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetConnectionKey(ConnectionKey);
			var invokeConfig_ = new InvokeConfiguration();
			invokeConfig_.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfig_, command_).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, System.Guid ConnectionKey)
		{
			var command_ = new ReleaseDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetConnectionKey(ConnectionKey);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command_);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, System.Guid ConnectionKey)
		{
			var command_ = new ReleaseDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetConnectionKey(ConnectionKey);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command_).Wait();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ReleaseDataConnectionCommand Create()
		{
			return new ReleaseDataConnectionCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ReleaseDataConnectionCommand Create(DataReference Entity, System.Guid ConnectionKey)
		{
			var command = new ReleaseDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ReleaseDataConnectionCommand SetEntity(DataReference new_Entity)
		{
			Entity = new_Entity;
			_arguments_.Add("Entity");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ReleaseDataConnectionCommand SetConnectionKey(System.Guid new_ConnectionKey)
		{
			ConnectionKey = new_ConnectionKey;
			_arguments_.Add("ConnectionKey");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
		    get { return _argumentsList_; }
		    set { _argumentsList_ = new List<string>(value); }
		}
#endregion
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
		  if (paramName.Length == 0)
		    return "<summary>\r\n Command implementation of ReleaseDataConnection method: bridge to C# method of the same name.\r\n </summary>";
		  return null;
		}
	}
}
