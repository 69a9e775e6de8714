using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Parameterized input/output class to be passed to the package scheme driver.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetModelInvoker
    {
        /// <summary>
        /// Qualified name for the command. Use this key to invoke the command.
        /// </summary>
        public static string Name = "GetModel";

        private ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Executes the process driver script with the specified parameters and returns the output passed to the 
        /// driver
        /// </summary>
        static public Output<DataReference> InvokeAsync(IQueryContext context,
                 DataContainerReference Container
        )
        {
            var invoker = new GetModelInvoker();
            invoker.SetContainer(Container);
            var out_Model = new Output<DataReference>();
            invoker.SetModel(out_Model);


            context.InvokeAsync(Name, invoker._args);
            return out_Model;
        }

        static public DataReference InvokeAndWait(IQueryContext context,
                 DataContainerReference Container
        )
        {
            var invoker = new GetModelInvoker();
            invoker.SetContainer(Container);
            var out_Model = new Output<DataReference>();
            invoker.SetModel(out_Model);


            context.InvokeAsync(Name, invoker._args).Wait();
            return out_Model.Get();
        }

        /// <summary>
        /// Returns a new instance of the GetModelInvoker
        /// </summary>
        static public GetModelInvoker Create()
        {
            return new GetModelInvoker();
        }


        /// <summary>
        /// For the DXDataContainer, get the DX System.
        /// </summary>
        public GetModelInvoker SetContainer(
            DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// The DesignXplorer system.
        /// </summary>
        public GetModelInvoker SetModel(
            Output<DataReference> Model)
        {
            _args["Model"] = Model;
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
