namespace Melmedex.DesignXplorer.Queries {
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
  using System.CodeDom.Compiler;

	/// <summary>
	/// ObsoleteGetOptimizationCriteriaInvoker
	/// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ObsoleteGetOptimizationCriteriaInvoker {
		private ArgumentDictionary _args = new ArgumentDictionary();

    /// <summary>
    /// InvokeAsync
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <returns>CommandAsyncResult</returns>
    public static CommandAsyncResult InvokeAsync(IQueryContext context) {
			var invoker = new ObsoleteGetOptimizationCriteriaInvoker();
			return context.InvokeAsync(Name, invoker._args);
		}

    /// <summary>
    /// InvokeAndWait
    /// </summary>
    /// <param name="context">The query context</param> 
    /// <returns>void</returns>
    public static void InvokeAndWait(IQueryContext context) {
			var invoker = new ObsoleteGetOptimizationCriteriaInvoker();
			context.InvokeAsync(Name, invoker._args).Wait();
		}

    /// <summary>
    /// The command name
    /// </summary>
    public static string Name = "ObsoleteGetOptimizationCriteria";

    /// <summary>
    /// Create
    /// </summary>
    /// <returns>A fluent interface</returns>
    public static ObsoleteGetOptimizationCriteriaInvoker Create() {
			return new ObsoleteGetOptimizationCriteriaInvoker();
		}
	}
}
