namespace Melmedex.DesignXplorer.Queries {
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
  using System.Collections.Generic;
  using System.CodeDom.Compiler;

	/// <summary>
	/// GetModelChartsInvoker
	/// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetModelChartsInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Model">The Model</param>
    /// <returns>The ModelCharts output</returns>
    public static Output<List<DataReference>> InvokeAsync(IQueryContext context, DataReference Model) {
			var invoker = new GetModelChartsInvoker();
			invoker.SetModel(Model);
			Output<List<DataReference>> outArg = new Output<List<DataReference>>();
			invoker.SetModelCharts(outArg);
			context.InvokeAsync(Name, invoker._args);
			return outArg;
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Model">The Model</param>
    /// <returns>The ModelCharts</returns>
    public static List<DataReference> InvokeAndWait(IQueryContext context, DataReference Model) {
			var invoker = new GetModelChartsInvoker();
			invoker.SetModel(Model);
			Output<List<DataReference>> outArg = new Output<List<DataReference>>();
			invoker.SetModelCharts(outArg);
			context.InvokeAsync(Name, invoker._args).Wait();
			return outArg.Get();
		}

    /// <summary>
    /// The command name
    /// </summary>
    public static string Name = "GetModelCharts";

    /// <summary>
    /// Create
    /// </summary>
    /// <returns>A fluent interface</returns>
    public static GetModelChartsInvoker Create() {
			return new GetModelChartsInvoker();
		}

    /// <summary>
    /// SetModel
    /// </summary>
    /// <param name="Model">The Model</param>
    /// <returns>A fluent interface</returns>
    public GetModelChartsInvoker SetModel(DataReference Model) {
			_args["Model"] = Model;
			return this;
		}

    /// <summary>
    /// SetModelCharts
    /// </summary>
    /// <param name="ModelCharts">The ModelCharts</param>
    /// <returns>A fluent interface</returns>
    public GetModelChartsInvoker SetModelCharts(Output<List<DataReference>> ModelCharts) {
			_args["ModelCharts"] = ModelCharts;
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
