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
    public class ImportRepositorySetupInvoker
    {
        /// <summary>
        /// Gets the name by which this command is invoked.
        /// </summary>
        public static string Name =  "ImportRepositorySetup";
        ArgumentDictionary _args = new ArgumentDictionary();
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, DataReference File)
        {
        ImportRepositorySetupInvoker args = new ImportRepositorySetupInvoker();
        args.SetContainer(Container);
        args.SetFile(File);
        return context.InvokeAsync(Name, args._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, DataReference File)
        {
        InvokeAndWait(context, Container, File);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataReference File)
        {
        ImportRepositorySetupInvoker args = new ImportRepositorySetupInvoker();
        args.SetContainer(Container);
        args.SetFile(File);
        context.InvokeAsync(Name, args._args).Wait();
        }
        public static ImportRepositorySetupInvoker Create()
        {
            return new ImportRepositorySetupInvoker();
        }
        public ImportRepositorySetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public ImportRepositorySetupInvoker SetFile(DataReference File)
        {
            _args["File"] = File;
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
