using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Xml.Schema;
namespace Melmedex.CFX.CFXCore.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    /// <summary>
    /// The Invoker class is to help the script writer invoke the command easily from python.
    /// </summary>
    public class EditRunDefinitionInvoker
    {
        /// <summary>
        /// Gets the name by which this command is invoked.
        /// </summary>
        public static string Name =  "EditRunDefinition";
        ArgumentDictionary _args = new ArgumentDictionary();
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object ExecutionControlOption)
        {
        EditRunDefinitionInvoker args = new EditRunDefinitionInvoker();
        args.SetContainer(Container);
        args.SetExecutionControlOption(ExecutionControlOption);
        return context.InvokeAsync(Name, args._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object ExecutionControlOption)
        {
        EditRunDefinitionInvoker args = new EditRunDefinitionInvoker();
        args.SetContainer(Container);
        args.SetExecutionControlOption(ExecutionControlOption);
        context.InvokeAsync(Name, args._args).Wait();
        }
        public static EditRunDefinitionInvoker Create()
        {
            return new EditRunDefinitionInvoker();
        }
        public EditRunDefinitionInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public EditRunDefinitionInvoker SetExecutionControlOption(object ExecutionControlOption)
        {
            _args["ExecutionControlOption"] = ExecutionControlOption;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context)
        {
        context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
        return context.InvokeAsync(Name, _args);
        }
    }
}
