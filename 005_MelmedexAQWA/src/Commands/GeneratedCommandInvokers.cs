using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.AQWA.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CloneSetupInvoker
    {
        public static string Name = "CloneSetup";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer)
        {
            CloneSetupInvoker invoker = new CloneSetupInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CloneSetupInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer)
        {
            CloneSetupInvoker invoker = new CloneSetupInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CloneSetupInvoker.Name, invoker._args).Wait();
        }
        
        public static CloneSetupInvoker Create()
        {
            return new CloneSetupInvoker();
        }
        
        public CloneSetupInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        public CloneSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public CloneSetupInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }
        
        public CloneSetupInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CloneSolutionInvoker
    {
        public static string Name = "CloneSolution";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer)
        {
            CloneSolutionInvoker invoker = new CloneSolutionInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CloneSolutionInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer)
        {
            CloneSolutionInvoker invoker = new CloneSolutionInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CloneSolutionInvoker.Name, invoker._args).Wait();
        }
        
        public static CloneSolutionInvoker Create()
        {
            return new CloneSolutionInvoker();
        }
        
        public CloneSolutionInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        public CloneSolutionInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public CloneSolutionInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }
        
        public CloneSolutionInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateAnalysisCellInvoker
    {
        public static string Name = "CreateAnalysisCell";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            CreateAnalysisCellInvoker invoker = new CreateAnalysisCellInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CreateAnalysisCellInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            CreateAnalysisCellInvoker invoker = new CreateAnalysisCellInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CreateAnalysisCellInvoker.Name, invoker._args).Wait();
        }
        
        public static CreateAnalysisCellInvoker Create()
        {
            return new CreateAnalysisCellInvoker();
        }
        
        public CreateAnalysisCellInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        public CreateAnalysisCellInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateModelCellInvoker
    {
        public static string Name = "CreateModelCell";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            CreateModelCellInvoker invoker = new CreateModelCellInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CreateModelCellInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            CreateModelCellInvoker invoker = new CreateModelCellInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CreateModelCellInvoker.Name, invoker._args).Wait();
        }
        
        public static CreateModelCellInvoker Create()
        {
            return new CreateModelCellInvoker();
        }
        
        public CreateModelCellInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        public CreateModelCellInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateResultsCellInvoker
    {
        public static string Name = "CreateResultsCell";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            CreateResultsCellInvoker invoker = new CreateResultsCellInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CreateResultsCellInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            CreateResultsCellInvoker invoker = new CreateResultsCellInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CreateResultsCellInvoker.Name, invoker._args).Wait();
        }
        
        public static CreateResultsCellInvoker Create()
        {
            return new CreateResultsCellInvoker();
        }
        
        public CreateResultsCellInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        public CreateResultsCellInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateSetupCellInvoker
    {
        public static string Name = "CreateSetupCell";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            CreateSetupCellInvoker invoker = new CreateSetupCellInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CreateSetupCellInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            CreateSetupCellInvoker invoker = new CreateSetupCellInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CreateSetupCellInvoker.Name, invoker._args).Wait();
        }
        
        public static CreateSetupCellInvoker Create()
        {
            return new CreateSetupCellInvoker();
        }
        
        public CreateSetupCellInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        public CreateSetupCellInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateSetupTHCellInvoker
    {
        public static string Name = "CreateSetupTHCell";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCellInvoker invoker = new CreateSetupTHCellInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CreateSetupTHCellInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            CreateSetupTHCellInvoker invoker = new CreateSetupTHCellInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CreateSetupTHCellInvoker.Name, invoker._args).Wait();
        }
        
        public static CreateSetupTHCellInvoker Create()
        {
            return new CreateSetupTHCellInvoker();
        }
        
        public CreateSetupTHCellInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        public CreateSetupTHCellInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeletingContainerInvoker
    {
        public static string Name = "DeletingContainer";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            DeletingContainerInvoker invoker = new DeletingContainerInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            DeletingContainerInvoker invoker = new DeletingContainerInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static DeletingContainerInvoker Create()
        {
            return new DeletingContainerInvoker();
        }
        
        public DeletingContainerInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditorStatusInvoker
    {
        public static string Name = "EditorStatus";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<bool> Running, Output<bool> Busy, Output<bool> HasLicense)
        {
            EditorStatusInvoker invoker = new EditorStatusInvoker();
            invoker.SetContainer(Container);
            invoker.SetRunning(Running);
            invoker.SetBusy(Busy);
            invoker.SetHasLicense(HasLicense);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<bool> Running, Output<bool> Busy, Output<bool> HasLicense)
        {
            EditorStatusInvoker invoker = new EditorStatusInvoker();
            invoker.SetContainer(Container);
            invoker.SetRunning(Running);
            invoker.SetBusy(Busy);
            invoker.SetHasLicense(HasLicense);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static EditorStatusInvoker Create()
        {
            return new EditorStatusInvoker();
        }
        
        public EditorStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public EditorStatusInvoker SetRunning(Output<bool> Running)
        {
            _args["Running"] = Running;
            return this;
        }
        
        public EditorStatusInvoker SetBusy(Output<bool> Busy)
        {
            _args["Busy"] = Busy;
            return this;
        }
        
        public EditorStatusInvoker SetHasLicense(Output<bool> HasLicense)
        {
            _args["HasLicense"] = HasLicense;
            return this;
        }
        
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExitCommandInvoker
    {
        public static string Name = "ExitCommand";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            ExitCommandInvoker invoker = new ExitCommandInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            ExitCommandInvoker invoker = new ExitCommandInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static ExitCommandInvoker Create()
        {
            return new ExitCommandInvoker();
        }
        
        public ExitCommandInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataEntityQueryInfoInvoker
    {
        public static string Name = "GetDataEntityQueryInfo";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            GetDataEntityQueryInfoInvoker invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            GetDataEntityQueryInfoInvoker invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static GetDataEntityQueryInfoInvoker Create()
        {
            return new GetDataEntityQueryInfoInvoker();
        }
        
        public GetDataEntityQueryInfoInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public GetDataEntityQueryInfoInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        public GetDataEntityQueryInfoInvoker SetQuery(object Query)
        {
            _args["Query"] = Query;
            return this;
        }
        
        public GetDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments)
        {
            _args["QueryArguments"] = QueryArguments;
            return this;
        }
        
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
