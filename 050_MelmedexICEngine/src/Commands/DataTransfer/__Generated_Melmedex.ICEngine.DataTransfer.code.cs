using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
namespace Melmedex.ICEngine.Commands.DataTransfer
{
	[CommandAttribute("RetrieveICEData")]
	public  class RetrieveICEDataCommand : ICommand
	{
		[ParameterAttribute()]
		public DataReference Entity;

		[ParameterAttribute()]
		public System.Guid ConnectionKey;

		[ParameterAttribute(IsReturnValue = true)]
		public Output<DataReference> Data;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		public void Execute(IFullContext context)
		{
			DataReference output = null;

            if (Entity.Type == "ICEData")
            {
                Dictionary<DataReference, List<Guid>> connections;
                using (context.ContainerReadLock(Entity.Container))
                {
                    connections = (Dictionary<DataReference, List<Guid>>)context.Project.GetProperty(Entity, "Connections");
                }
                if (connections.ContainsKey(Entity))
                {
                    List<Guid> data = connections[Entity];
                    if (data.Contains(ConnectionKey))
                    {
                        //Found the connection key. Return the entity.
                        output = Entity;
                    }
                }
            }
			Data.Set(output);
		}

		/// <summary>
		///  Invokes the RetrieveICEDataCommand command by sending it to the command queue.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICEDataCommand command = new RetrieveICEDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			context.InvokeAsync(command);
			return Data;
		}

