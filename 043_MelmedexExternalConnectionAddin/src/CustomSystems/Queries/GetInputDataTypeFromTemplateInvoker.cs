#pragma warning disable 1591

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Internal query to get the upstream input data type of the container</summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public partial class GetInputDataTypeFromTemplateInvoker
	{
	    /// <summary>Name of the command</summary>
	    public static string Name = "GetInputDataTypeFromTemplate";
	    private readonly ArgumentDictionary _args = new ArgumentDictionary();

	    /// <summary>Asynchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static Output<string> InvokeAsync(IQueryContext context, DataContainerReference Container, string InputType)
		{
		    var i = new GetInputDataTypeFromTemplateInvoker();
		    i.SetContainer(Container);
		    i.SetInputType(InputType);
			Output<string> dataType = new Output<string>();
			i.SetDataType(dataType);
			context.InvokeAsync(Name, i._args);
			return dataType;
		}

	    /// <summary>Synchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static string InvokeAndWait(IQueryContext context, DataContainerReference Container, string InputType)
		{
		    var i = new GetInputDataTypeFromTemplateInvoker();
		    i.SetContainer(Container);
		    i.SetInputType(InputType);
			Output<string> dataType = new Output<string>();
			i.SetDataType(dataType);
			context.InvokeAsync(Name, i._args).Wait();
			return dataType.Get();
		}

		/// <summary>Creates a command invoker instance to configure Command invocation</summary>
		public static GetInputDataTypeFromTemplateInvoker Create()
		{
		    return new GetInputDataTypeFromTemplateInvoker();
		}

		/// <summary>Set argument 'Container'</summary>
		public GetInputDataTypeFromTemplateInvoker SetContainer(DataContainerReference Container)
		{
			_args[@"Container"] = Container;
			return this;
		}

		/// <summary>Set argument 'InputType'</summary>
		public GetInputDataTypeFromTemplateInvoker SetInputType(string InputType)
		{
			_args[@"InputType"] = InputType;
			return this;
		}

		/// <summary>Set argument 'DataType'</summary>
		public GetInputDataTypeFromTemplateInvoker SetDataType(Output<string> DataType)
		{
			_args[@"DataType"] = DataType;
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
