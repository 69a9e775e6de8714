namespace Melmedex.DesignXplorer.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCustomCandidateVerifiedValuesInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, int Index)
        {
            var self = new GetCustomCandidateVerifiedValuesInvoker();
            self.SetModel(Model);
            self.SetIndex(Index);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object>>();
            self.SetCustomCandidateVerifiedValues(result);
            context.InvokeAsync(Name, self._args);
            return result;
        }
        public static Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, int Index)
        {
            var self = new GetCustomCandidateVerifiedValuesInvoker();
            self.SetModel(Model);
            self.SetIndex(Index);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Utilities.Collections.ReadOnlyDictionary<Melmedex.Core.DataModel.DataReference, object>>();
            self.SetCustomCandidateVerifiedValues(result);
            context.InvokeAsync(Name, self._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public GetCustomCandidateVerifiedValuesInvoker() { }
        public static GetCustomCandidateVerifiedValuesInvoker Create()
        {
            return new GetCustomCandidateVerifiedValuesInvoker();
        }
        public GetCustomCandidateVerifiedValuesInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }
        public GetCustomCandidateVerifiedValuesInvoker SetIndex(int Index)
        {
            _args["Index"] = Index;
            return this;
        }
        public GetCustomCandidateVerifiedValuesInvoker SetCustomCandidateVerifiedValues(object CustomCandidateVerifiedValues)
        {
            _args["CustomCandidateVerifiedValues"] = CustomCandidateVerifiedValues;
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

        public static string Name = "GetCustomCandidateVerifiedValues";
    }
}
