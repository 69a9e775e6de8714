#pragma warning disable 1591

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
	using System.Collections.Generic;

	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Internal query to get the output data of the container</summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public partial class GetOutputDataInvoker
	{
	    /// <summary>Name of the command</summary>
	    public static string Name = "GetOutputData";
	    private readonly ArgumentDictionary _args = new ArgumentDictionary();

	    /// <summary>Asynchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static Output<Dictionary<string, List<DataReference>>> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
		    var i = new GetOutputDataInvoker();
		    i.SetContainer(Container);
			Output<Dictionary<string, List<DataReference>>> data = new Output<Dictionary<string, List<DataReference>>>();
			i.SetData(data);
			context.InvokeAsync(Name, i._args);
			return data;
		}

	    /// <summary>Synchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static Dictionary<string, List<DataReference>> InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
		    var i = new GetOutputDataInvoker();
		    i.SetContainer(Container);
			Output<Dictionary<string, List<DataReference>>> data = new Output<Dictionary<string, List<DataReference>>>();
			i.SetData(data);
			context.InvokeAsync(Name, i._args).Wait();
			return data.Get();
		}

		/// <summary>Creates a command invoker instance to configure Command invocation</summary>
		public static GetOutputDataInvoker Create()
		{
		    return new GetOutputDataInvoker();
		}

		/// <summary>Set argument 'Container'</summary>
		public GetOutputDataInvoker SetContainer(DataContainerReference Container)
		{
			_args[@"Container"] = Container;
			return this;
		}

		/// <summary>Set argument 'Data'</summary>
		public GetOutputDataInvoker SetData(Output<Dictionary<string, List<DataReference>>> Data)
		{
			_args[@"Data"] = Data;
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
