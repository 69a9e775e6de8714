namespace Melmedex.Simulation.Core.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCADParametersInvoker {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference GeometryCell) {
            var invoker = new GetCADParametersInvoker();
            invoker.SetGeometryCell(GeometryCell);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference GeometryCell) {
            var invoker = new GetCADParametersInvoker();
            invoker.SetGeometryCell(GeometryCell);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static GetCADParametersInvoker Create() {
            return new GetCADParametersInvoker();
        }
        public GetCADParametersInvoker SetGeometryCell(DataReference GeometryCell) {
            _args["GeometryCell"] = GeometryCell;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = @"GetCADParameters";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
