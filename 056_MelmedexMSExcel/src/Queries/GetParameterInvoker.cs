namespace Melmedex.MSExcel.Queries
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;
    using Melmedex.MSExcel.DataModel;

    /// <summary>
    /// Invoker for query "GetParameter".
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetParameterInvoker
    {
        /// <summary>
        /// Invokes the query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference ExcelRange)
        {
            var inv = new GetParameterInvoker();
            inv.SetExcelRange(ExcelRange);
            var init_Parameter = new Output<DataReference>();
            inv.SetParameter(init_Parameter);
            context.InvokeAsync(Name, inv._args);
            return init_Parameter;
        }

        /// <summary>
        /// Invokes the query and waits.
        /// </summary>
        public static DataReference InvokeAndWait(IQueryContext context, DataReference ExcelRange)
        {
            var inv = new GetParameterInvoker();
            inv.SetExcelRange(ExcelRange);
            var init_Parameter = new Output<DataReference>();
            inv.SetParameter(init_Parameter);
            context.InvokeAsync(Name, inv._args).Wait();
            return init_Parameter.Get();
        }
        
        /// <summary>
        /// The query name.
        /// </summary>
        public static string Name = "GetParameter";
             
        /// <summary>
        /// Creates an instance of the invoker.
        /// </summary>
        public static GetParameterInvoker Create()
        {
            return new GetParameterInvoker();
        }
             
        /// <summary>
        /// Sets the argument "ExcelRange".
        /// </summary>
        public GetParameterInvoker SetExcelRange(DataReference ExcelRange)
        {
            _args["ExcelRange"] = ExcelRange;
            return this;
        }

        /// <summary>
        /// Sets the argument "Parameter".
        /// </summary>
        public GetParameterInvoker SetParameter(Output<DataReference> Parameter)
        {
            _args["Parameter"] = Parameter;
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
