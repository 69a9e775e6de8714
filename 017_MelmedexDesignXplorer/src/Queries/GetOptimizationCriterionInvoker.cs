using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Parameterized input/output class to be passed to the package scheme driver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetOptimizationCriterionInvoker
    {
        /// <summary>
        /// Qualified name for the command. Use this key to invoke the command.
        /// </summary>
        public static string Name = "GetOptimizationCriterion";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Executes the process driver script with the specified parameters and returns the output passed to the 
        /// driver
        /// </summary>
        static public Output<DataReference> InvokeAsync(IQueryContext context,
                 DataReference Parameter
        )
        {
            var invoker = new GetOptimizationCriterionInvoker();
            invoker.SetParameter(Parameter);
            var out_OptimizationCriterion = new Output<DataReference>();
            invoker.SetOptimizationCriterion(out_OptimizationCriterion);


            context.InvokeAsync(Name, invoker._args);
            return out_OptimizationCriterion;
        }

        static public DataReference InvokeAndWait(IQueryContext context,
                 DataReference Parameter
        )
        {
            var invoker = new GetOptimizationCriterionInvoker();
            invoker.SetParameter(Parameter);
            var out_OptimizationCriterion = new Output<DataReference>();
            invoker.SetOptimizationCriterion(out_OptimizationCriterion);


            context.InvokeAsync(Name, invoker._args).Wait();
            return out_OptimizationCriterion.Get();
        }

        /// <summary>
        /// Returns a new instance of the GetOptimizationCriterionInvoker
        /// </summary>
        static public GetOptimizationCriterionInvoker Create()
        {
            return new GetOptimizationCriterionInvoker();
        }


        /// <summary>
        /// The parameter for which to search the Optimization Criterion.
        /// </summary>
        public GetOptimizationCriterionInvoker SetParameter(
            DataReference Parameter)
        {
            _args["Parameter"] = Parameter;
            return this;
        }

        /// <summary>
        /// The resulting Optimization Criterion.
        /// </summary>
        public GetOptimizationCriterionInvoker SetOptimizationCriterion(
            Output<DataReference> OptimizationCriterion)
        {
            _args["OptimizationCriterion"] = OptimizationCriterion;
            return this;
        }

        /// <summary>
        /// Executes the process driver script and waits for the result.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Executes the process driver script and returns the result.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

    }

}
