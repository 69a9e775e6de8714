#pragma warning disable 1591

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Get the state of the container</summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public partial class GetGenericTransferComponentStatusInvoker
	{
	    /// <summary>Name of the command</summary>
	    public static string Name = "GetGenericTransferComponentStatus";
	    private readonly ArgumentDictionary _args = new ArgumentDictionary();

	    /// <summary>Asynchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, object DefaultState)
		{
		    var i = new GetGenericTransferComponentStatusInvoker();
		    i.SetContainer(Container);
		    i.SetDefaultState(DefaultState);
			Output<Melmedex.ProjectSchematic.Queries.ComponentState> state = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
			i.SetState(state);
			context.InvokeAsync(Name, i._args);
			return state;
		}

	    /// <summary>Synchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, object DefaultState)
		{
		    var i = new GetGenericTransferComponentStatusInvoker();
		    i.SetContainer(Container);
		    i.SetDefaultState(DefaultState);
			Output<Melmedex.ProjectSchematic.Queries.ComponentState> state = new Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
			i.SetState(state);
			context.InvokeAsync(Name, i._args).Wait();
			return state.Get();
		}

		/// <summary>Creates a command invoker instance to configure Command invocation</summary>
		public static GetGenericTransferComponentStatusInvoker Create()
		{
		    return new GetGenericTransferComponentStatusInvoker();
		}

		/// <summary>Set argument 'Container'</summary>
		public GetGenericTransferComponentStatusInvoker SetContainer(DataContainerReference Container)
		{
			_args[@"Container"] = Container;
			return this;
		}

		/// <summary>Set argument 'DefaultState'</summary>
		public GetGenericTransferComponentStatusInvoker SetDefaultState(object DefaultState)
		{
			_args[@"DefaultState"] = DefaultState;
			return this;
		}

		/// <summary>Set argument 'State'</summary>
		public GetGenericTransferComponentStatusInvoker SetState(object State)
		{
			_args[@"State"] = State;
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
