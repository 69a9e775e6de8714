using System;

using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MSExcel.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetRangesInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference File)
        {
            GetRangesInvoker invokerObj = new GetRangesInvoker();
            invokerObj.SetFile(File);
            
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> outputObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            invokerObj.SetRanges(outputObj);
            context.InvokeAsync(GetRangesInvoker.Name, invokerObj._args);
            return outputObj;
        }
        
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference File)
        {
            GetRangesInvoker invokerObj = new GetRangesInvoker();
            invokerObj.SetFile(File);
            
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> outputObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            invokerObj.SetRanges(outputObj);
            context.InvokeAsync(GetRangesInvoker.Name, invokerObj._args).Wait();
            return outputObj.Get();
        }
        
        public static GetRangesInvoker Create()
        {
            return new GetRangesInvoker();
        }
        
        public GetRangesInvoker SetFile(Melmedex.Core.DataModel.DataReference File)
        {
            _args["File"] = File;
            return this;
        }
        
        public GetRangesInvoker SetRanges(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> Ranges)
        {
            _args["Ranges"] = Ranges;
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

        public static string Name = "GetRanges";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetRangesQueryEntityReader
    {
        public const string TypeString = "GetRangesQuery";

        public GetRangesQueryEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type GetRangesQuery, got " + entityReference.Type, "entityReference");
            }
            
            _entity = entityReference;
            _project = project;
        }
        
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetRangesQueryEntityWriter : GetRangesQueryEntityReader
    {
        public GetRangesQueryEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
    }
}