		/// <summary>
		///  Invokes the RetrieveICEDataCommand command by sending it to the command queue and waits for it to be executed.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICEDataCommand command = new RetrieveICEDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return Data.Get() ;
		}

		/// <summary>
		///  Invokes the RetrieveICEDataCommand command by sending it, along with an associated progress monitor, to the command queue.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICEDataCommand command = new RetrieveICEDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			context.InvokeAsync(progressMonitor, command);
			return Data;
		}

		/// <summary>
		///  Invokes the RetrieveICEDataCommand command by sending it, along with an associated progress monitor, to the command queue, and waits for execution of the command to be complete.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICEDataCommand command = new RetrieveICEDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return Data.Get() ;
		}

		/// <summary>
		///  Invokes the RetrieveICEDataCommand command with an invocation configuration by sending it to the command queue.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICEDataCommand command = new RetrieveICEDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			context.InvokeAsync(invokeConfiguration, command);
			return Data;
		}

		/// <summary>
		///  Invokes the RetrieveICEDataCommand command with an invocation configuration by sending it to the command queue.
		///  The context waits for execution of the command to be complete.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICEDataCommand command = new RetrieveICEDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return Data.Get() ;
		}

		/// <summary>
		///  Invokes the RetrieveICEDataCommand command by sending it to the command queue using the current context (assumes that a command context is present).
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICEDataCommand command = new RetrieveICEDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			CurrentContext.AsCommandContext.InvokeAsync(command);
			return Data;
		}

		/// <summary>
		///  Invokes the RetrieveICEDataCommand command by sending it to the command queue using the current context (assumes that a command context is present) and waits for it to be executed.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICEDataCommand command = new RetrieveICEDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
			return Data.Get() ;
		}

		/// <summary>
		///  Invokes the RetrieveICEDataCommand command by sending it with an invocation configuration to the command queue using the current context (assumes that a command context is present).
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICEDataCommand command = new RetrieveICEDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
			return Data;
		}

		/// <summary>
		///  Invokes the RetrieveICEDataCommand command by sending it with an invocation configuration to the command queue using the current context (assumes that a command context is present) and waits for it to be executed.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICEDataCommand command = new RetrieveICEDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
			return Data.Get() ;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static RetrieveICEDataCommand Create()
		{
			return new RetrieveICEDataCommand();
		}


		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static RetrieveICEDataCommand Create(DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICEDataCommand command = new RetrieveICEDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public RetrieveICEDataCommand SetEntity(DataReference new_Entity)
		{
			Entity = new_Entity;
			this._arguments_.Add("Entity");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public RetrieveICEDataCommand SetConnectionKey(System.Guid new_ConnectionKey)
		{
			ConnectionKey = new_ConnectionKey;
			this._arguments_.Add("ConnectionKey");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public RetrieveICEDataCommand SetData(Output<DataReference> new_Data)
		{
			this.Data = new_Data;
			this._arguments_.Add("Data");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IProtectedContext context)
		{
			if (this.Data == null)
			{
				this.SetData(new Output<DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return this.Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProtectedContext context)
		{
			if (this.Data == null)
			{
				this.SetData(new Output<DataReference>());
			}
			context.InvokeAsync(this);
			return this.Data;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (this.Data == null)
			{
				this.SetData(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (this.Data == null)
			{
				this.SetData(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return this.Data;
		}


		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get
			{
				if (this._argumentsList_ == null)
				{
					this._argumentsList_ = new List<string>();
				}
				return this._argumentsList_;
			}
		}
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return _argumentsList_;
			}
			set
			{
				this._argumentsList_ = new List<string>(value);
			}
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static String _GetDocumentation_(String paramName)
		{
			return null;
		}
	}

	[CommandAttribute("RetrieveICESetupData")]
	public  class RetrieveICESetupDataCommand : ICommand
	{
		[ParameterAttribute()]
		public DataReference Entity;

		[ParameterAttribute()]
		public System.Guid ConnectionKey;

		[ParameterAttribute(IsReturnValue = true)]
		public Output<DataReference> Data;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		public void Execute(IFullContext context)
		{
			List<Guid> connections;
			DataReference output = null;
			using (context.ContainerReadLock(Entity.Container))
			{
				connections = (List<Guid>)context.Project.GetProperty(Entity, "Guids");
			}
			if (connections.Contains(ConnectionKey))
			{
				//Found the connection key. Return the entity.
				output = Entity;
			}
			Data.Set(output);
		}

		/// <summary>
		///  Invokes the RetrieveICESetupDataCommand command by sending it to the command queue.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICESetupDataCommand command = new RetrieveICESetupDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			context.InvokeAsync(command);
			return Data;
		}

		/// <summary>
		///  Invokes the RetrieveICESetupDataCommand command by sending it to the command queue and waits for it to be executed.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICESetupDataCommand command = new RetrieveICESetupDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return Data.Get() ;
		}

		/// <summary>
		///  Invokes the RetrieveICESetupDataCommand command by sending it, along with an associated progress monitor, to the command queue.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICESetupDataCommand command = new RetrieveICESetupDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			context.InvokeAsync(progressMonitor, command);
			return Data;
		}

		/// <summary>
		///  Invokes the RetrieveICESetupDataCommand command by sending it, along with an associated progress monitor, to the command queue, and waits for execution of the command to be complete.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICESetupDataCommand command = new RetrieveICESetupDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return Data.Get() ;
		}

		/// <summary>
		///  Invokes the RetrieveICESetupDataCommand command with an invocation configuration by sending it to the command queue.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICESetupDataCommand command = new RetrieveICESetupDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			context.InvokeAsync(invokeConfiguration, command);
			return Data;
		}

		/// <summary>
		///  Invokes the RetrieveICESetupDataCommand command with an invocation configuration by sending it to the command queue.
		///  The context waits for execution of the command to be complete.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICESetupDataCommand command = new RetrieveICESetupDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return Data.Get() ;
		}

		/// <summary>
		///  Invokes the RetrieveICESetupDataCommand command by sending it to the command queue using the current context (assumes that a command context is present).
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICESetupDataCommand command = new RetrieveICESetupDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			CurrentContext.AsCommandContext.InvokeAsync(command);
			return Data;
		}

		/// <summary>
		///  Invokes the RetrieveICESetupDataCommand command by sending it to the command queue using the current context (assumes that a command context is present) and waits for it to be executed.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICESetupDataCommand command = new RetrieveICESetupDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
			return Data.Get() ;
		}

		/// <summary>
		///  Invokes the RetrieveICESetupDataCommand command by sending it with an invocation configuration to the command queue using the current context (assumes that a command context is present).
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICESetupDataCommand command = new RetrieveICESetupDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
			return Data;
		}

		/// <summary>
		///  Invokes the RetrieveICESetupDataCommand command by sending it with an invocation configuration to the command queue using the current context (assumes that a command context is present) and waits for it to be executed.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICESetupDataCommand command = new RetrieveICESetupDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
			return Data.Get() ;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static RetrieveICESetupDataCommand Create()
		{
			return new RetrieveICESetupDataCommand();
		}


		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static RetrieveICESetupDataCommand Create(DataReference Entity,System.Guid ConnectionKey)
		{
			RetrieveICESetupDataCommand command = new RetrieveICESetupDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> Data = new Output<DataReference>();
			command.SetData(Data);
			return command;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public RetrieveICESetupDataCommand SetEntity(DataReference new_Entity)
		{
			Entity = new_Entity;
			this._arguments_.Add("Entity");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public RetrieveICESetupDataCommand SetConnectionKey(System.Guid new_ConnectionKey)
		{
			ConnectionKey = new_ConnectionKey;
			this._arguments_.Add("ConnectionKey");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public RetrieveICESetupDataCommand SetData(Output<DataReference> new_Data)
		{
			this.Data = new_Data;
			this._arguments_.Add("Data");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IProtectedContext context)
		{
			if (this.Data == null)
			{
				this.SetData(new Output<DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return this.Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProtectedContext context)
		{
			if (this.Data == null)
			{
				this.SetData(new Output<DataReference>());
			}
			context.InvokeAsync(this);
			return this.Data;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (this.Data == null)
			{
				this.SetData(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (this.Data == null)
			{
				this.SetData(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return this.Data;
		}


		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get
			{
				if (this._argumentsList_ == null)
				{
					this._argumentsList_ = new List<string>();
				}
				return this._argumentsList_;
			}
		}
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return _argumentsList_;
			}
			set
			{
				this._argumentsList_ = new List<string>(value);
			}
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static String _GetDocumentation_(String paramName)
		{
			return null;
		}
	}
}
