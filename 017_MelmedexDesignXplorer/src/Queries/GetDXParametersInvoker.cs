namespace Melmedex.DesignXplorer.Queries {
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;

	/// <summary>
	/// GetDXParametersInvoker
	/// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetDXParametersInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Model">The Model</param>
    /// <param name="InputParameters">The InputParameters</param>
    /// <returns>The Parameters output</returns>
    public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataReference Model, bool? InputParameters) {
			var invoker = new GetDXParametersInvoker();
			invoker.SetModel(Model);
			invoker.SetInputParameters(InputParameters);
			Output<DataReferenceSet> outArg = new Output<DataReferenceSet>();
			invoker.SetParameters(outArg);
			context.InvokeAsync(GetDXParametersInvoker.Name, invoker._args);
			return outArg;
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Model">The Model</param>
    /// <param name="InputParameters">The InputParameters</param>
    /// <returns>The Parameters</returns>
    public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference Model, bool? InputParameters) {
			var invoker = new GetDXParametersInvoker();
			invoker.SetModel(Model);
			invoker.SetInputParameters(InputParameters);
			Output<DataReferenceSet> outArg = new Output<DataReferenceSet>();
			invoker.SetParameters(outArg);
			context.InvokeAsync(GetDXParametersInvoker.Name, invoker._args).Wait();
			return outArg.Get();
		}

    /// <summary>
    /// The command name
    /// </summary>
    public static string Name = "GetDXParameters";

    /// <summary>
    /// Create
    /// </summary>
    /// <returns>A fluent interface</returns>
    public static GetDXParametersInvoker Create() {
			return new GetDXParametersInvoker();
		}

    /// <summary>
    /// SetModel
    /// </summary>
    /// <param name="Model">The Model</param>
    /// <returns>A fluent interface</returns>
    public GetDXParametersInvoker SetModel(DataReference Model) {
			_args["Model"] = Model;
			return this;
		}

    /// <summary>
    /// SetInputParameters
    /// </summary>
    /// <param name="InputParameters">The InputParameters</param>
    /// <returns>A fluent interface</returns>
    public GetDXParametersInvoker SetInputParameters(bool? InputParameters) {
			_args["InputParameters"] = InputParameters;
			return this;
		}

    /// <summary>
    /// SetParameters
    /// </summary>
    /// <param name="Parameters">The Parameters</param>
    /// <returns>A fluent interface</returns>
    public GetDXParametersInvoker SetParameters(Output<DataReferenceSet> Parameters) {
			_args["Parameters"] = Parameters;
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
