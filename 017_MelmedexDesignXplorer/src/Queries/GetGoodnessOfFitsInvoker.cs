using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Parameterized input/output class to be passed to the package scheme driver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetGoodnessOfFitsInvoker
    {
        /// <summary>
        /// Qualified name for the command. Use this key to invoke the command.
        /// </summary>
        public static string Name = "GetGoodnessOfFits";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Executes the process driver script with the specified parameters and returns the output passed to the 
        /// driver
        /// </summary>
        static public Output<DataReferenceSet> InvokeAsync(IQueryContext context,
                 DataReference Model
        )
        {
            var invoker = new GetGoodnessOfFitsInvoker();
            invoker.SetModel(Model);
            var out_GoodnessOfFits = new Output<DataReferenceSet>();
            invoker.SetGoodnessOfFits(out_GoodnessOfFits);


            context.InvokeAsync(Name, invoker._args);
            return out_GoodnessOfFits;
        }

        static public DataReferenceSet InvokeAndWait(IQueryContext context,
                 DataReference Model
        )
        {
            var invoker = new GetGoodnessOfFitsInvoker();
            invoker.SetModel(Model);
            var out_GoodnessOfFits = new Output<DataReferenceSet>();
            invoker.SetGoodnessOfFits(out_GoodnessOfFits);


            context.InvokeAsync(Name, invoker._args).Wait();
            return out_GoodnessOfFits.Get();
        }

        /// <summary>
        /// Returns a new instance of the GetGoodnessOfFitsInvoker
        /// </summary>
        static public GetGoodnessOfFitsInvoker Create()
        {
            return new GetGoodnessOfFitsInvoker();
        }


        /// <summary>
        /// The DesignXplorer response surfaces system.
        /// </summary>
        public GetGoodnessOfFitsInvoker SetModel(
            DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// The resulting goodness of fits.
        /// </summary>
        public GetGoodnessOfFitsInvoker SetGoodnessOfFits(
            Output<DataReferenceSet> GoodnessOfFits)
        {
            _args["GoodnessOfFits"] = GoodnessOfFits;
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
