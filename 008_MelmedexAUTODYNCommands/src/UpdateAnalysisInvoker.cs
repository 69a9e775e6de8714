namespace Melmedex.AUTODYN.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateAnalysisInvoker
    {
        public static string Name = "UpdateAnalysis";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new UpdateAnalysisInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(UpdateAnalysisInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new UpdateAnalysisInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(UpdateAnalysisInvoker.Name, invoker._args).Wait();
        }

        public static UpdateAnalysisInvoker Create()
        {
            return new UpdateAnalysisInvoker();
        }

        public UpdateAnalysisInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(UpdateAnalysisInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(UpdateAnalysisInvoker.Name, _args);
        }
    }
}
