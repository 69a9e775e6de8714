namespace Melmedex.MSExcel.Queries
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;
    using Melmedex.MSExcel.DataModel;

    /// <summary>
    /// Invoker for query "GetExcelSetup".
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetExcelSetupInvoker
    {
        /// <summary>
        /// Invokes the query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var inv = new GetExcelSetupInvoker();
            inv.SetContainer(Container);
            var init_ExcelSetup = new Output<DataReference>();
            inv.SetExcelSetup(init_ExcelSetup);
            context.InvokeAsync(Name, inv._args);
            return init_ExcelSetup;
        }

        /// <summary>
        /// Invokes the query and waits.
        /// </summary>
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var inv = new GetExcelSetupInvoker();
            inv.SetContainer(Container);
            var init_ExcelSetup = new Output<DataReference>();
            inv.SetExcelSetup(init_ExcelSetup);
            context.InvokeAsync(Name, inv._args).Wait();
            return init_ExcelSetup.Get();
        }
        
        /// <summary>
        /// The query name.
        /// </summary>
        public static string Name = "GetExcelSetup";
             
        /// <summary>
        /// Creates an instance of the invoker.
        /// </summary>
        public static GetExcelSetupInvoker Create()
        {
            return new GetExcelSetupInvoker();
        }
             
        /// <summary>
        /// Sets the argument "Container".
        /// </summary>
        public GetExcelSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Sets the argument "ExcelSetup".
        /// </summary>
        public GetExcelSetupInvoker SetExcelSetup(Output<DataReference> ExcelSetup)
        {
            _args["ExcelSetup"] = ExcelSetup;
            return this;
        }

        ArgumentDictionary _args = new ArgumentDictionary();
        
        /// <summary>
        /// Invokes the query.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the query.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
