using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Parameterized input/output class to be passed to the package scheme driver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetGoodnessOfFitInvoker
    {
        /// <summary>
        /// Qualified name for the command. Use this key to invoke the command.
        /// </summary>
        public static string Name = "GetGoodnessOfFit";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Executes the process driver script with the specified parameters and returns the output passed to the 
        /// driver
        /// </summary>
        static public Output<DataReference> InvokeAsync(IQueryContext context,
                 DataReference Model, 
                 string Name
        )
        {
            var invoker = new GetGoodnessOfFitInvoker();
            invoker.SetModel(Model);
            invoker.SetName(Name);
            var out_GoodnessOfFit = new Output<DataReference>();
            invoker.SetGoodnessOfFit(out_GoodnessOfFit);


            context.InvokeAsync(GetGoodnessOfFitInvoker.Name, invoker._args);
            return out_GoodnessOfFit;
        }

        static public DataReference InvokeAndWait(IQueryContext context,
                 DataReference Model, 
                 string Name
        )
        {
            var invoker = new GetGoodnessOfFitInvoker();
            invoker.SetModel(Model);
            invoker.SetName(Name);
            var out_GoodnessOfFit = new Output<DataReference>();
            invoker.SetGoodnessOfFit(out_GoodnessOfFit);


            context.InvokeAsync(GetGoodnessOfFitInvoker.Name, invoker._args).Wait();
            return out_GoodnessOfFit.Get();
        }

        /// <summary>
        /// Returns a new instance of the GetGoodnessOfFitInvoker
        /// </summary>
        static public GetGoodnessOfFitInvoker Create()
        {
            return new GetGoodnessOfFitInvoker();
        }


        /// <summary>
        /// The DesignXplorer response surfaces system.
        /// </summary>
        public GetGoodnessOfFitInvoker SetModel(
            DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        /// <summary>
        /// The name of the goodness of fit to retrieve.
        /// </summary>
        public GetGoodnessOfFitInvoker SetName(
            string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        /// <summary>
        /// The resulting goodness of fit.
        /// </summary>
        public GetGoodnessOfFitInvoker SetGoodnessOfFit(
            Output<DataReference> GoodnessOfFit)
        {
            _args["GoodnessOfFit"] = GoodnessOfFit;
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
