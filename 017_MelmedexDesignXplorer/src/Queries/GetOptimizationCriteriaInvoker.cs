namespace Melmedex.DesignXplorer.Queries {
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;

	/// <summary>
	/// GetOptimizationCriteriaInvoker
	/// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetOptimizationCriteriaInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Model">The Model</param>
    /// <param name="AliveCriteriaOnly">The AliveCriteriaOnly</param>
    /// <returns>The OptimizationCriteria output</returns>
    public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataReference Model, bool AliveCriteriaOnly) {
			var invoker = new GetOptimizationCriteriaInvoker();
			invoker.SetModel(Model);
			invoker.SetAliveCriteriaOnly(AliveCriteriaOnly);
			Output<DataReferenceSet> outArg = new Output<DataReferenceSet>();
			invoker.SetOptimizationCriteria(outArg);
			context.InvokeAsync(GetOptimizationCriteriaInvoker.Name, invoker._args);
			return outArg;
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Model">The Model</param>
    /// <param name="AliveCriteriaOnly">The AliveCriteriaOnly</param>
    /// <returns>The OptimizationCriteria</returns>
    public static DataReferenceSet InvokeAndWait(IQueryContext context, DataReference Model, bool AliveCriteriaOnly) {
			var invoker = new GetOptimizationCriteriaInvoker();
			invoker.SetModel(Model);
			invoker.SetAliveCriteriaOnly(AliveCriteriaOnly);
			Output<DataReferenceSet> outArg = new Output<DataReferenceSet>();
			invoker.SetOptimizationCriteria(outArg);
			context.InvokeAsync(GetOptimizationCriteriaInvoker.Name, invoker._args).Wait();
			return outArg.Get();
		}

    /// <summary>
    /// The command name
    /// </summary>
    public static string Name = "GetOptimizationCriteria";

    /// <summary>
    /// Create
    /// </summary>
    /// <returns>A fluent interface</returns>
    public static GetOptimizationCriteriaInvoker Create() {
			return new GetOptimizationCriteriaInvoker();
		}

    /// <summary>
    /// SetModel
    /// </summary>
    /// <param name="Model">The Model</param>
    /// <returns>A fluent interface</returns>
    public GetOptimizationCriteriaInvoker SetModel(DataReference Model) {
			_args["Model"] = Model;
			return this;
		}

    /// <summary>
    /// SetAliveCriteriaOnly
    /// </summary>
    /// <param name="AliveCriteriaOnly">The AliveCriteriaOnly</param>
    /// <returns>A fluent interface</returns>
    public GetOptimizationCriteriaInvoker SetAliveCriteriaOnly(bool AliveCriteriaOnly) {
			_args["AliveCriteriaOnly"] = AliveCriteriaOnly;
			return this;
		}

    /// <summary>
    /// SetOptimizationCriteria
    /// </summary>
    /// <param name="OptimizationCriteria">The OptimizationCriteria</param>
    /// <returns>A fluent interface</returns>
    public GetOptimizationCriteriaInvoker SetOptimizationCriteria(Output<DataReferenceSet> OptimizationCriteria) {
			_args["OptimizationCriteria"] = OptimizationCriteria;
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
