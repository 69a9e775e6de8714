#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupSourcesChangedInvoker
    {
        public static string Name = "SetupSourcesChanged";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, System.Object SourceContainers)
        {
            SetupSourcesChangedInvoker obj = new SetupSourcesChangedInvoker();
            obj.SetContainer(Container);
            obj.SetSourceContainers(SourceContainers);
            
            return context.InvokeAsync(SetupSourcesChangedInvoker.Name, obj._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, System.Object SourceContainers)
        {
            SetupSourcesChangedInvoker obj = new SetupSourcesChangedInvoker();
            obj.SetContainer(Container);
            obj.SetSourceContainers(SourceContainers);
            
            context.InvokeAsync(SetupSourcesChangedInvoker.Name, obj._args).Wait();
        }
        
        public static SetupSourcesChangedInvoker Create()
        {
            return new SetupSourcesChangedInvoker();
        }
        
        public SetupSourcesChangedInvoker SetContainer(DataContainerReference Container)
        {
            _args[nameof(Container)] = Container;
            return this;
        }
        
        public SetupSourcesChangedInvoker SetSourceContainers(System.Object SourceContainers)
        {
            _args[nameof(SourceContainers)] = SourceContainers;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(SetupSourcesChangedInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(SetupSourcesChangedInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
