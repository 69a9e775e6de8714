namespace Melmedex.AUTODYN.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetAnalysisSourcesChangedInvoker
    {
        public static string Name = "SetAnalysisSourcesChanged";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, Object SourceContainers)
        {
            var invoker = new SetAnalysisSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(SetAnalysisSourcesChangedInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, Object SourceContainers)
        {
            var invoker = new SetAnalysisSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            context.InvokeAsync(SetAnalysisSourcesChangedInvoker.Name, invoker._args).Wait();
        }

        public static SetAnalysisSourcesChangedInvoker Create()
        {
            return new SetAnalysisSourcesChangedInvoker();
        }

        public SetAnalysisSourcesChangedInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public SetAnalysisSourcesChangedInvoker SetSourceContainers(Object SourceContainers)
        {
            _args["SourceContainers"] = SourceContainers;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(SetAnalysisSourcesChangedInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(SetAnalysisSourcesChangedInvoker.Name, _args);
        }
    }
}
