namespace Melmedex.Simulation.Core.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsSimulationRunningInvoker {
        public static Output<bool> InvokeAsync(IProtectedContext context, DataContainerReference Container) {
            var invoker = new IsSimulationRunningInvoker();
            invoker.SetContainer(Container);
            var IsRunning = new Output<bool>();
            invoker.SetIsRunning(IsRunning);
            context.InvokeAsync(Name, invoker._args);
            return IsRunning;
        }
        public static bool InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
            var invoker = new IsSimulationRunningInvoker();
            invoker.SetContainer(Container);
            var IsRunning = new Output<bool>();
            invoker.SetIsRunning(IsRunning);
            context.InvokeAsync(Name, invoker._args).Wait();
            return IsRunning.Get();
        }
        public static IsSimulationRunningInvoker Create() {
            return new IsSimulationRunningInvoker();
        }
        public IsSimulationRunningInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        public IsSimulationRunningInvoker SetIsRunning(Output<bool> IsRunning) {
            _args["IsRunning"] = IsRunning;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = @"IsSimulationRunning";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
