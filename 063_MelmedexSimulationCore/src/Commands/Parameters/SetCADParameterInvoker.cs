namespace Melmedex.Simulation.Core.Commands.Parameters {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetCADParameterInvoker {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string ParameterId, object Value, DataReference SimulationConnection) {
            var invoker = new SetCADParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetValue(Value);
            invoker.SetSimulationConnection(SimulationConnection);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, string ParameterId, object Value, DataReference SimulationConnection) {
            var invoker = new SetCADParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetValue(Value);
            invoker.SetSimulationConnection(SimulationConnection);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static SetCADParameterInvoker Create() {
            return new SetCADParameterInvoker();
        }
        public SetCADParameterInvoker SetParameterId(string ParameterId) {
            _args["ParameterId"] = ParameterId;
            return this;
        }
        public SetCADParameterInvoker SetValue(object Value) {
            _args["Value"] = Value;
            return this;
        }
        public SetCADParameterInvoker SetSimulationConnection(DataReference SimulationConnection) {
            _args["SimulationConnection"] = SimulationConnection;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = @"SetCADParameter";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
