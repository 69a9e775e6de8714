namespace Melmedex.CFX.Foundation.Data
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataSpecs;
	using System;
	using System.CodeDom.Compiler;

	/// <summary>
	/// Command implementation of RetrieveData method: bridge to C# method of the same name.
	/// </summary>
	[Command(Exposure=ExposureLevel.Internal, Namespace="CFX")]
	public class RetrieveDataCommand : ICommand
	{
		/// <summary>
		/// Implements Command.Execute method.
		/// </summary>
		/// <param name="context">Command execution context</param>
		public void Execute(IFullContext context)
		{
			TransferDataObject tData = context.Project.Bind<TransferDataObject>(this.Entity);
			DataReference inputXmlData = tData.RetrieveData(context, this.ConnectionKey);
			this.Data.Set(inputXmlData);
		}

		/// <summary>
		/// Parameter Data
		/// </summary>
		[Parameter(IsReturnValue=true)]
		public Output<DataReference> Data;


		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_ = false;

		[Parameter]
		public DataReference Entity;

		[Parameter]
		public Guid ConnectionKey;

		/// <summary>
		/// Static Helpers
		/// </summary>
		/// <param name="Entity">Parameter Entity</param>
		/// <param name="ConnectionKey">Parameter ConnectionKey</param>
		/// <param name="context">The execution context.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(
			IProtectedContext context,
			DataReference Entity,
			Guid ConnectionKey)
		{
			RetrieveDataCommand command = new RetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> result = new Output<DataReference>();
			command.SetData(result);
			context.InvokeAsync(command);

			return result;
		}

		/// <summary>
		/// Static Helpers
		/// </summary>
		/// <param name="Entity">Parameter Entity</param>
		/// <param name="ConnectionKey">Parameter ConnectionKey</param>
		/// <param name="context">The execution context.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(
			IProtectedContext context,
			DataReference Entity,
			Guid ConnectionKey)
		{
			RetrieveDataCommand command = new RetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> result = new Output<DataReference>();
			command.SetData(result);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();

			return result.Get();
		}

		/// <summary>
		/// Static Helpers
		/// </summary>
		/// <param name="Entity">Parameter Entity</param>
		/// <param name="ConnectionKey">Parameter ConnectionKey</param>
		/// <param name="context">The execution context.</param>
		/// <param name="progressMonitor">The progress monitor for this method.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(
			IProtectedContext context,
			Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
			DataReference Entity,
			Guid ConnectionKey)
		{
			RetrieveDataCommand command = new RetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> result = new Output<DataReference>();
			command.SetData(result);
			context.InvokeAsync(progressMonitor, command);

			return result;
		}

		/// <summary>
		/// Static Helpers
		/// </summary>
		/// <param name="Entity">Parameter Entity</param>
		/// <param name="ConnectionKey">Parameter ConnectionKey</param>
		/// <param name="context">The execution context.</param>
		/// <param name="progressMonitor">The progress monitor for this method.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(
			IProtectedContext context,
			Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
			DataReference Entity,
			Guid ConnectionKey)
		{
			RetrieveDataCommand command = new RetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> result = new Output<DataReference>();
			command.SetData(result);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, command).Wait();

			return result.Get();
		}

		/// <summary>
		/// Static Helpers
		/// </summary>
		/// <param name="Entity">Parameter Entity</param>
		/// <param name="ConnectionKey">Parameter ConnectionKey</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(
			IProtectedContext context,
			InvokeConfiguration invokeConfiguration,
			DataReference Entity,
			Guid ConnectionKey)
		{
			RetrieveDataCommand command = new RetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> result = new Output<DataReference>();
			command.SetData(result);
			context.InvokeAsync(invokeConfiguration, command);

			return result;
		}

		/// <summary>
		/// Static Helpers
		/// </summary>
		/// <param name="Entity">Parameter Entity</param>
		/// <param name="ConnectionKey">Parameter ConnectionKey</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(
			IProtectedContext context,
			InvokeConfiguration invokeConfiguration,
			DataReference Entity,
			Guid ConnectionKey)
		{
			RetrieveDataCommand command = new RetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> result = new Output<DataReference>();
			command.SetData(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();

			return result.Get();
		}

		/// <summary>
		/// Static helpers.
		/// </summary>
		/// <param name="Entity">Parameter Entity</param>
		/// <param name="ConnectionKey">Parameter ConnectionKey</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(
			DataReference Entity,
			Guid ConnectionKey)
		{
			RetrieveDataCommand command = new RetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> result = new Output<DataReference>();
			command.SetData(result);
			CurrentContext.AsCommandContext.InvokeAsync(command);

			return result;
		}

		/// <summary>
		/// Static helpers.
		/// </summary>
		/// <param name="Entity">Parameter Entity</param>
		/// <param name="ConnectionKey">Parameter ConnectionKey</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(
			DataReference Entity,
			Guid ConnectionKey)
		{
			RetrieveDataCommand command = new RetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> result = new Output<DataReference>();
			command.SetData(result);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();

			return result.Get();
		}

		/// <summary>
		/// Static helpers.
		/// </summary>
		/// <param name="Entity">Parameter Entity</param>
		/// <param name="ConnectionKey">Parameter ConnectionKey</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(
			InvokeConfiguration invokeConfiguration,
			DataReference Entity,
			Guid ConnectionKey)
		{
			RetrieveDataCommand command = new RetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> result = new Output<DataReference>();
			command.SetData(result);
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);

			return result;
		}

		/// <summary>
		/// Static helpers.
		/// </summary>
		/// <param name="Entity">Parameter Entity</param>
		/// <param name="ConnectionKey">Parameter ConnectionKey</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(
			InvokeConfiguration invokeConfiguration,
			DataReference Entity,
			Guid ConnectionKey)
		{
			RetrieveDataCommand command = new RetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> result = new Output<DataReference>();
			command.SetData(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();

			return result.Get();
		}

		/// <summary>
		/// Create instance of the Command object
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static RetrieveDataCommand Create()
		{
			return new RetrieveDataCommand();
		}

		/// <summary>
		/// Creates and initializes an instance of the command
		/// </summary>
		/// <param name="Entity">Parameter Entity</param>
		/// <param name="ConnectionKey">Parameter ConnectionKey</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static RetrieveDataCommand Create(
			DataReference Entity,
			Guid ConnectionKey)
		{
			RetrieveDataCommand command = new RetrieveDataCommand();
			command.SetEntity(Entity);
			command.SetConnectionKey(ConnectionKey);
			Output<DataReference> result = new Output<DataReference>();
			command.SetData(result);

			return command;
		}

		/// <summary>
		/// Setter for Entity. Returns the command instance.
		/// </summary>
		/// <param name="new_Entity">Parameter Entity</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public RetrieveDataCommand SetEntity(DataReference new_Entity)
		{
			Entity = new_Entity;
			_arguments_.Add("Entity");
			return this;
		}

		/// <summary>
		/// Setter for ConnectionKey. Returns the command instance.
		/// </summary>
		/// <param name="new_ConnectionKey">Parameter ConnectionKey</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public RetrieveDataCommand SetConnectionKey(Guid new_ConnectionKey)
		{
			ConnectionKey = new_ConnectionKey;
			_arguments_.Add("ConnectionKey");
			return this;
		}

		/// <summary>
		/// Setter for Data. Returns the command instance.
		/// </summary>
		/// <param name="new_Data">Parameter Data</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public RetrieveDataCommand SetData(Output<DataReference> new_Data)
		{
			Data = new_Data;
			_arguments_.Add("Data");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IProtectedContext context)
		{
			if (Data == null) 
			{
				SetData(new Output<DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProtectedContext context)
		{
			if (Data == null) 
			{
				SetData(new Output<DataReference>());
			}
			context.InvokeAsync(this);
			return Data;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (Data == null) 
			{
				SetData(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return Data.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (Data == null) 
			{
				SetData(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return Data;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length==0)
			{
				return "<summary>\r\n Command implementation of RetrieveData method: bridge to C# method of the same name.\r\n </summary>";
			}
			return null;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _argumentsList_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
				{
					_argumentsList_ = new System.Collections.Generic.List<string>();
				}
				return _argumentsList_;
			}
		}
	}
}
