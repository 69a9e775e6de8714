#pragma warning disable 1591

namespace Melmedex.ExternalConnectionAddin
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Get a reference to the DataEntity whose type is ExternalConnectionProperties</summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public partial class GetExternalConnectionPropertiesEntityInvoker
	{
	    /// <summary>Name of the command</summary>
	    public static string Name = "GetExternalConnectionPropertiesEntity";
	    private readonly ArgumentDictionary _args = new ArgumentDictionary();

	    /// <summary>Asynchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
		    var i = new GetExternalConnectionPropertiesEntityInvoker();
		    i.SetContainer(Container);
			Output<DataReference> dataEntity = new Output<DataReference>();
			i.SetDataEntity(dataEntity);
			context.InvokeAsync(Name, i._args);
			return dataEntity;
		}

	    /// <summary>Synchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
		    var i = new GetExternalConnectionPropertiesEntityInvoker();
		    i.SetContainer(Container);
			Output<DataReference> dataEntity = new Output<DataReference>();
			i.SetDataEntity(dataEntity);
			context.InvokeAsync(Name, i._args).Wait();
			return dataEntity.Get();
		}

		/// <summary>Creates a command invoker instance to configure Command invocation</summary>
		public static GetExternalConnectionPropertiesEntityInvoker Create()
		{
		    return new GetExternalConnectionPropertiesEntityInvoker();
		}

		/// <summary>Set argument 'Container'</summary>
		public GetExternalConnectionPropertiesEntityInvoker SetContainer(DataContainerReference Container)
		{
			_args[@"Container"] = Container;
			return this;
		}

		/// <summary>Set argument 'DataEntity'</summary>
		public GetExternalConnectionPropertiesEntityInvoker SetDataEntity(Output<DataReference> DataEntity)
		{
			_args[@"DataEntity"] = DataEntity;
			return this;
		}

		/// <summary>Synchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public void InvokeAndWait(IQueryContext context)
		{
			 context.InvokeAsync(Name, _args).Wait();
			return;
		}

	    /// <summary>Asynchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
		    return context.InvokeAsync(Name, _args);
		}
	}
}
#pragma warning restore 1591
