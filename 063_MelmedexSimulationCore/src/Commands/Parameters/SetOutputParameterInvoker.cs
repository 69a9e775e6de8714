namespace Melmedex.Simulation.Core.Commands.Parameters {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetOutputParameterInvoker {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection) {
            var invoker = new SetOutputParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetValue(Value);
            invoker.SetUnits(Units);
            invoker.SetFolderDSId(FolderDSId);
            invoker.SetSimulationConnection(SimulationConnection);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection) {
            var invoker = new SetOutputParameterInvoker();
            invoker.SetParameterId(ParameterId);
            invoker.SetValue(Value);
            invoker.SetUnits(Units);
            invoker.SetFolderDSId(FolderDSId);
            invoker.SetSimulationConnection(SimulationConnection);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static SetOutputParameterInvoker Create() {
            return new SetOutputParameterInvoker();
        }
        public SetOutputParameterInvoker SetParameterId(string ParameterId) {
            _args["ParameterId"] = ParameterId;
            return this;
        }
        public SetOutputParameterInvoker SetValue(object Value) {
            _args["Value"] = Value;
            return this;
        }
        public SetOutputParameterInvoker SetUnits(string Units) {
            _args["Units"] = Units;
            return this;
        }
        public SetOutputParameterInvoker SetFolderDSId(int FolderDSId) {
            _args["FolderDSId"] = FolderDSId;
            return this;
        }
        public SetOutputParameterInvoker SetSimulationConnection(DataReference SimulationConnection) {
            _args["SimulationConnection"] = SimulationConnection;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = @"SetOutputParameter";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
