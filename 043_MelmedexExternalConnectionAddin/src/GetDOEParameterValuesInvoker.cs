#pragma warning disable 1591

namespace Melmedex.ExternalConnectionAddin
{
	using System.Collections.Generic;

	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;

	/// <summary>Query the values of a DOE parameter</summary>
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public partial class GetDOEParameterValuesInvoker
	{
	    /// <summary>Name of the command</summary>
	    public static string Name = "GetDOEParameterValues";
	    private readonly ArgumentDictionary _args = new ArgumentDictionary();

	    /// <summary>Asynchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference Parameter)
		{
		    var i = new GetDOEParameterValuesInvoker();
		    i.SetParameter(Parameter);
			Output<List<string>> values = new Output<List<string>>();
			i.SetValues(values);
			context.InvokeAsync(Name, i._args);
			return values;
		}

	    /// <summary>Synchronously invoke the command</summary>
	    /// <param name="context">Command execution context.</param>
		public static List<string> InvokeAndWait(IQueryContext context, DataReference Parameter)
		{
		    var i = new GetDOEParameterValuesInvoker();
		    i.SetParameter(Parameter);
			Output<List<string>> values = new Output<List<string>>();
			i.SetValues(values);
			context.InvokeAsync(Name, i._args).Wait();
			return values.Get();
		}

		/// <summary>Creates a command invoker instance to configure Command invocation</summary>
		public static GetDOEParameterValuesInvoker Create()
		{
		    return new GetDOEParameterValuesInvoker();
		}

		/// <summary>Set argument 'Parameter'</summary>
		public GetDOEParameterValuesInvoker SetParameter(DataReference Parameter)
		{
			_args[@"Parameter"] = Parameter;
			return this;
		}

		/// <summary>Set argument 'Values'</summary>
		public GetDOEParameterValuesInvoker SetValues(Output<List<string>> Values)
		{
			_args[@"Values"] = Values;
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
