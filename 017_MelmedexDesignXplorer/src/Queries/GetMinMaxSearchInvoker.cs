using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Parameterized input/output class to be passed to the package scheme driver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetMinMaxSearchInvoker
    {
        /// <summary>
        /// Qualified name for the command. Use this key to invoke the command.
        /// </summary>
        public static string Name = "GetMinMaxSearch";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Executes the process driver script with the specified parameters and returns the output passed to the 
        /// driver
        /// </summary>
        static public Output<DataReference> InvokeAsync(IQueryContext context,
                 DataReference Model
        )
        {
            var invoker = new GetMinMaxSearchInvoker();
            invoker.SetModel(Model);
            var out_MinMaxSearch = new Output<DataReference>();
            invoker.SetMinMaxSearch(out_MinMaxSearch);


            context.InvokeAsync(Name, invoker._args);
            return out_MinMaxSearch;
        }

        static public DataReference InvokeAndWait(IQueryContext context,
                 DataReference Model
        )
        {
            var invoker = new GetMinMaxSearchInvoker();
            invoker.SetModel(Model);
            var out_MinMaxSearch = new Output<DataReference>();
            invoker.SetMinMaxSearch(out_MinMaxSearch);


            context.InvokeAsync(Name, invoker._args).Wait();
            return out_MinMaxSearch.Get();
        }

        /// <summary>
        /// Returns a new instance of the GetMinMaxSearchInvoker
        /// </summary>
        static public GetMinMaxSearchInvoker Create()
        {
            return new GetMinMaxSearchInvoker();
        }


        /// <summary>
        /// The goal-driven optimization results.
        /// </summary>
        public GetMinMaxSearchInvoker SetModel(
            DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// The resulting Min-Max Search.
        /// </summary>
        public GetMinMaxSearchInvoker SetMinMaxSearch(
            Output<DataReference> MinMaxSearch)
        {
            _args["MinMaxSearch"] = MinMaxSearch;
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
