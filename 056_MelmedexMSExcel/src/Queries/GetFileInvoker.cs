namespace Melmedex.MSExcel.Queries
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;
    using Melmedex.MSExcel.DataModel;

    /// <summary>
    /// Invoker for query "GetFile".
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetFileInvoker
    {
        /// <summary>
        /// Invokes the query.
        /// </summary>
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Setup, string Name)
        {
            var inv = new GetFileInvoker();
            inv.SetSetup(Setup);
            inv.SetName(Name);
            var init_File = new Output<DataReference>();
            inv.SetFile(init_File);
            context.InvokeAsync(GetFileInvoker.Name, inv._args);
            return init_File;
        }

        /// <summary>
        /// Invokes the query and waits.
        /// </summary>
        public static DataReference InvokeAndWait(IQueryContext context, DataReference Setup, string Name = null)
        {
            var inv = new GetFileInvoker();
            inv.SetSetup(Setup);
            inv.SetName(Name);
            var init_File = new Output<DataReference>();
            inv.SetFile(init_File);
            context.InvokeAsync(GetFileInvoker.Name, inv._args).Wait();
            return init_File.Get();
        }
        
        /// <summary>
        /// The query name.
        /// </summary>
        public static string Name = "GetFile";
             
        /// <summary>
        /// Creates an instance of the invoker.
        /// </summary>
        public static GetFileInvoker Create()
        {
            return new GetFileInvoker();
        }
             
        /// <summary>
        /// Sets the argument "Setup".
        /// </summary>
        public GetFileInvoker SetSetup(DataReference Setup)
        {
            _args["Setup"] = Setup;
            return this;
        }

        /// <summary>
        /// Sets the argument "Name".
        /// </summary>
        public GetFileInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        /// <summary>
        /// Sets the argument "File".
        /// </summary>
        public GetFileInvoker SetFile(Output<DataReference> File)
        {
            _args["File"] = File;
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
