using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Xml.Schema;
namespace Melmedex.CFX.CFXCore.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    /// <summary>
    /// The Invoker class is to help the script writer invoke the command easily from python.
    /// </summary>
    public class EditSetupInvoker
    {
        /// <summary>
        /// Gets the name by which this command is invoked.
        /// </summary>
        public static string Name =  "EditSetup";
        ArgumentDictionary _args = new ArgumentDictionary();
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, bool Interactive)
        {
        EditSetupInvoker args = new EditSetupInvoker();
        args.SetContainer(Container);
        args.SetInteractive(Interactive);
        return context.InvokeAsync(Name, args._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool Interactive)
        {
        EditSetupInvoker args = new EditSetupInvoker();
        args.SetContainer(Container);
        args.SetInteractive(Interactive);
        context.InvokeAsync(Name, args._args).Wait();
        }
        public static EditSetupInvoker Create()
        {
            return new EditSetupInvoker();
        }
        public EditSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public EditSetupInvoker SetInteractive(bool Interactive)
        {
            _args["Interactive"] = Interactive;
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
