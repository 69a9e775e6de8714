#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateSetupInvoker
    {
        public static string Name = "UpdateSetup";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, System.Object RepositoryFilesToRefresh)
        {
            UpdateSetupInvoker obj = new UpdateSetupInvoker();
            obj.SetContainer(Container);
            obj.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            
            return context.InvokeAsync(UpdateSetupInvoker.Name, obj._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, System.Object RepositoryFilesToRefresh)
        {
            UpdateSetupInvoker obj = new UpdateSetupInvoker();
            obj.SetContainer(Container);
            obj.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            
            context.InvokeAsync(UpdateSetupInvoker.Name, obj._args).Wait();
        }
        
        public static UpdateSetupInvoker Create()
        {
            return new UpdateSetupInvoker();
        }
        
        public UpdateSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args[nameof(Container)] = Container;
            return this;
        }
        
        public UpdateSetupInvoker SetRepositoryFilesToRefresh(System.Object RepositoryFilesToRefresh)
        {
            _args[nameof(RepositoryFilesToRefresh)] = RepositoryFilesToRefresh;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(UpdateSetupInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(UpdateSetupInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
