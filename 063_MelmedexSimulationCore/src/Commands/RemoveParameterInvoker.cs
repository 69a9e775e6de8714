namespace Melmedex.Simulation.Core.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveParameterInvoker {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string ParameterId, DataReference SimulationConnection, DataContainerReference Container) {
            var invoker = new RemoveParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetSimulationConnection(SimulationConnection);
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, string ParameterId, DataReference SimulationConnection, DataContainerReference Container) {
            var invoker = new RemoveParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetSimulationConnection(SimulationConnection);
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static RemoveParameterInvoker Create() {
            return new RemoveParameterInvoker();
        }
        public RemoveParameterInvoker SetParameterId(string ParameterId) {
            _args["ParameterId"] = ParameterId;
            return this;
        }
        public RemoveParameterInvoker SetSimulationConnection(DataReference SimulationConnection) {
            _args["SimulationConnection"] = SimulationConnection;
            return this;
        }
        public RemoveParameterInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = @"RemoveParameter";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
