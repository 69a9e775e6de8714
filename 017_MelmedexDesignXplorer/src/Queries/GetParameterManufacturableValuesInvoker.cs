namespace Melmedex.DesignXplorer.Queries {
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
  using System.Collections.Generic;
  using System.CodeDom.Compiler;

	/// <summary>
	/// GetParameterManufacturableValuesInvoker
	/// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetParameterManufacturableValuesInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Parameter">The Parameter</param>
    /// <returns>The ManufacturableValues output</returns>
    public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference Parameter) {
			var invoker = new GetParameterManufacturableValuesInvoker();
			invoker.SetParameter(Parameter);
			Output<List<string>> outArg = new Output<List<string>>();
			invoker.SetManufacturableValues(outArg);
			context.InvokeAsync(Name, invoker._args);
			return outArg;
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Parameter">The Parameter</param>
    /// <returns>The ManufacturableValues</returns>
    public static List<string> InvokeAndWait(IQueryContext context, DataReference Parameter) {
			var invoker = new GetParameterManufacturableValuesInvoker();
			invoker.SetParameter(Parameter);
			Output<List<string>> outArg = new Output<List<string>>();
			invoker.SetManufacturableValues(outArg);
			context.InvokeAsync(GetParameterManufacturableValuesInvoker.Name, invoker._args).Wait();
			return outArg.Get();
		}

    /// <summary>
    /// The command name
    /// </summary>
    public static string Name = "GetParameterManufacturableValues";

    /// <summary>
    /// Create
    /// </summary>
    /// <returns>A fluent interface</returns>
    public static GetParameterManufacturableValuesInvoker Create() {
			return new GetParameterManufacturableValuesInvoker();
		}

    /// <summary>
    /// SetParameter
    /// </summary>
    /// <param name="Parameter">The Parameter</param>
    /// <returns>A fluent interface</returns>
    public GetParameterManufacturableValuesInvoker SetParameter(DataReference Parameter) {
			_args["Parameter"] = Parameter;
			return this;
		}

    /// <summary>
    /// SetManufacturableValues
    /// </summary>
    /// <param name="ManufacturableValues">The ManufacturableValues</param>
    /// <returns>A fluent interface</returns>
    public GetParameterManufacturableValuesInvoker SetManufacturableValues(Output<List<string>> ManufacturableValues) {
			_args["ManufacturableValues"] = ManufacturableValues;
			return this;
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <returns>void</returns>
    public void InvokeAndWait(IQueryContext context) {
			context.InvokeAsync(Name, _args).Wait();
		}

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <returns>CommandAsyncResult</returns>
    public CommandAsyncResult InvokeAsync(IQueryContext context) {
			return context.InvokeAsync(Name, _args);
		}
	}
}
