using System;

using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.MSExcel.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetRangeInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference File, System.String Name)
        {
            GetRangeInvoker invokerObj = new GetRangeInvoker();
            invokerObj.SetFile(File);
            invokerObj.SetName(Name);
            
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> outputObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invokerObj.SetExcelRange(outputObj);
            context.InvokeAsync(GetRangeInvoker.Name, invokerObj._args);
            return outputObj;
        }
        
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference File, System.String Name)
        {
            GetRangeInvoker invokerObj = new GetRangeInvoker();
            invokerObj.SetFile(File);
            invokerObj.SetName(Name);
            
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> outputObj = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invokerObj.SetExcelRange(outputObj);
            context.InvokeAsync(GetRangeInvoker.Name, invokerObj._args).Wait();
            return outputObj.Get();
        }
        
        public static GetRangeInvoker Create()
        {
            return new GetRangeInvoker();
        }
        
        public GetRangeInvoker SetFile(Melmedex.Core.DataModel.DataReference File)
        {
            _args["File"] = File;
            return this;
        }
        
        public GetRangeInvoker SetName(System.String Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        public GetRangeInvoker SetExcelRange(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ExcelRange)
        {
            _args["ExcelRange"] = ExcelRange;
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

        public static string Name = "GetRange";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetRangeQueryEntityReader
    {
        public const string TypeString = "GetRangeQuery";

        public GetRangeQueryEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type GetRangeQuery, got " + entityReference.Type, "entityReference");
            }
            
            _entity = entityReference;
            _project = project;
        }
        
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
    }
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetRangeQueryEntityWriter : GetRangeQueryEntityReader
    {
        public GetRangeQueryEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
    }
}
