namespace Melmedex.DesignXplorer.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCustomParameterDefinitionInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Parameter, string ExtensionName)
        {
            var self = new GetCustomParameterDefinitionInvoker();
            self.SetParameter(Parameter);
            self.SetExtensionName(ExtensionName);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            self.SetCustomParameterDefinition(result);
            context.InvokeAsync(Name, self._args);
            return result;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Parameter, string ExtensionName)
        {
            var self = new GetCustomParameterDefinitionInvoker();
            self.SetParameter(Parameter);
            self.SetExtensionName(ExtensionName);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            self.SetCustomParameterDefinition(result);
            context.InvokeAsync(Name, self._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public GetCustomParameterDefinitionInvoker() { }
        public static GetCustomParameterDefinitionInvoker Create()
        {
            return new GetCustomParameterDefinitionInvoker();
        }
        public GetCustomParameterDefinitionInvoker SetParameter(Melmedex.Core.DataModel.DataReference Parameter)
        {
            _args["Parameter"] = Parameter;
            return this;
        }
        public GetCustomParameterDefinitionInvoker SetExtensionName(string ExtensionName)
        {
            _args["ExtensionName"] = ExtensionName;
            return this;
        }
        public GetCustomParameterDefinitionInvoker SetCustomParameterDefinition(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CustomParameterDefinition)
        {
            _args["CustomParameterDefinition"] = CustomParameterDefinition;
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

        public static string Name = "GetCustomParameterDefinition";
    }
}
