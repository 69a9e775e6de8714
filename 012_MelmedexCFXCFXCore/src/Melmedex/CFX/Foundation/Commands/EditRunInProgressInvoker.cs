using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Xml.Schema;
namespace Melmedex.CFX.Foundation.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    /// <summary>
    /// The Invoker class is to help the script writer invoke the command easily from python.
    /// </summary>
    public class EditRunInProgressInvoker
    {
        /// <summary>
        /// Gets the name by which this command is invoked.
        /// </summary>
        public static string Name =  "EditRunInProgress";
        ArgumentDictionary _args = new ArgumentDictionary();
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, bool PerformBackup, string DirectoryPath)
        {
        EditRunInProgressInvoker args = new EditRunInProgressInvoker();
        args.SetContainer(Container);
        args.SetPerformBackup(PerformBackup);
        args.SetDirectoryPath(DirectoryPath);
        return context.InvokeAsync(Name, args._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool PerformBackup, string DirectoryPath)
        {
        EditRunInProgressInvoker args = new EditRunInProgressInvoker();
        args.SetContainer(Container);
        args.SetPerformBackup(PerformBackup);
        args.SetDirectoryPath(DirectoryPath);
        context.InvokeAsync(Name, args._args).Wait();
        }
        public static EditRunInProgressInvoker Create()
        {
            return new EditRunInProgressInvoker();
        }
        public EditRunInProgressInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public EditRunInProgressInvoker SetPerformBackup(bool PerformBackup)
        {
            _args["PerformBackup"] = PerformBackup;
            return this;
        }
        public EditRunInProgressInvoker SetDirectoryPath(string DirectoryPath)
        {
            _args["DirectoryPath"] = DirectoryPath;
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
