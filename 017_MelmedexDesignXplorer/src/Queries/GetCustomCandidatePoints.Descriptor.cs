namespace Melmedex.DesignXplorer.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCustomCandidatePointsInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model)
        {
            var self = new GetCustomCandidatePointsInvoker();
            self.SetModel(Model);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            self.SetCustomCandidatePoints(result);
            context.InvokeAsync(Name, self._args);
            return result;
        }
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model)
        {
            var self = new GetCustomCandidatePointsInvoker();
            self.SetModel(Model);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            self.SetCustomCandidatePoints(result);
            context.InvokeAsync(Name, self._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public GetCustomCandidatePointsInvoker() { }
        public static GetCustomCandidatePointsInvoker Create()
        {
            return new GetCustomCandidatePointsInvoker();
        }
        public GetCustomCandidatePointsInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }
        public GetCustomCandidatePointsInvoker SetCustomCandidatePoints(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> CustomCandidatePoints)
        {
            _args["CustomCandidatePoints"] = CustomCandidatePoints;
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

        public static string Name = "GetCustomCandidatePoints";
    }
}
