namespace Melmedex.DesignXplorer.Queries {
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;

	/// <summary>
	/// GetParameterRelationshipsInvoker
	/// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetParameterRelationshipsInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Model">The Model</param>
    /// <param name="Enabled">The Enabled</param>
    /// <returns>The ParameterRelationships output</returns>
    public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataReference Model, bool? Enabled) {
			var invoker = new GetParameterRelationshipsInvoker();
			invoker.SetModel(Model);
			invoker.SetEnabled(Enabled);
			Output<DataReferenceSet> outArg = new Output<DataReferenceSet>();
			invoker.SetParameterRelationships(outArg);
			context.InvokeAsync(GetParameterRelationshipsInvoker.Name, invoker._args);
			return outArg;
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Model">The Model</param>
    /// <param name="Enabled">The Enabled</param>
    /// <returns>The ParameterRelationships</returns>
    public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference Model, bool? Enabled) {
			var invoker = new GetParameterRelationshipsInvoker();
			invoker.SetModel(Model);
			invoker.SetEnabled(Enabled);
			Output<DataReferenceSet> outArg = new Output<DataReferenceSet>();
			invoker.SetParameterRelationships(outArg);
			context.InvokeAsync(GetParameterRelationshipsInvoker.Name, invoker._args).Wait();
			return outArg.Get();
		}

    /// <summary>
    /// The command name
    /// </summary>
    public static string Name = "GetParameterRelationships";

    /// <summary>
    /// Create
    /// </summary>
    /// <returns>A fluent interface</returns>
    public static GetParameterRelationshipsInvoker Create() {
			return new GetParameterRelationshipsInvoker();
		}

    /// <summary>
    /// SetModel
    /// </summary>
    /// <param name="Model">The Model</param>
    /// <returns>A fluent interface</returns>
    public GetParameterRelationshipsInvoker SetModel(DataReference Model) {
			_args["Model"] = Model;
			return this;
		}

    /// <summary>
    /// SetEnabled
    /// </summary>
    /// <param name="Enabled">The Enabled</param>
    /// <returns>A fluent interface</returns>
    public GetParameterRelationshipsInvoker SetEnabled(bool? Enabled) {
			_args["Enabled"] = Enabled;
			return this;
		}

    /// <summary>
    /// SetParameterRelationships
    /// </summary>
    /// <param name="ParameterRelationships">The ParameterRelationships</param>
    /// <returns>A fluent interface</returns>
    public GetParameterRelationshipsInvoker SetParameterRelationships(Output<DataReferenceSet> ParameterRelationships) {
			_args["ParameterRelationships"] = ParameterRelationships;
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
