namespace Melmedex.DesignXplorer.Queries {
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
  using System.Collections.Generic;
  using System.CodeDom.Compiler;

	/// <summary>
	/// GetParameterDiscreteLevelValuesInvoker
	/// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetParameterDiscreteLevelValuesInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Parameter">The Parameter</param>
    /// <returns>The DiscreteLevelValues output</returns>
    public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference Parameter) {
			var invoker = new GetParameterDiscreteLevelValuesInvoker();
			invoker.SetParameter(Parameter);
			Output<List<string>> outArg = new Output<List<string>>();
			invoker.SetDiscreteLevelValues(outArg);
			context.InvokeAsync(Name, invoker._args);
			return outArg;
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Parameter">The Parameter</param>
    /// <returns>The DiscreteLevelValues</returns>
    public static List<string> InvokeAndWait(IQueryContext context, DataReference Parameter) {
			var invoker = new GetParameterDiscreteLevelValuesInvoker();
			invoker.SetParameter(Parameter);
			Output<List<string>> outArg = new Output<List<string>>();
			invoker.SetDiscreteLevelValues(outArg);
			context.InvokeAsync(GetParameterDiscreteLevelValuesInvoker.Name, invoker._args).Wait();
			return outArg.Get();
		}

    /// <summary>
    /// The command name
    /// </summary>
    public static string Name = "GetParameterDiscreteLevelValues";

    /// <summary>
    /// Create
    /// </summary>
    /// <returns>A fluent interface</returns>
    public static GetParameterDiscreteLevelValuesInvoker Create() {
			return new GetParameterDiscreteLevelValuesInvoker();
		}

    /// <summary>
    /// SetParameter
    /// </summary>
    /// <param name="Parameter">The Parameter</param>
    /// <returns>A fluent interface</returns>
    public GetParameterDiscreteLevelValuesInvoker SetParameter(DataReference Parameter) {
			_args["Parameter"] = Parameter;
			return this;
		}

    /// <summary>
    /// SetDiscreteLevelValues
    /// </summary>
    /// <param name="DiscreteLevelValues">The DiscreteLevelValues</param>
    /// <returns>A fluent interface</returns>
    public GetParameterDiscreteLevelValuesInvoker SetDiscreteLevelValues(Output<List<string>> DiscreteLevelValues) {
			_args["DiscreteLevelValues"] = DiscreteLevelValues;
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
