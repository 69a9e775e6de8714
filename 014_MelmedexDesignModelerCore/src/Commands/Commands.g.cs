using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.DesignModeler.Core.Commands {
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditGeometryInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "EditGeometry";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments) 
        {
            EditGeometryInvoker invoker = new EditGeometryInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            invoker.SetInteractive(Interactive);
            invoker.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            invoker.SetStartupArguments(StartupArguments);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer, bool Interactive, bool IsSpaceClaimGeometry, string StartupArguments) 
        {
            EditGeometryInvoker invoker = new EditGeometryInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            invoker.SetInteractive(Interactive);
            invoker.SetIsSpaceClaimGeometry(IsSpaceClaimGeometry);
            invoker.SetStartupArguments(StartupArguments);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static EditGeometryInvoker Create() {
            return new EditGeometryInvoker();
        }

        public EditGeometryInvoker SetGeometryContainer(DataContainerReference GeometryContainer)
        {
            _args["GeometryContainer"] = GeometryContainer;
            return this;
        }
        public EditGeometryInvoker SetInteractive(bool Interactive)
        {
            _args["Interactive"] = Interactive;
            return this;
        }
        public EditGeometryInvoker SetIsSpaceClaimGeometry(bool IsSpaceClaimGeometry)
        {
            _args["IsSpaceClaimGeometry"] = IsSpaceClaimGeometry;
            return this;
        }
        public EditGeometryInvoker SetStartupArguments(string StartupArguments)
        {
            _args["StartupArguments"] = StartupArguments;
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
    public class ExitInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "Exit";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer) 
        {
            ExitInvoker invoker = new ExitInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer) 
        {
            ExitInvoker invoker = new ExitInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static ExitInvoker Create() {
            return new ExitInvoker();
        }

        public ExitInvoker SetGeometryContainer(DataContainerReference GeometryContainer)
        {
            _args["GeometryContainer"] = GeometryContainer;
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
    public class ExportInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "Export";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer, string FilePath) 
        {
            ExportInvoker invoker = new ExportInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            invoker.SetFilePath(FilePath);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer, string FilePath) 
        {
            ExportInvoker invoker = new ExportInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            invoker.SetFilePath(FilePath);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static ExportInvoker Create() {
            return new ExportInvoker();
        }

        public ExportInvoker SetGeometryContainer(DataContainerReference GeometryContainer)
        {
            _args["GeometryContainer"] = GeometryContainer;
            return this;
        }
        public ExportInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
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
    public class GenerateInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "Generate";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer) 
        {
            GenerateInvoker invoker = new GenerateInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer) 
        {
            GenerateInvoker invoker = new GenerateInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static GenerateInvoker Create() {
            return new GenerateInvoker();
        }

        public GenerateInvoker SetGeometryContainer(DataContainerReference GeometryContainer)
        {
            _args["GeometryContainer"] = GeometryContainer;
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
    public class GetEnvironmentVariablesForRsmDpUpdateInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetEnvironmentVariablesForRsmDpUpdate";
        public static Output<ReadOnlyCollection<string>> InvokeAsync(IQueryContext context, DataContainerReference Container) 
        {
            GetEnvironmentVariablesForRsmDpUpdateInvoker invoker = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
            invoker.SetContainer(Container);
            Output<ReadOnlyCollection<string>> Environment = new Output<ReadOnlyCollection<string>>();
            invoker.SetEnvironment(Environment);
            context.InvokeAsync(Name, invoker._args);
            return Environment;
        }
        public static ReadOnlyCollection<string> InvokeAndWait(IQueryContext context, DataContainerReference Container) 
        {
            GetEnvironmentVariablesForRsmDpUpdateInvoker invoker = new GetEnvironmentVariablesForRsmDpUpdateInvoker();
            invoker.SetContainer(Container);
            Output<ReadOnlyCollection<string>> Environment = new Output<ReadOnlyCollection<string>>();
            invoker.SetEnvironment(Environment);
            context.InvokeAsync(Name, invoker._args).Wait();
            return Environment.Get();
        }
        public static GetEnvironmentVariablesForRsmDpUpdateInvoker Create() {
            return new GetEnvironmentVariablesForRsmDpUpdateInvoker();
        }

        public GetEnvironmentVariablesForRsmDpUpdateInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetEnvironmentVariablesForRsmDpUpdateInvoker SetEnvironment(Object Environment)
        {
            _args["Environment"] = Environment;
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
    public class GetGeometryFileInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetGeometryFile";
        public static Output<string> InvokeAsync(IProtectedContext context, DataContainerReference Container, Output<string> GeometryPlugInName) 
        {
            GetGeometryFileInvoker invoker = new GetGeometryFileInvoker();
            invoker.SetContainer(Container);
            Output<string> GeometryFilePath = new Output<string>();
            invoker.SetGeometryFilePath(GeometryFilePath);
            invoker.SetGeometryPlugInName(GeometryPlugInName);
            context.InvokeAsync(Name, invoker._args);
            return GeometryFilePath;
        }
        public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container, Output<string> GeometryPlugInName) 
        {
            GetGeometryFileInvoker invoker = new GetGeometryFileInvoker();
            invoker.SetContainer(Container);
            Output<string> GeometryFilePath = new Output<string>();
            invoker.SetGeometryFilePath(GeometryFilePath);
            invoker.SetGeometryPlugInName(GeometryPlugInName);
            context.InvokeAsync(Name, invoker._args).Wait();
            return GeometryFilePath.Get();
        }
        public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            return InvokeAndWait(context, Container, null);
        }
        public static GetGeometryFileInvoker Create() {
            return new GetGeometryFileInvoker();
        }

        public GetGeometryFileInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetGeometryFileInvoker SetGeometryFilePath(Output<string> GeometryFilePath)
        {
            _args["GeometryFilePath"] = GeometryFilePath;
            return this;
        }
        public GetGeometryFileInvoker SetGeometryPlugInName(Output<string> GeometryPlugInName)
        {
            _args["GeometryPlugInName"] = GeometryPlugInName;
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
    public class ImportLegacyDMFileInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "ImportLegacyDMFile";
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string FilePath, Dictionary<string,object> preferences) 
        {
            ImportLegacyDMFileInvoker invoker = new ImportLegacyDMFileInvoker();
            invoker.SetFilePath(FilePath);
            invoker.Setpreferences(preferences);
            Output<DataContainerReference> container = new Output<DataContainerReference>();
            invoker.Setcontainer(container);
            context.InvokeAsync(Name, invoker._args);
            return container;
        }
        public static DataContainerReference InvokeAndWait(IProtectedContext context, string FilePath, Dictionary<string,object> preferences) 
        {
            ImportLegacyDMFileInvoker invoker = new ImportLegacyDMFileInvoker();
            invoker.SetFilePath(FilePath);
            invoker.Setpreferences(preferences);
            Output<DataContainerReference> container = new Output<DataContainerReference>();
            invoker.Setcontainer(container);
            context.InvokeAsync(Name, invoker._args).Wait();
            return container.Get();
        }
        public static ImportLegacyDMFileInvoker Create() {
            return new ImportLegacyDMFileInvoker();
        }

        public ImportLegacyDMFileInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }
        public ImportLegacyDMFileInvoker Setpreferences(Dictionary<string,object> preferences)
        {
            _args["preferences"] = preferences;
            return this;
        }
        public ImportLegacyDMFileInvoker Setcontainer(Output<DataContainerReference> container)
        {
            _args["container"] = container;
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
    public class ParameterSetCommentInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "ParameterSetComment";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference GeometryDataRef, string ParameterName, string Comment) 
        {
            ParameterSetCommentInvoker invoker = new ParameterSetCommentInvoker();
            invoker.SetGeometryDataRef(GeometryDataRef);
            invoker.SetParameterName(ParameterName);
            invoker.SetComment(Comment);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference GeometryDataRef, string ParameterName, string Comment) 
        {
            ParameterSetCommentInvoker invoker = new ParameterSetCommentInvoker();
            invoker.SetGeometryDataRef(GeometryDataRef);
            invoker.SetParameterName(ParameterName);
            invoker.SetComment(Comment);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static ParameterSetCommentInvoker Create() {
            return new ParameterSetCommentInvoker();
        }

        public ParameterSetCommentInvoker SetGeometryDataRef(DataReference GeometryDataRef)
        {
            _args["GeometryDataRef"] = GeometryDataRef;
            return this;
        }
        public ParameterSetCommentInvoker SetParameterName(string ParameterName)
        {
            _args["ParameterName"] = ParameterName;
            return this;
        }
        public ParameterSetCommentInvoker SetComment(string Comment)
        {
            _args["Comment"] = Comment;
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
    public class ParameterSetCommentEntityReader
    {
        public const string TypeString = "ParameterSetComment";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ParameterSetCommentEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString) throw new ArgumentException("Expected entity of type ParameterSetComment, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ParameterSetCommentEntityWriter : ParameterSetCommentEntityReader
    {
        private readonly Project _project;
        public ParameterSetCommentEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PublishParametersInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "PublishParameters";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container) 
        {
            PublishParametersInvoker invoker = new PublishParametersInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container) 
        {
            PublishParametersInvoker invoker = new PublishParametersInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static PublishParametersInvoker Create() {
            return new PublishParametersInvoker();
        }

        public PublishParametersInvoker SetContainer(DataContainerReference Container)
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
    public class RefreshGeometryInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "RefreshGeometry";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, Object RepositoryFilesToRefresh) 
        {
            RefreshGeometryInvoker invoker = new RefreshGeometryInvoker();
            invoker.SetContainer(Container);
            invoker.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, Object RepositoryFilesToRefresh) 
        {
            RefreshGeometryInvoker invoker = new RefreshGeometryInvoker();
            invoker.SetContainer(Container);
            invoker.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static RefreshGeometryInvoker Create() {
            return new RefreshGeometryInvoker();
        }

        public RefreshGeometryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public RefreshGeometryInvoker SetRepositoryFilesToRefresh(Object RepositoryFilesToRefresh)
        {
            _args["RepositoryFilesToRefresh"] = RepositoryFilesToRefresh;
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
    public class RemoveAllParametersInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "RemoveAllParameters";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference geomDataObjRef) 
        {
            RemoveAllParametersInvoker invoker = new RemoveAllParametersInvoker();
            invoker.SetgeomDataObjRef(geomDataObjRef);
            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference geomDataObjRef) 
        {
            RemoveAllParametersInvoker invoker = new RemoveAllParametersInvoker();
            invoker.SetgeomDataObjRef(geomDataObjRef);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static RemoveAllParametersInvoker Create() {
            return new RemoveAllParametersInvoker();
        }

        public RemoveAllParametersInvoker SetgeomDataObjRef(DataReference geomDataObjRef)
        {
            _args["geomDataObjRef"] = geomDataObjRef;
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
    public class RemoveAllParametersCommandEntityReader
    {
        public const string TypeString = "RemoveAllParametersCommand";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public RemoveAllParametersCommandEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString) throw new ArgumentException("Expected entity of type RemoveAllParametersCommand, got " + entityReference.Type, "entityReference");
            _entity = entityReference;
            _project = project;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveAllParametersCommandEntityWriter : RemoveAllParametersCommandEntityReader
    {
        private readonly Project _project;
        public RemoveAllParametersCommandEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }

}
