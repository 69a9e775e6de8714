using System;
using System.CodeDom.Compiler;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;

using System.Collections.Generic;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands.DataTransfer
{
	[Command("AcquireGenericTransferDataConnection")]
	public class AcquireGenericTransferDataConnectionCommand : ICommand, ICommandBase
	{
		[Parameter]
		public DataReference Entity;

		[Parameter]
		public string DataType;

		[Parameter(IsReturnValue = true)]
		public Output<Guid> ConnectionKey;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public bool _IsArgListProcessed_ = false;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private List<string> _argumentsList_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private List<string> _arguments_ => _argumentsList_ ?? (_argumentsList_ = new List<string>());

		public void Execute(IFullContext context)
		{
			List<Guid> Guids;

			var key = Guid.NewGuid();

			using (context.ContainerWriteLock(Entity.Container))
			{
				Guids = (List<Guid>) context.Project.GetProperty(Entity, "Guids");
				Guids.Add(key);
				context.Project.SetProperty(Entity, "Guids", Guids);
			}

			ConnectionKey.Set(key);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Guid> InvokeAsync(IProtectedContext context, DataReference Entity, string DataType)
		{
			var command = Create(Entity, DataType);

			context.InvokeAsync(command);
			return command.ConnectionKey;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType)
		{
			var command = Create(Entity, DataType);

			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();
			return command.ConnectionKey.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Guid> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, string DataType)
		{
			var command = Create(Entity, DataType);

			context.InvokeAsync(progressMonitor, command);
			return command.ConnectionKey;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Guid InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, string DataType)
		{
			var command = Create(Entity, DataType);

			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, command).Wait();
			return command.ConnectionKey.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Guid> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			var command = Create(Entity, DataType);

			context.InvokeAsync(invokeConfiguration, command);
			return command.ConnectionKey;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Guid InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			var command = Create(Entity, DataType);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return command.ConnectionKey.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Guid> InvokeAsync(DataReference Entity, string DataType)
		{
			var command = Create(Entity, DataType);

			CurrentContext.AsCommandContext.InvokeAsync(command);
			return command.ConnectionKey;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Guid InvokeAndWait(DataReference Entity, string DataType)
		{
			var command = Create(Entity, DataType);

			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
			return command.ConnectionKey.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Guid> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			var command = Create(Entity, DataType);

			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
			return command.ConnectionKey;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Guid InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			var command = Create(Entity, DataType);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
			return command.ConnectionKey.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AcquireGenericTransferDataConnectionCommand Create()
		{
			return new AcquireGenericTransferDataConnectionCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AcquireGenericTransferDataConnectionCommand Create(DataReference Entity, string DataType)
		{
			var command = new AcquireGenericTransferDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			command.SetConnectionKey(new Output<Guid>());

			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AcquireGenericTransferDataConnectionCommand SetEntity(DataReference new_Entity)
		{
			Entity = new_Entity;
			_arguments_.Add("Entity");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AcquireGenericTransferDataConnectionCommand SetDataType(string new_DataType)
		{
			DataType = new_DataType;
			_arguments_.Add("DataType");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AcquireGenericTransferDataConnectionCommand SetConnectionKey(Output<Guid> new_ConnectionKey)
		{
			ConnectionKey = new_ConnectionKey;
			_arguments_.Add("ConnectionKey");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Guid InvokeAndWait(IProtectedContext context)
		{
			if (ReferenceEquals(ConnectionKey, null))
			{
				SetConnectionKey(new Output<Guid>());
			}
			context.InvokeAsync(this).Wait();
			return ConnectionKey.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<Guid> InvokeAsync(IProtectedContext context)
		{
			if (ReferenceEquals(ConnectionKey, null))
			{
				SetConnectionKey(new Output<Guid>());
			}
			context.InvokeAsync(this);
			return ConnectionKey;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Guid InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (ReferenceEquals(ConnectionKey, null))
			{
				SetConnectionKey(new Output<Guid>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return ConnectionKey.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<Guid> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (ReferenceEquals(ConnectionKey, null))
			{
				SetConnectionKey(new Output<Guid>());
			}
			context.InvokeAsync(progressMonitor, this);
			return ConnectionKey;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); } }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			return null;
		}
	}
}
