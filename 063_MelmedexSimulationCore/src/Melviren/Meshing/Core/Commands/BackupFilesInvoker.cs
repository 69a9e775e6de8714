namespace Melviren.Meshing.Core.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackupFilesInvoker {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container) {
            var invoker = new BackupFilesInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
            var invoker = new BackupFilesInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static BackupFilesInvoker Create() {
            return new BackupFilesInvoker();
        }
        public BackupFilesInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = @"BackupFiles";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
