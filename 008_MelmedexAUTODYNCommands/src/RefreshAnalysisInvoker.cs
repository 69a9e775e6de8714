namespace Melmedex.AUTODYN.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshAnalysisInvoker
    {
        public static string Name = "RefreshAnalysis";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new RefreshAnalysisInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(RefreshAnalysisInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var invoker = new RefreshAnalysisInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(RefreshAnalysisInvoker.Name, invoker._args).Wait();
        }

        public static RefreshAnalysisInvoker Create()
        {
            return new RefreshAnalysisInvoker();
        }

        public RefreshAnalysisInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(RefreshAnalysisInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(RefreshAnalysisInvoker.Name, _args);
        }
    }
}
