namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetActiveTaskDirectoryInvoker
    {
        public static string Name = "GetActiveTaskDirectory";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetActiveTaskDirectoryInvoker()
        {
        }

        public static Output<string> InvokeAsync(IQueryContext context, DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryInvoker invoker = new GetActiveTaskDirectoryInvoker();
            invoker.SetContainer(Container);
            invoker.SetDirectoryName(DirectoryName);
            Output<string> directory = new Output<string>();
            invoker.SetDirectory(directory);
            context.InvokeAsync(Name, invoker._args);
            return directory;
        }

        public static string InvokeAndWait(IQueryContext context, DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryInvoker invoker = new GetActiveTaskDirectoryInvoker();
            invoker.SetContainer(Container);
            invoker.SetDirectoryName(DirectoryName);
            Output<string> directory = new Output<string>();
            invoker.SetDirectory(directory);
            context.InvokeAsync(Name, invoker._args).Wait();
            return directory.Get();
        }

        public static GetActiveTaskDirectoryInvoker Create()
        {
            return new GetActiveTaskDirectoryInvoker();
        }

        public GetActiveTaskDirectoryInvoker SetContainer(DataContainerReference Container)
        {
            ((Dictionary<string, object>)_args)["Container"] = Container;
            return this;
        }

        public GetActiveTaskDirectoryInvoker SetDirectoryName(string DirectoryName)
        {
            ((Dictionary<string, object>)_args)["DirectoryName"] = DirectoryName;
            return this;
        }

        public GetActiveTaskDirectoryInvoker SetDirectory(Output<string> Directory)
        {
            ((Dictionary<string, object>)_args)["Directory"] = Directory;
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
