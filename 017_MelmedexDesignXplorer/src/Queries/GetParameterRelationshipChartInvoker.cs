namespace Melmedex.DesignXplorer.Queries {
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;

	/// <summary>
	/// GetParameterRelationshipChartInvoker
	/// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetParameterRelationshipChartInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="ParameterRelationship">The ParameterRelationship</param>
    /// <returns>The Chart output</returns>
    public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference ParameterRelationship) {
			var invoker = new GetParameterRelationshipChartInvoker();
			invoker.SetParameterRelationship(ParameterRelationship);
			Output<DataReference> outArg = new Output<DataReference>();
			invoker.SetChart(outArg);
			context.InvokeAsync(GetParameterRelationshipChartInvoker.Name, invoker._args);
			return outArg;
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="ParameterRelationship">The ParameterRelationship</param>
    /// <returns>The Chart</returns>
    public static DataReference InvokeAndWait(IQueryContext context, DataReference ParameterRelationship) {
			var invoker = new GetParameterRelationshipChartInvoker();
			invoker.SetParameterRelationship(ParameterRelationship);
			Output<DataReference> outArg = new Output<DataReference>();
			invoker.SetChart(outArg);
			context.InvokeAsync(GetParameterRelationshipChartInvoker.Name, invoker._args).Wait();
			return outArg.Get();
		}

    /// <summary>
    /// The command name
    /// </summary>
    public static string Name = "GetParameterRelationshipChart";

    /// <summary>
    /// Create
    /// </summary>
    /// <returns>A fluent interface</returns>
    public static GetParameterRelationshipChartInvoker Create() {
			return new GetParameterRelationshipChartInvoker();
		}

    /// <summary>
    /// SetParameterRelationship
    /// </summary>
    /// <param name="ParameterRelationship">The ParameterRelationship</param>
    /// <returns>A fluent interface</returns>
    public GetParameterRelationshipChartInvoker SetParameterRelationship(DataReference ParameterRelationship) {
			_args["ParameterRelationship"] = ParameterRelationship;
			return this;
		}

    /// <summary>
    /// SetChart
    /// </summary>
    /// <param name="Chart">The Chart</param>
    /// <returns>A fluent interface</returns>
    public GetParameterRelationshipChartInvoker SetChart(Output<DataReference> Chart) {
			_args["Chart"] = Chart;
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
