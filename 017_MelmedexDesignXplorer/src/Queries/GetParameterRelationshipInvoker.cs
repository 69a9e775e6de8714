namespace Melmedex.DesignXplorer.Queries {
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;

	/// <summary>
	/// GetParameterRelationshipInvoker
	/// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetParameterRelationshipInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Model">The Model</param>
    /// <param name="Name">The Name</param>
    /// <returns>The ParameterRelationship output</returns>
    public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Model, string Name) {
			var invoker = new GetParameterRelationshipInvoker();
			invoker.SetModel(Model);
			invoker.SetName(Name);
			Output<DataReference> outArg = new Output<DataReference>();
			invoker.SetParameterRelationship(outArg);
			context.InvokeAsync(GetParameterRelationshipInvoker.Name, invoker._args);
			return outArg;
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <param name="Model">The Model</param>
    /// <param name="Name">The Name</param>
    /// <returns>The ParameterRelationship</returns>
    public static DataReference InvokeAndWait(IQueryContext context, DataReference Model, string Name) {
			var invoker = new GetParameterRelationshipInvoker();
			invoker.SetModel(Model);
			invoker.SetName(Name);
			Output<DataReference> outArg = new Output<DataReference>();
			invoker.SetParameterRelationship(outArg);
			context.InvokeAsync(GetParameterRelationshipInvoker.Name, invoker._args).Wait();
			return outArg.Get();
		}

    /// <summary>
    /// The command name
    /// </summary>
    public static string Name = "GetParameterRelationship";

    /// <summary>
    /// Create
    /// </summary>
    /// <returns>A fluent interface</returns>
    public static GetParameterRelationshipInvoker Create() {
			return new GetParameterRelationshipInvoker();
		}

    /// <summary>
    /// SetModel
    /// </summary>
    /// <param name="Model">The Model</param>
    /// <returns>A fluent interface</returns>
    public GetParameterRelationshipInvoker SetModel(DataReference Model) {
			_args["Model"] = Model;
			return this;
		}

    /// <summary>
    /// SetName
    /// </summary>
    /// <param name="Name">The Name</param>
    /// <returns>A fluent interface</returns>
    public GetParameterRelationshipInvoker SetName(string Name) {
			_args["Name"] = Name;
			return this;
		}

    /// <summary>
    /// SetParameterRelationship
    /// </summary>
    /// <param name="ParameterRelationship">The ParameterRelationship</param>
    /// <returns>A fluent interface</returns>
    public GetParameterRelationshipInvoker SetParameterRelationship(Output<DataReference> ParameterRelationship) {
			_args["ParameterRelationship"] = ParameterRelationship;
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
