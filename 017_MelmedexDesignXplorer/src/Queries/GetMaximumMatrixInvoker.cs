using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Parameterized input/output class to be passed to the package scheme driver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetMaximumMatrixInvoker
    {
        /// <summary>
        /// Qualified name for the command. Use this key to invoke the command.
        /// </summary>
        public static string Name = "GetMaximumMatrix";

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
            var invoker = new GetMaximumMatrixInvoker();
            invoker.SetModel(Model);
            invoker.SetParametricTable(ParametricTable);
            var out_MaximumMatrixTable = new Output<DataReference>();
            invoker.SetMaximumMatrixTable(out_MaximumMatrixTable);


            context.InvokeAsync(Name, invoker._args);
            return out_MaximumMatrixTable;
        }

        static public DataReference InvokeAndWait(IQueryContext context,
                 DataReference Model, 
                 DataReference ParametricTable
        )
        {
            var invoker = new GetMaximumMatrixInvoker();
            invoker.SetModel(Model);
            invoker.SetParametricTable(ParametricTable);
            var out_MaximumMatrixTable = new Output<DataReference>();
            invoker.SetMaximumMatrixTable(out_MaximumMatrixTable);


            context.InvokeAsync(Name, invoker._args).Wait();
            return out_MaximumMatrixTable.Get();
        }

        /// <summary>
        /// Returns a new instance of the GetMaximumMatrixInvoker
        /// </summary>
        static public GetMaximumMatrixInvoker Create()
        {
            return new GetMaximumMatrixInvoker();
        }


        /// <summary>
        /// The goal-driven optimization results.
        /// </summary>
        public GetMaximumMatrixInvoker SetModel(
            DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// The target Parametric System.
        /// </summary>
        public GetMaximumMatrixInvoker SetParametricTable(
            DataReference ParametricTable)
        {
            _args["ParametricTable"] = ParametricTable;
            return this;
        }

        /// <summary>
        /// The resulting Maximum Matrix.
        /// </summary>
        public GetMaximumMatrixInvoker SetMaximumMatrixTable(
            Output<DataReference> MaximumMatrixTable)
        {
            _args["MaximumMatrixTable"] = MaximumMatrixTable;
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
