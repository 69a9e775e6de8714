using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Xml.Schema;
namespace Melmedex.CFX.CFXCore.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    /// <summary>
    /// The Invoker class is to help the script writer invoke the command easily from python.
    /// </summary>
    public class GetSolutionPropertiesInvoker
    {
        /// <summary>
        /// Gets the name by which this command is invoked.
        /// </summary>
        public static string Name =  "GetSolutionProperties";
        ArgumentDictionary _args = new ArgumentDictionary();
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
        GetSolutionPropertiesInvoker args = new GetSolutionPropertiesInvoker();
        args.SetContainer(Container);
        args.SetPropertiesEntities(PropertiesEntities);
        return context.InvokeAsync(Name, args._args);
        }
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
        GetSolutionPropertiesInvoker args = new GetSolutionPropertiesInvoker();
        args.SetContainer(Container);
        args.SetPropertiesEntities(PropertiesEntities);
        context.InvokeAsync(Name, args._args).Wait();
        }
        public static GetSolutionPropertiesInvoker Create()
        {
            return new GetSolutionPropertiesInvoker();
        }
        public GetSolutionPropertiesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetSolutionPropertiesInvoker SetPropertiesEntities(Output<DataReferenceSet> PropertiesEntities)
        {
            _args["PropertiesEntities"] = PropertiesEntities;
            return this;
        }
        public void InvokeAndWait(IQueryContext context)
        {
        context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
        return context.InvokeAsync(Name, _args);
        }
    }
}
