using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.CFX.Foundation.Data
{
	[Command(Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Product, Namespace="CFX")]
	public class AcquireDataConnectionCommand : ICommand, ICommandBase
	{
		[Parameter]
		public DataReference Entity;
		
		[Parameter(IsOptional=true)]
		public string DataType;
		
		[Parameter(IsReturnValue=true)]
		public Output<System.Guid> ConnectionKey;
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
		///  Command implementation of AcquireDataConnection method: bridge to C# method of the same name.
		///  </summary>
		public void Execute(IFullContext context)
		{
			var p0_ = context.Project.Bind<TransferDataObject>(Entity);
			var retval_ = p0_.AcquireDataConnection(context, DataType);
			ConnectionKey.Set(retval_);
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<System.Guid> InvokeAsync(IProtectedContext context, DataReference Entity, string DataType)
		{
			var command_ = new AcquireDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetDataType(DataType);
			var output_ = new Output<System.Guid>();
			command_.SetConnectionKey(output_);
			context.InvokeAsync(command_);
			return output_;
		}

		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType)
		{
			var command_ = new AcquireDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetDataType(DataType);
			var output_ = new Output<System.Guid>();
			command_.SetConnectionKey(output_);
			var invokeConfig_ = new InvokeConfiguration();
			invokeConfig_.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfig_, command_).Wait();
			return output_.Get();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<System.Guid> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, string DataType)
		{
			var command_ = new AcquireDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetDataType(DataType);
			var output_ = new Output<System.Guid>();
			command_.SetConnectionKey(output_);
			context.InvokeAsync(progressMonitor, command_);
			return output_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Guid InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, string DataType)
		{
			var command_ = new AcquireDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetDataType(DataType);
			var output_ = new Output<System.Guid>();
			command_.SetConnectionKey(output_);
			var invokeConfig_ = new InvokeConfiguration();
			invokeConfig_.WillBeWaitedFor = true;
			invokeConfig_.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfig_, command_).Wait();
			return output_.Get();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<System.Guid> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			var command_ = new AcquireDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetDataType(DataType);
			var output_ = new Output<System.Guid>();
			command_.SetConnectionKey(output_);
			context.InvokeAsync(invokeConfiguration, command_);
			return output_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Guid InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			var command_ = new AcquireDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetDataType(DataType);
			var output_ = new Output<System.Guid>();
			command_.SetConnectionKey(output_);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command_).Wait();
			return output_.Get();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<System.Guid> InvokeAsync(DataReference Entity, string DataType)
		{
			var command_ = new AcquireDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetDataType(DataType);
			var output_ = new Output<System.Guid>();
			command_.SetConnectionKey(output_);
			CurrentContext.AsCommandContext.InvokeAsync(command_);
			return output_;
		}

		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Guid InvokeAndWait(DataReference Entity, string DataType)
		{
			var command_ = new AcquireDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetDataType(DataType);
			var output_ = new Output<System.Guid>();
			command_.SetConnectionKey(output_);
			var invokeConfig_ = new InvokeConfiguration();
			invokeConfig_.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfig_, command_).Wait();
			return output_.Get();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<System.Guid> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			var command_ = new AcquireDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetDataType(DataType);
			var output_ = new Output<System.Guid>();
			command_.SetConnectionKey(output_);
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command_);
			return output_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static System.Guid InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType)
		{
			var command_ = new AcquireDataConnectionCommand();
			command_.SetEntity(Entity);
			command_.SetDataType(DataType);
			var output_ = new Output<System.Guid>();
			command_.SetConnectionKey(output_);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command_).Wait();
			return output_.Get();
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AcquireDataConnectionCommand Create()
		{
			return new AcquireDataConnectionCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AcquireDataConnectionCommand Create(DataReference Entity)
		{
			var command = new AcquireDataConnectionCommand();
			command.SetEntity(Entity);
			var retval_ = new Output<System.Guid>();
			command.SetConnectionKey(retval_);
return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static AcquireDataConnectionCommand Create(DataReference Entity, string DataType)
		{
			var command = new AcquireDataConnectionCommand();
			command.SetEntity(Entity);
			command.SetDataType(DataType);
			var retval_ = new Output<System.Guid>();
			command.SetConnectionKey(retval_);
return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AcquireDataConnectionCommand SetEntity(DataReference new_Entity)
		{
			Entity = new_Entity;
			_arguments_.Add("Entity");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AcquireDataConnectionCommand SetDataType(string new_DataType)
		{
			DataType = new_DataType;
			_arguments_.Add("DataType");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public AcquireDataConnectionCommand SetConnectionKey(Output<System.Guid> new_ConnectionKey)
		{
			ConnectionKey = new_ConnectionKey;
			_arguments_.Add("ConnectionKey");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Guid InvokeAndWait(IProtectedContext context)
		{
		  if (ConnectionKey == null)
		   SetConnectionKey(new Output<System.Guid>());
			context.InvokeAsync(this).Wait();
			return ConnectionKey.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<System.Guid> InvokeAsync(IProtectedContext context)
		{
		  if (ConnectionKey == null)
		   SetConnectionKey(new Output<System.Guid>());
			context.InvokeAsync(this);
			return ConnectionKey;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Guid InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
		  if (ConnectionKey == null)
		   SetConnectionKey(new Output<System.Guid>());
			context.InvokeAsync(progressMonitor, this).Wait();
			return ConnectionKey.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<System.Guid> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
		  if (ConnectionKey == null)
		   SetConnectionKey(new Output<System.Guid>());
			context.InvokeAsync(progressMonitor, this);
			return ConnectionKey;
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
		    return "<summary>\r\n Command implementation of AcquireDataConnection method: bridge to C# method of the same name.\r\n </summary>";
		  return null;
		}
	}
}
