namespace Melmedex.Simulation.Core.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateParameterInvoker {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, string ParameterId, int FolderDSId, object Access, object Type, object InitialValue, string Units, Output<DataReference> CreatedParameterDataReference, DataReference SimulationConnection, string QuantityName, string UnitSystemName, string ExpressionId, string Expression) {
            var invoker = new CreateParameterInvoker();
            invoker.SetName(Name);
            invoker.SetParameterId(ParameterId);
            invoker.SetFolderDSId(FolderDSId);
            invoker.SetAccess(Access);
            invoker.SetType(Type);
            invoker.SetInitialValue(InitialValue);
            invoker.SetUnits(Units);
            invoker.SetCreatedParameterDataReference(CreatedParameterDataReference);
            invoker.SetSimulationConnection(SimulationConnection);
            invoker.SetQuantityName(QuantityName);
            invoker.SetUnitSystemName(UnitSystemName);
            invoker.SetExpressionId(ExpressionId);
            invoker.SetExpression(Expression);
            return context.InvokeAsync(CreateParameterInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, string Name, string ParameterId, int FolderDSId, object Access, object Type, object InitialValue, string Units, Output<DataReference> CreatedParameterDataReference, DataReference SimulationConnection, string QuantityName, string UnitSystemName, string ExpressionId, string Expression) {
            var invoker = new CreateParameterInvoker();
            invoker.SetName(Name);
            invoker.SetParameterId(ParameterId);
            invoker.SetFolderDSId(FolderDSId);
            invoker.SetAccess(Access);
            invoker.SetType(Type);
            invoker.SetInitialValue(InitialValue);
            invoker.SetUnits(Units);
            invoker.SetCreatedParameterDataReference(CreatedParameterDataReference);
            invoker.SetSimulationConnection(SimulationConnection);
            invoker.SetQuantityName(QuantityName);
            invoker.SetUnitSystemName(UnitSystemName);
            invoker.SetExpressionId(ExpressionId);
            invoker.SetExpression(Expression);
            context.InvokeAsync(CreateParameterInvoker.Name, invoker._args).Wait();
        }
        public static CreateParameterInvoker Create() {
            return new CreateParameterInvoker();
        }
        public CreateParameterInvoker SetName(string Name) {
            _args["Name"] = Name;
            return this;
        }
        public CreateParameterInvoker SetParameterId(string ParameterId) {
            _args["ParameterId"] = ParameterId;
            return this;
        }
        public CreateParameterInvoker SetFolderDSId(int FolderDSId) {
            _args["FolderDSId"] = FolderDSId;
            return this;
        }
        public CreateParameterInvoker SetAccess(object Access) {
            _args["Access"] = Access;
            return this;
        }
        public CreateParameterInvoker SetType(object Type) {
            _args["Type"] = Type;
            return this;
        }
        public CreateParameterInvoker SetInitialValue(object InitialValue) {
            _args["InitialValue"] = InitialValue;
            return this;
        }
        public CreateParameterInvoker SetUnits(string Units) {
            _args["Units"] = Units;
            return this;
        }
        public CreateParameterInvoker SetCreatedParameterDataReference(Output<DataReference> CreatedParameterDataReference) {
            _args["CreatedParameterDataReference"] = CreatedParameterDataReference;
            return this;
        }
        public CreateParameterInvoker SetSimulationConnection(DataReference SimulationConnection) {
            _args["SimulationConnection"] = SimulationConnection;
            return this;
        }
        public CreateParameterInvoker SetQuantityName(string QuantityName) {
            _args["QuantityName"] = QuantityName;
            return this;
        }
        public CreateParameterInvoker SetUnitSystemName(string UnitSystemName) {
            _args["UnitSystemName"] = UnitSystemName;
            return this;
        }
        public CreateParameterInvoker SetExpressionId(string ExpressionId) {
            _args["ExpressionId"] = ExpressionId;
            return this;
        }
        public CreateParameterInvoker SetExpression(string Expression) {
            _args["Expression"] = Expression;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = @"CreateParameter";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
