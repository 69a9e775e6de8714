namespace Melmedex.CFX.Foundation.Commands
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.CFX.Foundation;
    using Melmedex.Core.CodeGeneration;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackupRunInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string DirectoryPath)
        {
            BackupRunInvoker invokerInstance = new BackupRunInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetDirectoryPath(DirectoryPath);
            return context.InvokeAsync(Name, invokerInstance._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string DirectoryPath)
        {
            BackupRunInvoker invokerInstance = new BackupRunInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetDirectoryPath(DirectoryPath);
            context.InvokeAsync(Name, invokerInstance._args).Wait();
        }
        
        public static BackupRunInvoker Create()
        {
            return new BackupRunInvoker();
        }
        
        public BackupRunInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public BackupRunInvoker SetDirectoryPath(string DirectoryPath)
        {
            _args["DirectoryPath"] = DirectoryPath;
            return this;
        }
        #region non-static methods
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        #endregion
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        /// <summary>
        /// Instantiate an BackupRunInvoker for the command named BackupRun.
        /// </summary>
        public BackupRunInvoker()
        {
        }
        
        /// <summary>
        /// A string constant for the command named BackupRun.
        /// </summary>
        public static string Name = "BackupRun";
    }
}
