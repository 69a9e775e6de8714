using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Parameterized input/output class to be passed to the package scheme driver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetMinimumMatrixInvoker
    {
        /// <summary>
        /// Qualified name for the command. Use this key to invoke the command.
        /// </summary>
        public static string Name = "GetMinimumMatrix";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Executes the process driver script with the specified parameters and returns the output passed to the 
        /// driver
        /// </summary>
        static public Output<DataReference> InvokeAsync(IQueryContext context,
                 DataReference Model, 
                 DataReference ParametricTable
        )
        {
            var invoker = new GetMinimumMatrixInvoker();
            invoker.SetModel(Model);
            invoker.SetParametricTable(ParametricTable);
            var out_MinimumMatrixTable = new Output<DataReference>();
            invoker.SetMinimumMatrixTable(out_MinimumMatrixTable);


            context.InvokeAsync(Name, invoker._args);
            return out_MinimumMatrixTable;
        }

        static public DataReference InvokeAndWait(IQueryContext context,
                 DataReference Model, 
                 DataReference ParametricTable
        )
        {
            var invoker = new GetMinimumMatrixInvoker();
            invoker.SetModel(Model);
            invoker.SetParametricTable(ParametricTable);
            var out_MinimumMatrixTable = new Output<DataReference>();
            invoker.SetMinimumMatrixTable(out_MinimumMatrixTable);


            context.InvokeAsync(Name, invoker._args).Wait();
            return out_MinimumMatrixTable.Get();
        }

        /// <summary>
        /// Returns a new instance of the GetMinimumMatrixInvoker
        /// </summary>
        static public GetMinimumMatrixInvoker Create()
        {
            return new GetMinimumMatrixInvoker();
        }


        /// <summary>
        /// The goal-driven optimization results.
        /// </summary>
        public GetMinimumMatrixInvoker SetModel(
            DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// The target Parametric System.
        /// </summary>
        public GetMinimumMatrixInvoker SetParametricTable(
            DataReference ParametricTable)
        {
            _args["ParametricTable"] = ParametricTable;
            return this;
        }

        /// <summary>
        /// The resulting Minimum Matrix.
        /// </summary>
        public GetMinimumMatrixInvoker SetMinimumMatrixTable(
            Output<DataReference> MinimumMatrixTable)
        {
            _args["MinimumMatrixTable"] = MinimumMatrixTable;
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
