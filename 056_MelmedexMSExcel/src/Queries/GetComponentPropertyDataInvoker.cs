namespace Melmedex.MSExcel.Queries
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataModel;
    using Melmedex.MSExcel.DataModel;

    /// <summary>
    /// Invoker for query "GetComponentPropertyData".
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetComponentPropertyDataInvoker
    {
        /// <summary>
        /// Invokes the query.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var inv = new GetComponentPropertyDataInvoker();
            inv.SetContainer(Container);
            inv.SetPropertiesEntities(PropertiesEntities);
            return context.InvokeAsync(Name, inv._args);
        }

        /// <summary>
        /// Invokes the query and waits.
        /// </summary>
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var inv = new GetComponentPropertyDataInvoker();
            inv.SetContainer(Container);
            inv.SetPropertiesEntities(PropertiesEntities);
            context.InvokeAsync(Name, inv._args).Wait();
        }
        
        /// <summary>
        /// The query name.
        /// </summary>
        public static string Name = "GetComponentPropertyData";
             
        /// <summary>
        /// Creates an instance of the invoker.
        /// </summary>
        public static GetComponentPropertyDataInvoker Create()
        {
            return new GetComponentPropertyDataInvoker();
        }
             
        /// <summary>
        /// Sets the argument "Container".
        /// </summary>
        public GetComponentPropertyDataInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        /// <summary>
        /// Sets the argument "PropertiesEntities".
        /// </summary>
        public GetComponentPropertyDataInvoker SetPropertiesEntities(Output<DataReferenceSet> PropertiesEntities)
        {
            _args["PropertiesEntities"] = PropertiesEntities;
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
