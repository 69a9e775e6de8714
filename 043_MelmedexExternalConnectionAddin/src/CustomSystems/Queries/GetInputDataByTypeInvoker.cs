#pragma warning disable 1591

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
	using System.Collections.Generic;

	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Internal query to get the upstream input data of the container</summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public partial class GetInputDataByTypeInvoker
	{
	    /// <summary>Name of the command</summary>
	    public static string Name = "GetInputDataByType";
	    private readonly ArgumentDictionary _args = new ArgumentDictionary();

	    /// <summary>Asynchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static Output<List<object>> InvokeAsync(IQueryContext context, DataContainerReference Container, string InputType)
		{
		    var i = new GetInputDataByTypeInvoker();
		    i.SetContainer(Container);
		    i.SetInputType(InputType);
			Output<List<object>> data = new Output<List<object>>();
			i.SetData(data);
			context.InvokeAsync(Name, i._args);
			return data;
		}

	    /// <summary>Synchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static List<object> InvokeAndWait(IQueryContext context, DataContainerReference Container, string InputType)
		{
		    var i = new GetInputDataByTypeInvoker();
		    i.SetContainer(Container);
		    i.SetInputType(InputType);
			Output<List<object>> data = new Output<List<object>>();
			i.SetData(data);
			context.InvokeAsync(Name, i._args).Wait();
			return data.Get();
		}

		/// <summary>Creates a command invoker instance to configure Command invocation</summary>
		public static GetInputDataByTypeInvoker Create()
		{
		    return new GetInputDataByTypeInvoker();
		}

		/// <summary>Set argument 'Container'</summary>
		public GetInputDataByTypeInvoker SetContainer(DataContainerReference Container)
		{
			_args[@"Container"] = Container;
			return this;
		}

		/// <summary>Set argument 'InputType'</summary>
		public GetInputDataByTypeInvoker SetInputType(string InputType)
		{
			_args[@"InputType"] = InputType;
			return this;
		}

		/// <summary>Set argument 'Data'</summary>
		public GetInputDataByTypeInvoker SetData(Output<List<object>> Data)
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
