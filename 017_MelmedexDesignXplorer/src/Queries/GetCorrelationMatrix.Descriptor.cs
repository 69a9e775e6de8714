namespace Melmedex.DesignXplorer.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCorrelationMatrixInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, Melmedex.Core.DataModel.DataReference ParametricTable)
        {
            var self = new GetCorrelationMatrixInvoker();
            self.SetModel(Model);
            self.SetParametricTable(ParametricTable);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            self.SetCorrelationMatrixTable(result);
            context.InvokeAsync(Name, self._args);
            return result;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, Melmedex.Core.DataModel.DataReference ParametricTable)
        {
            var self = new GetCorrelationMatrixInvoker();
            self.SetModel(Model);
            self.SetParametricTable(ParametricTable);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            self.SetCorrelationMatrixTable(result);
            context.InvokeAsync(Name, self._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public GetCorrelationMatrixInvoker() { }
        public static GetCorrelationMatrixInvoker Create()
        {
            return new GetCorrelationMatrixInvoker();
        }
        public GetCorrelationMatrixInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }
        public GetCorrelationMatrixInvoker SetParametricTable(Melmedex.Core.DataModel.DataReference ParametricTable)
        {
            _args["ParametricTable"] = ParametricTable;
            return this;
        }
        public GetCorrelationMatrixInvoker SetCorrelationMatrixTable(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CorrelationMatrixTable)
        {
            _args["CorrelationMatrixTable"] = CorrelationMatrixTable;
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

        public static string Name = "GetCorrelationMatrix";
    }
}
