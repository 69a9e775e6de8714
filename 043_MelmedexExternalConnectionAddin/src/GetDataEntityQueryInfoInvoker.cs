#pragma warning disable 1591

namespace Melmedex.ExternalConnectionAddin
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Query a DataEntity for information about how to query specific nodes in the subtree under it.</summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public partial class GetDataEntityQueryInfoInvoker
	{
	    /// <summary>Name of the command</summary>
	    public static string Name = "GetDataEntityQueryInfo";
	    private readonly ArgumentDictionary _args = new ArgumentDictionary();

	    /// <summary>Asynchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
		{
		    var i = new GetDataEntityQueryInfoInvoker();
		    i.SetContainer(Container);
		    i.SetEntity(Entity);
		    i.SetQuery(Query);
		    i.SetQueryArguments(QueryArguments);
			return context.InvokeAsync(Name, i._args);
		}

	    /// <summary>Synchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
		{
		    var i = new GetDataEntityQueryInfoInvoker();
		    i.SetContainer(Container);
		    i.SetEntity(Entity);
		    i.SetQuery(Query);
		    i.SetQueryArguments(QueryArguments);
			context.InvokeAsync(Name, i._args).Wait();
			return;
		}

		/// <summary>Creates a command invoker instance to configure Command invocation</summary>
		public static GetDataEntityQueryInfoInvoker Create()
		{
		    return new GetDataEntityQueryInfoInvoker();
		}

		/// <summary>Set argument 'Container'</summary>
		public GetDataEntityQueryInfoInvoker SetContainer(DataContainerReference Container)
		{
			_args[@"Container"] = Container;
			return this;
		}

		/// <summary>Set argument 'Entity'</summary>
		public GetDataEntityQueryInfoInvoker SetEntity(DataReference Entity)
		{
			_args[@"Entity"] = Entity;
			return this;
		}

		/// <summary>Set argument 'Query'</summary>
		public GetDataEntityQueryInfoInvoker SetQuery(object Query)
		{
			_args[@"Query"] = Query;
			return this;
		}

		/// <summary>Set argument 'QueryArguments'</summary>
		public GetDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments)
		{
			_args[@"QueryArguments"] = QueryArguments;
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
