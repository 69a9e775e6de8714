namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #pragma warning disable

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireGenericTransferDataConnectionInvoker
    {
        public static string Name = "AcquireGenericTransferDataConnection";

        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string DataType)
        {
            AcquireGenericTransferDataConnectionInvoker invoker = new AcquireGenericTransferDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            Melmedex.Core.Commands.Output<System.Guid> result = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(result);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
            return result;
        }

        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, string DataType)
        {
            AcquireGenericTransferDataConnectionInvoker invoker = new AcquireGenericTransferDataConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            Melmedex.Core.Commands.Output<System.Guid> result = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(result);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
            return result.Get();
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        public static AcquireGenericTransferDataConnectionInvoker Create()
        {
            return new AcquireGenericTransferDataConnectionInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public AcquireGenericTransferDataConnectionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public AcquireGenericTransferDataConnectionInvoker SetDataType(string DataType)
        {
            _args["DataType"] = DataType;
            return this;
        }

        public AcquireGenericTransferDataConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }


    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateComponentInvoker
    {
        public static string Name = "CreateComponent";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string Name, Melmedex.Core.DataModel.DataReference FromTemplate, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateComponentInvoker invoker = new CreateComponentInvoker();
            invoker.SetName(Name);
            invoker.SetFromTemplate(FromTemplate);
            invoker.SetCreatedContainer(CreatedContainer);
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(CreateComponentInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string Name, Melmedex.Core.DataModel.DataReference FromTemplate, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateComponentInvoker invoker = new CreateComponentInvoker();
            invoker.SetName(Name);
            invoker.SetFromTemplate(FromTemplate);
            invoker.SetCreatedContainer(CreatedContainer);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(CreateComponentInvoker.Name, invoker._args).Wait();
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        public static CreateComponentInvoker Create()
        {
            return new CreateComponentInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public CreateComponentInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public CreateComponentInvoker SetFromTemplate(Melmedex.Core.DataModel.DataReference FromTemplate)
        {
            _args["FromTemplate"] = FromTemplate;
            return this;
        }

        public CreateComponentInvoker SetCreatedContainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }


    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateComponentReportContentInvoker
    {
        public static string Name = "CreateComponentReportContent";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentInvoker invoker = new CreateComponentReportContentInvoker();
            invoker.SetContainer(Container);
            invoker.SetReportObject(ReportObject );
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object ReportObject)
        {
            CreateComponentReportContentInvoker invoker = new CreateComponentReportContentInvoker();
            invoker.SetContainer(Container);
            invoker.SetReportObject(ReportObject );
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        public static CreateComponentReportContentInvoker Create()
        {
            return new CreateComponentReportContentInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public CreateComponentReportContentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public CreateComponentReportContentInvoker SetReportObject(object ReportObject)
        {
            _args["ReportObject"] = ReportObject;
            return this;
        }


    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateDesignPointComponentReportContentInvoker
    {
        public static string Name = "CreateDesignPointComponentReportContent";

        public static Melmedex.Core.Commands.Output<string> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference DesignPoint)
        {
            CreateDesignPointComponentReportContentInvoker invoker = new CreateDesignPointComponentReportContentInvoker();
            invoker.SetContainer(Container);
            invoker.SetDesignPoint(DesignPoint);
            Melmedex.Core.Commands.Output<string> result = new Melmedex.Core.Commands.Output<string>();
            invoker.SetReportXmlFilePath(result);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
            return result;
        }

        public static string InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference DesignPoint)
        {
            CreateDesignPointComponentReportContentInvoker invoker = new CreateDesignPointComponentReportContentInvoker();
            invoker.SetContainer(Container);
            invoker.SetDesignPoint(DesignPoint);
            Melmedex.Core.Commands.Output<string> result = new Melmedex.Core.Commands.Output<string>();
            invoker.SetReportXmlFilePath(result);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
            return result.Get();
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        public static CreateDesignPointComponentReportContentInvoker Create()
        {
            return new CreateDesignPointComponentReportContentInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public CreateDesignPointComponentReportContentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public CreateDesignPointComponentReportContentInvoker SetDesignPoint(Melmedex.Core.DataModel.DataReference DesignPoint)
        {
            _args["DesignPoint"] = DesignPoint;
            return this;
        }

        public CreateDesignPointComponentReportContentInvoker SetReportXmlFilePath(Melmedex.Core.Commands.Output<string> ReportXmlFilePath)
        {
            _args["ReportXmlFilePath"] = ReportXmlFilePath;
            return this;
        }


    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateTaskParameterInvoker
    {
        public static string Name = "CreateTaskParameter";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string ParameterName, object ParameterType, string ParameterPreString, string ParameterToken, string InitialValue, bool IsOutput)
        {
            CreateTaskParameterInvoker invoker = new CreateTaskParameterInvoker();
            invoker.SetContainer(Container);
            invoker.SetParameterName(ParameterName);
            invoker.SetParameterType(ParameterType );
            invoker.SetParameterPreString(ParameterPreString);
            invoker.SetParameterToken(ParameterToken);
            invoker.SetInitialValue(InitialValue);
            invoker.SetIsOutput(IsOutput);
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string ParameterName, object ParameterType, string ParameterPreString, string ParameterToken, string InitialValue, bool IsOutput)
        {
            CreateTaskParameterInvoker invoker = new CreateTaskParameterInvoker();
            invoker.SetContainer(Container);
            invoker.SetParameterName(ParameterName);
            invoker.SetParameterType(ParameterType );
            invoker.SetParameterPreString(ParameterPreString);
            invoker.SetParameterToken(ParameterToken);
            invoker.SetInitialValue(InitialValue);
            invoker.SetIsOutput(IsOutput);
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        public static CreateTaskParameterInvoker Create()
        {
            return new CreateTaskParameterInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public CreateTaskParameterInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public CreateTaskParameterInvoker SetParameterName(string ParameterName)
        {
            _args["ParameterName"] = ParameterName;
            return this;
        }

        public CreateTaskParameterInvoker SetParameterType(object ParameterType)
        {
            _args["ParameterType"] = ParameterType;
            return this;
        }

        public CreateTaskParameterInvoker SetParameterPreString(string ParameterPreString)
        {
            _args["ParameterPreString"] = ParameterPreString;
            return this;
        }

        public CreateTaskParameterInvoker SetParameterToken(string ParameterToken)
        {
            _args["ParameterToken"] = ParameterToken;
            return this;
        }

        public CreateTaskParameterInvoker SetInitialValue(string InitialValue)
        {
            _args["InitialValue"] = InitialValue;
            return this;
        }

        public CreateTaskParameterInvoker SetIsOutput(bool IsOutput)
        {
            _args["IsOutput"] = IsOutput;
            return this;
        }


    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DataSourcesChangedInvoker
    {
        public static string Name = "DataSourcesChanged";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object SourceContainers)
        {
            DataSourcesChangedInvoker invoker = new DataSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers );
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object SourceContainers)
        {
            DataSourcesChangedInvoker invoker = new DataSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers );
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return ((Melmedex.Core.Commands.IQueryContext)context).InvokeAsync(Name, _args);
        }

        public static DataSourcesChangedInvoker Create()
        {
            return new DataSourcesChangedInvoker();
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public DataSourcesChangedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public DataSourcesChangedInvoker SetSourceContainers(object SourceContainers)
        {
            _args["SourceContainers"] = SourceContainers;
            return this;
        }


    }

    #pragma warning restore
}
