#pragma warning disable 1591

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Internal query to get the tracker of the upstream parameter system of the Generic Transfer component. Used by the component editor.</summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public partial class GetGenericTransferComponentUpstreamTrackerInvoker
	{
	    /// <summary>Name of the command</summary>
	    public static string Name = "GetGenericTransferComponentUpstreamTracker";
	    private readonly ArgumentDictionary _args = new ArgumentDictionary();

	    /// <summary>Asynchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
		    var i = new GetGenericTransferComponentUpstreamTrackerInvoker();
		    i.SetContainer(Container);
			Output<DataReference> upstreamTracker = new Output<DataReference>();
			i.SetUpstreamTracker(upstreamTracker);
			context.InvokeAsync(Name, i._args);
			return upstreamTracker;
		}

	    /// <summary>Synchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
		    var i = new GetGenericTransferComponentUpstreamTrackerInvoker();
		    i.SetContainer(Container);
			Output<DataReference> upstreamTracker = new Output<DataReference>();
			i.SetUpstreamTracker(upstreamTracker);
			context.InvokeAsync(Name, i._args).Wait();
			return upstreamTracker.Get();
		}

		/// <summary>Creates a command invoker instance to configure Command invocation</summary>
		public static GetGenericTransferComponentUpstreamTrackerInvoker Create()
		{
		    return new GetGenericTransferComponentUpstreamTrackerInvoker();
		}

		/// <summary>Set argument 'Container'</summary>
		public GetGenericTransferComponentUpstreamTrackerInvoker SetContainer(DataContainerReference Container)
		{
			_args[@"Container"] = Container;
			return this;
		}

		/// <summary>Set argument 'UpstreamTracker'</summary>
		public GetGenericTransferComponentUpstreamTrackerInvoker SetUpstreamTracker(Output<DataReference> UpstreamTracker)
		{
			_args[@"UpstreamTracker"] = UpstreamTracker;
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
