using System.IO;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalConnectionAddin
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetWorkingDirectoryInvoker
    {
        public GetWorkingDirectoryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public static Output<string> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var instance = new GetWorkingDirectoryInvoker();
            instance.SetContainer(Container);
            var Path = new Output<string>();
            instance.SetPath(Path);
            context.InvokeAsync(Name, instance._args);
            return Path;
        }
        public static string InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var instance = new GetWorkingDirectoryInvoker();
            instance.SetContainer(Container);
            var Path = new Output<string>();
            instance.SetPath(Path);
            context.InvokeAsync(Name, instance._args).Wait();
            return (string)Path.Get();
        }
        public GetWorkingDirectoryInvoker SetPath(Output<string> Path)
        {
            _args["Path"] = Path;
            return this;
        }
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
            return ;
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        ArgumentDictionary _args = new ArgumentDictionary();
        public static GetWorkingDirectoryInvoker Create()
        {
            return new GetWorkingDirectoryInvoker();
        }
        public static string Name = "GetWorkingDirectory";
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateExternalConnectionContainerInvoker
    {
        public CreateExternalConnectionContainerInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            var instance = new CreateExternalConnectionContainerInvoker();
            instance.SetName(Name);
            instance.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CreateExternalConnectionContainerInvoker.Name, instance._args);
        }
        public static void InvokeAndWait(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
        {
            var instance = new CreateExternalConnectionContainerInvoker();
            instance.SetName(Name);
            instance.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CreateExternalConnectionContainerInvoker.Name, instance._args).Wait();
        }
        public CreateExternalConnectionContainerInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
            return ;
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        ArgumentDictionary _args = new ArgumentDictionary();
        public static CreateExternalConnectionContainerInvoker Create()
        {
            return new CreateExternalConnectionContainerInvoker();
        }
        public static string Name = "CreateExternalConnectionContainer";
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalConnectionContainerStatusInvoker
    {
        public ExternalConnectionContainerStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public static Output<global::Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var instance = new ExternalConnectionContainerStatusInvoker();
            instance.SetContainer(Container);
            var State = new Output<global::Melmedex.ProjectSchematic.Queries.ComponentState>();
            instance.SetState(State);
            context.InvokeAsync(Name, instance._args);
            return State;
        }
        public static global::Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var instance = new ExternalConnectionContainerStatusInvoker();
            instance.SetContainer(Container);
            var State = new Output<global::Melmedex.ProjectSchematic.Queries.ComponentState>();
            instance.SetState(State);
            context.InvokeAsync(Name, instance._args).Wait();
            return (global::Melmedex.ProjectSchematic.Queries.ComponentState)State.Get();
        }
        public ExternalConnectionContainerStatusInvoker SetState(object State)
        {
            _args["State"] = State;
            return this;
        }
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
            return ;
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        ArgumentDictionary _args = new ArgumentDictionary();
        public static ExternalConnectionContainerStatusInvoker Create()
        {
            return new ExternalConnectionContainerStatusInvoker();
        }
        public static string Name = "ExternalConnectionContainerStatus";
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetExternalConnectionContainerDataPropertiesInvoker
    {
        public GetExternalConnectionContainerDataPropertiesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetExternalConnectionContainerDataPropertiesInvoker();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            return context.InvokeAsync(Name, instance._args);
        }
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            var instance = new GetExternalConnectionContainerDataPropertiesInvoker();
            instance.SetContainer(Container);
            instance.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, instance._args).Wait();
        }
        public GetExternalConnectionContainerDataPropertiesInvoker SetPropertiesEntity(Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
            return this;
        }
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
            return ;
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        ArgumentDictionary _args = new ArgumentDictionary();
        public static GetExternalConnectionContainerDataPropertiesInvoker Create()
        {
            return new GetExternalConnectionContainerDataPropertiesInvoker();
        }
        public static string Name = "GetExternalConnectionContainerDataProperties";
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ResetExternalConnectionContainerInvoker
    {
        public ResetExternalConnectionContainerInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var instance = new ResetExternalConnectionContainerInvoker();
            instance.SetContainer(Container);
            return context.InvokeAsync(Name, instance._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var instance = new ResetExternalConnectionContainerInvoker();
            instance.SetContainer(Container);
            context.InvokeAsync(Name, instance._args).Wait();
        }
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
            return ;
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        ArgumentDictionary _args = new ArgumentDictionary();
        public static ResetExternalConnectionContainerInvoker Create()
        {
            return new ResetExternalConnectionContainerInvoker();
        }
        public static string Name = "ResetExternalConnectionContainer";
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateExternalConnectionInvoker
    {
        public UpdateExternalConnectionInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var instance = new UpdateExternalConnectionInvoker();
            instance.SetContainer(Container);
            return context.InvokeAsync(Name, instance._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var instance = new UpdateExternalConnectionInvoker();
            instance.SetContainer(Container);
            context.InvokeAsync(Name, instance._args).Wait();
        }
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
            return ;
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        ArgumentDictionary _args = new ArgumentDictionary();
        public static UpdateExternalConnectionInvoker Create()
        {
            return new UpdateExternalConnectionInvoker();
        }
        public static string Name = "UpdateExternalConnection";
    }
}
