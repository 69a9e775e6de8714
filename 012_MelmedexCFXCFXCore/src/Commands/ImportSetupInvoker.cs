using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Xml.Schema;
namespace Melmedex.CFX.CFXCore.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    /// <summary>
    /// The Invoker class is to help the script writer invoke the command easily from python.
    /// </summary>
    public class ImportSetupInvoker
    {
        /// <summary>
        /// Gets the name by which this command is invoked.
        /// </summary>
        public static string Name =  "ImportSetup";
        ArgumentDictionary _args = new ArgumentDictionary();
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
        ImportSetupInvoker args = new ImportSetupInvoker();
        args.SetContainer(Container);
        args.SetFilePath(FilePath);
        return context.InvokeAsync(Name, args._args);
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, string FilePath)
        {
        InvokeAndWait(context, Container, FilePath);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
        ImportSetupInvoker args = new ImportSetupInvoker();
        args.SetContainer(Container);
        args.SetFilePath(FilePath);
        context.InvokeAsync(Name, args._args).Wait();
        }
        public static ImportSetupInvoker Create()
        {
            return new ImportSetupInvoker();
        }
        public ImportSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public ImportSetupInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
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
