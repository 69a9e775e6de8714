#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshSetupInvoker
    {
        public static string Name = "RefreshSetup";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, System.Object RemainingContainers, System.Object RepositoryFilesToRefresh)
        {
            RefreshSetupInvoker obj = new RefreshSetupInvoker();
            obj.SetContainer(Container);
            obj.SetRemainingContainers(RemainingContainers);
            obj.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            
            return context.InvokeAsync(RefreshSetupInvoker.Name, obj._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, System.Object RemainingContainers, System.Object RepositoryFilesToRefresh)
        {
            RefreshSetupInvoker obj = new RefreshSetupInvoker();
            obj.SetContainer(Container);
            obj.SetRemainingContainers(RemainingContainers);
            obj.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            
            context.InvokeAsync(RefreshSetupInvoker.Name, obj._args).Wait();
        }
        
        public static RefreshSetupInvoker Create()
        {
            return new RefreshSetupInvoker();
        }
        
        public RefreshSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args[nameof(Container)] = Container;
            return this;
        }
        
        public RefreshSetupInvoker SetRemainingContainers(System.Object RemainingContainers)
        {
            _args[nameof(RemainingContainers)] = RemainingContainers;
            return this;
        }
        
        public RefreshSetupInvoker SetRepositoryFilesToRefresh(System.Object RepositoryFilesToRefresh)
        {
            _args[nameof(RepositoryFilesToRefresh)] = RepositoryFilesToRefresh;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(RefreshSetupInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(RefreshSetupInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
