namespace Melmedex.Simulation.Core.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshEnhancedModelInvoker {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, object RemainingContainers) {
            var invoker = new RefreshEnhancedModelInvoker();
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            invoker.SetIsBatchMode(IsBatchMode);
            invoker.SetIsUpdateFromCADOnly(IsUpdateFromCADOnly);
            invoker.SetRemainingContainers(RemainingContainers);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, object RemainingContainers) {
            var invoker = new RefreshEnhancedModelInvoker();
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            invoker.SetIsBatchMode(IsBatchMode);
            invoker.SetIsUpdateFromCADOnly(IsUpdateFromCADOnly);
            invoker.SetRemainingContainers(RemainingContainers);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static RefreshEnhancedModelInvoker Create() {
            return new RefreshEnhancedModelInvoker();
        }
        public RefreshEnhancedModelInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        public RefreshEnhancedModelInvoker SetUpstreamContainersToRefresh(object UpstreamContainersToRefresh) {
            _args["UpstreamContainersToRefresh"] = UpstreamContainersToRefresh;
            return this;
        }
        public RefreshEnhancedModelInvoker SetIsBatchMode(bool IsBatchMode) {
            _args["IsBatchMode"] = IsBatchMode;
            return this;
        }
        public RefreshEnhancedModelInvoker SetIsUpdateFromCADOnly(bool IsUpdateFromCADOnly) {
            _args["IsUpdateFromCADOnly"] = IsUpdateFromCADOnly;
            return this;
        }
        public RefreshEnhancedModelInvoker SetRemainingContainers(object RemainingContainers) {
            _args["RemainingContainers"] = RemainingContainers;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = @"RefreshEnhancedModel";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
