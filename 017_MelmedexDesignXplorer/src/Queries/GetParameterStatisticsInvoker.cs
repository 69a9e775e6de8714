namespace Melmedex.DesignXplorer.Queries {
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;

	/// <summary>
	/// GetParameterStatisticsInvoker
	/// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetParameterStatisticsInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Parameter">The Parameter</param>
    /// <returns>The ParameterStatistics output</returns>
    public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Parameter) {
			var invoker = new GetParameterStatisticsInvoker();
			invoker.SetParameter(Parameter);
			Output<DataReference> outArg = new Output<DataReference>();
			invoker.SetParameterStatistics(outArg);
			context.InvokeAsync(GetParameterStatisticsInvoker.Name, invoker._args);
			return outArg;
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Parameter">The Parameter</param>
    /// <returns>The ParameterStatistics</returns>
    public static DataReference InvokeAndWait(IQueryContext context, DataReference Parameter) {
			var invoker = new GetParameterStatisticsInvoker();
			invoker.SetParameter(Parameter);
			Output<DataReference> outArg = new Output<DataReference>();
			invoker.SetParameterStatistics(outArg);
			context.InvokeAsync(GetParameterStatisticsInvoker.Name, invoker._args).Wait();
			return outArg.Get();
		}

    /// <summary>
    /// The command name
    /// </summary>
    public static string Name = "GetParameterStatistics";

    /// <summary>
    /// Create
    /// </summary>
    /// <returns>A fluent interface</returns>
    public static GetParameterStatisticsInvoker Create() {
			return new GetParameterStatisticsInvoker();
		}

    /// <summary>
    /// SetParameter
    /// </summary>
    /// <param name="Parameter">The Parameter</param>
    /// <returns>A fluent interface</returns>
    public GetParameterStatisticsInvoker SetParameter(DataReference Parameter) {
			_args["Parameter"] = Parameter;
			return this;
		}

    /// <summary>
    /// SetParameterStatistics
    /// </summary>
    /// <param name="ParameterStatistics">The ParameterStatistics</param>
    /// <returns>A fluent interface</returns>
    public GetParameterStatisticsInvoker SetParameterStatistics(Output<DataReference> ParameterStatistics) {
			_args["ParameterStatistics"] = ParameterStatistics;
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
