using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Parameterized input/output class to be passed to the package scheme driver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDesignPointsInvoker
    {
        /// <summary>
        /// Qualified name for the command. Use this key to invoke the command.
        /// </summary>
        public static string Name = "GetDesignPoints";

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
            var invoker = new GetDesignPointsInvoker();
            invoker.SetModel(Model);
            invoker.SetParametricTable(ParametricTable);
            var out_DesignPointsTable = new Output<DataReference>();
            invoker.SetDesignPointsTable(out_DesignPointsTable);


            context.InvokeAsync(Name, invoker._args);
            return out_DesignPointsTable;
        }

        static public DataReference InvokeAndWait(IQueryContext context,
                 DataReference Model, 
                 DataReference ParametricTable
        )
        {
            var invoker = new GetDesignPointsInvoker();
            invoker.SetModel(Model);
            invoker.SetParametricTable(ParametricTable);
            var out_DesignPointsTable = new Output<DataReference>();
            invoker.SetDesignPointsTable(out_DesignPointsTable);


            context.InvokeAsync(Name, invoker._args).Wait();
            return out_DesignPointsTable.Get();
        }

        /// <summary>
        /// Returns a new instance of the GetDesignPointsInvoker
        /// </summary>
        static public GetDesignPointsInvoker Create()
        {
            return new GetDesignPointsInvoker();
        }


        /// <summary>
        ///  The target DesignXplorer system.
        /// </summary>
        public GetDesignPointsInvoker SetModel(
            DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// The Parametric Table for which to get the evaluated design points, may be null.
        /// </summary>
        public GetDesignPointsInvoker SetParametricTable(
            DataReference ParametricTable)
        {
            _args["ParametricTable"] = ParametricTable;
            return this;
        }

        /// <summary>
        /// The DesignXplorer design points table.
        /// </summary>
        public GetDesignPointsInvoker SetDesignPointsTable(
            Output<DataReference> DesignPointsTable)
        {
            _args["DesignPointsTable"] = DesignPointsTable;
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
