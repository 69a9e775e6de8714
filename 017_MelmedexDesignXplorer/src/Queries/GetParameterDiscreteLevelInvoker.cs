namespace Melmedex.DesignXplorer.Queries {
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;

	/// <summary>
	/// GetParameterDiscreteLevelInvoker
	/// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetParameterDiscreteLevelInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Parameter">The Parameter</param>
    /// <param name="Name">The Name</param>
    /// <returns>The DiscreteLevel output</returns>
    public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Parameter, string Name) {
			var invoker = new GetParameterDiscreteLevelInvoker();
			invoker.SetParameter(Parameter);
			invoker.SetName(Name);
			Output<DataReference> outArg = new Output<DataReference>();
			invoker.SetDiscreteLevel(outArg);
			context.InvokeAsync(GetParameterDiscreteLevelInvoker.Name, invoker._args);
			return outArg;
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Parameter">The Parameter</param>
    /// <param name="Name">The Name</param>
    /// <returns>The DiscreteLevel</returns>
    public static DataReference InvokeAndWait(IQueryContext context, DataReference Parameter, string Name) {
			var invoker = new GetParameterDiscreteLevelInvoker();
			invoker.SetParameter(Parameter);
			invoker.SetName(Name);
			Output<DataReference> outArg = new Output<DataReference>();
			invoker.SetDiscreteLevel(outArg);
			context.InvokeAsync(GetParameterDiscreteLevelInvoker.Name, invoker._args).Wait();
			return outArg.Get();
		}

    /// <summary>
    /// The command name
    /// </summary>
    public static string Name = "GetParameterDiscreteLevel";

    /// <summary>
    /// Create
    /// </summary>
    /// <returns>A fluent interface</returns>
    public static GetParameterDiscreteLevelInvoker Create() {
			return new GetParameterDiscreteLevelInvoker();
		}

    /// <summary>
    /// SetParameter
    /// </summary>
    /// <param name="Parameter">The Parameter</param>
    /// <returns>A fluent interface</returns>
    public GetParameterDiscreteLevelInvoker SetParameter(DataReference Parameter) {
			_args["Parameter"] = Parameter;
			return this;
		}

    /// <summary>
    /// SetName
    /// </summary>
    /// <param name="Name">The Name</param>
    /// <returns>A fluent interface</returns>
    public GetParameterDiscreteLevelInvoker SetName(string Name) {
			_args["Name"] = Name;
			return this;
		}

    /// <summary>
    /// SetDiscreteLevel
    /// </summary>
    /// <param name="DiscreteLevel">The DiscreteLevel</param>
    /// <returns>A fluent interface</returns>
    public GetParameterDiscreteLevelInvoker SetDiscreteLevel(Output<DataReference> DiscreteLevel) {
			_args["DiscreteLevel"] = DiscreteLevel;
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
