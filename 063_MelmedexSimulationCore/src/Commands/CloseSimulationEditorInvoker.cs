namespace Melmedex.Simulation.Core.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CloseSimulationEditorInvoker {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container) {
            var invoker = new CloseSimulationEditorInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
            var invoker = new CloseSimulationEditorInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static CloseSimulationEditorInvoker Create() {
            return new CloseSimulationEditorInvoker();
        }
        public CloseSimulationEditorInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = @"CloseSimulationEditor";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
