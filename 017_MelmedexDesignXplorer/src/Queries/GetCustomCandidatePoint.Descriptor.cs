namespace Melmedex.DesignXplorer.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCustomCandidatePointInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            var self = new GetCustomCandidatePointInvoker();
            self.SetModel(Model);
            self.SetName(Name);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            self.SetCustomCandidatePoint(result);
            context.InvokeAsync(GetCustomCandidatePointInvoker.Name, self._args);
            return result;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, string Name)
        {
            var self = new GetCustomCandidatePointInvoker();
            self.SetModel(Model);
            self.SetName(Name);
            var result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            self.SetCustomCandidatePoint(result);
            context.InvokeAsync(GetCustomCandidatePointInvoker.Name, self._args).Wait();
            return result.Get();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public GetCustomCandidatePointInvoker() { }
        public static GetCustomCandidatePointInvoker Create()
        {
            return new GetCustomCandidatePointInvoker();
        }
        public GetCustomCandidatePointInvoker SetModel(Melmedex.Core.DataModel.DataReference Model)
        {
            _args["Model"] = Model;
            return this;
        }
        public GetCustomCandidatePointInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        public GetCustomCandidatePointInvoker SetCustomCandidatePoint(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> CustomCandidatePoint)
        {
            _args["CustomCandidatePoint"] = CustomCandidatePoint;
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

        public static string Name = "GetCustomCandidatePoint";
    }
}
