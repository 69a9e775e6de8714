namespace Melmedex.DesignXplorer.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCustomConstraintDefinitionInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference OptimizationCriterion, string ExtensionName)
        {
            var self = new GetCustomConstraintDefinitionInvoker();
            self.SetOptimizationCriterion(OptimizationCriterion);
            self.SetExtensionName(ExtensionName);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            self.SetCustomConstraintDefinition(result);
            context.InvokeAsync(Name, self._args);
            return result;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference OptimizationCriterion, string ExtensionName)
        {
            var self = new GetCustomConstraintDefinitionInvoker();
            self.SetOptimizationCriterion(OptimizationCriterion);
            self.SetExtensionName(ExtensionName);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            self.SetCustomConstraintDefinition(result);
            context.InvokeAsync(Name, self._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public GetCustomConstraintDefinitionInvoker() { }
        public static GetCustomConstraintDefinitionInvoker Create()
        {
            return new GetCustomConstraintDefinitionInvoker();
        }
        public GetCustomConstraintDefinitionInvoker SetOptimizationCriterion(Melmedex.Core.DataModel.DataReference OptimizationCriterion)
        {
            _args["OptimizationCriterion"] = OptimizationCriterion;
            return this;
        }
        public GetCustomConstraintDefinitionInvoker SetExtensionName(string ExtensionName)
        {
            _args["ExtensionName"] = ExtensionName;
            return this;
        }
        public GetCustomConstraintDefinitionInvoker SetCustomConstraintDefinition(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CustomConstraintDefinition)
        {
            _args["CustomConstraintDefinition"] = CustomConstraintDefinition;
            return this;
        }
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static string Name = "GetCustomConstraintDefinition";
    }
}
