namespace Melmedex.AUTODYN.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExitInvoker
    {
        public static string Name = "Exit";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SolutionDataContainer)
        {
            var invoker = new ExitInvoker();
            invoker.SetSolutionDataContainer(SolutionDataContainer);
            return context.InvokeAsync(ExitInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SolutionDataContainer)
        {
            var invoker = new ExitInvoker();
            invoker.SetSolutionDataContainer(SolutionDataContainer);
            context.InvokeAsync(ExitInvoker.Name, invoker._args).Wait();
        }

        public static ExitInvoker Create()
        {
            return new ExitInvoker();
        }

        public ExitInvoker SetSolutionDataContainer(DataContainerReference SolutionDataContainer)
        {
            _args["SolutionDataContainer"] = SolutionDataContainer;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(ExitInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(ExitInvoker.Name, _args);
        }
    }
}
