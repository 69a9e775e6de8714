namespace Melmedex.Simulation.Core.Commands {
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetParametersCountInvoker {
        public static Output<int> InvokeAsync(IProtectedContext context, DataContainerReference Container) {
            var invoker = new GetParametersCountInvoker();
            invoker.SetContainer(Container);
            var ParametersCount = new Output<int>();
            invoker.SetParametersCount(ParametersCount);
            context.InvokeAsync(Name, invoker._args);
            return ParametersCount;
        }
        public static int InvokeAndWait(IProtectedContext context, DataContainerReference Container) {
            var invoker = new GetParametersCountInvoker();
            invoker.SetContainer(Container);
            var ParametersCount = new Output<int>();
            invoker.SetParametersCount(ParametersCount);
            context.InvokeAsync(Name, invoker._args).Wait();
            return ParametersCount.Get();
        }
        public static GetParametersCountInvoker Create() {
            return new GetParametersCountInvoker();
        }
        public GetParametersCountInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        public GetParametersCountInvoker SetParametersCount(Output<int> ParametersCount) {
            _args["ParametersCount"] = ParametersCount;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = @"GetParametersCount";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
