namespace Melmedex.DesignXplorer.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCustomCandidateValuesInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, int Index)
        {
            var self = new GetCustomCandidateValuesInvoker();
            self.SetModel(Model);
            self.SetIndex(Index);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object>>();
            self.SetCustomCandidateValues(result);
            context.InvokeAsync(Name, self._args);
            return result;
        }
        public static Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, int Index)
        {
            var self = new GetCustomCandidateValuesInvoker();
            self.SetModel(Model);
            self.SetIndex(Index);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object>>();
            self.SetCustomCandidateValues(result);
            context.InvokeAsync(Name, self._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public GetCustomCandidateValuesInvoker() { }
        public static GetCustomCandidateValuesInvoker Create()
        {
            return new GetCustomCandidateValuesInvoker();
        }
        public GetCustomCandidateValuesInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }
        public GetCustomCandidateValuesInvoker SetIndex(int Index)
        {
            _args["Index"] = Index;
            return this;
        }
        public GetCustomCandidateValuesInvoker SetCustomCandidateValues(object CustomCandidateValues)
        {
            _args["CustomCandidateValues"] = CustomCandidateValues;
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

        public static string Name = "GetCustomCandidateValues";
    }
}
