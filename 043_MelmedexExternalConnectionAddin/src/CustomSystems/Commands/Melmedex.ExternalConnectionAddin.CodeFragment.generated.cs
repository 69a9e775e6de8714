using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteGenericTransferComponentInvoker
    {
        public static string Name = "DeleteGenericTransferComponent";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var local = new DeleteGenericTransferComponentInvoker();
            local.SetContainer(Container);
            return context.InvokeAsync(Name, local._args);
        }

        public static void InvokeAndWait(
            IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var local = new DeleteGenericTransferComponentInvoker();
            local.SetContainer(Container);
            context.InvokeAsync(Name, local._args).Wait();
        }

        public static DeleteGenericTransferComponentInvoker Create()
        {
            return new DeleteGenericTransferComponentInvoker();
        }
        public DeleteGenericTransferComponentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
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
    public class DuplicateGenericTransferComponentInvoker
    {
        public static string Name = "DuplicateGenericTransferComponent";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            string Name,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> AllSystemProperties,
            System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap,
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var local = new DuplicateGenericTransferComponentInvoker();
            local.SetName(Name);
            local.SetContainer(Container);
            local.SetAllSystemProperties(AllSystemProperties);
            local.SetUpstreamContainerMap(UpstreamContainerMap);
            local.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(DuplicateGenericTransferComponentInvoker.Name, local._args);
        }

        public static void InvokeAndWait(
            IProtectedContext context,
            string Name,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> AllSystemProperties,
            System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap,
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var local = new DuplicateGenericTransferComponentInvoker();
            local.SetName(Name);
            local.SetContainer(Container);
            local.SetAllSystemProperties(AllSystemProperties);
            local.SetUpstreamContainerMap(UpstreamContainerMap);
            local.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(DuplicateGenericTransferComponentInvoker.Name, local._args).Wait();
        }

        public static DuplicateGenericTransferComponentInvoker Create()
        {
            return new DuplicateGenericTransferComponentInvoker();
        }
        public DuplicateGenericTransferComponentInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        public DuplicateGenericTransferComponentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public DuplicateGenericTransferComponentInvoker SetAllSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> AllSystemProperties)
        {
            _args["AllSystemProperties"] = AllSystemProperties;
            return this;
        }
        public DuplicateGenericTransferComponentInvoker SetUpstreamContainerMap(System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }
        public DuplicateGenericTransferComponentInvoker SetCreatedContainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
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
    public class GenericTransferSourcesChangedInvoker
    {
        public static string Name = "GenericTransferSourcesChanged";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
            object SourceContainers)
        {
            var local = new GenericTransferSourcesChangedInvoker();
            local.SetContainer(Container);
            local.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(Name, local._args);
        }

        public static void InvokeAndWait(
            IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
            object SourceContainers)
        {
            var local = new GenericTransferSourcesChangedInvoker();
            local.SetContainer(Container);
            local.SetSourceContainers(SourceContainers);
            context.InvokeAsync(Name, local._args).Wait();
        }

        public static GenericTransferSourcesChangedInvoker Create()
        {
            return new GenericTransferSourcesChangedInvoker();
        }
        public GenericTransferSourcesChangedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GenericTransferSourcesChangedInvoker SetSourceContainers(object SourceContainers)
        {
            _args["SourceContainers"] = SourceContainers;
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
    public class RefreshGenericTransferComponentInvoker
    {
        public static string Name = "RefreshGenericTransferComponent";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
            object UpstreamList)
        {
            var local = new RefreshGenericTransferComponentInvoker();
            local.SetContainer(Container);
            local.SetUpstreamList(UpstreamList);
            return context.InvokeAsync(Name, local._args);
        }

        public static void InvokeAndWait(
            IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
            object UpstreamList)
        {
            var local = new RefreshGenericTransferComponentInvoker();
            local.SetContainer(Container);
            local.SetUpstreamList(UpstreamList);
            context.InvokeAsync(Name, local._args).Wait();
        }

        public static RefreshGenericTransferComponentInvoker Create()
        {
            return new RefreshGenericTransferComponentInvoker();
        }
        public RefreshGenericTransferComponentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public RefreshGenericTransferComponentInvoker SetUpstreamList(object UpstreamList)
        {
            _args["UpstreamList"] = UpstreamList;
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
    public class ResetGenericTransferComponentInvoker
    {
        public static string Name = "ResetGenericTransferComponent";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var local = new ResetGenericTransferComponentInvoker();
            local.SetContainer(Container);
            return context.InvokeAsync(Name, local._args);
        }

        public static void InvokeAndWait(
            IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var local = new ResetGenericTransferComponentInvoker();
            local.SetContainer(Container);
            context.InvokeAsync(Name, local._args).Wait();
        }

        public static ResetGenericTransferComponentInvoker Create()
        {
            return new ResetGenericTransferComponentInvoker();
        }
        public ResetGenericTransferComponentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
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
    public class UpdateGenericTransferComponentInvoker
    {
        public static string Name = "UpdateGenericTransferComponent";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var local = new UpdateGenericTransferComponentInvoker();
            local.SetContainer(Container);
            return context.InvokeAsync(Name, local._args);
        }

        public static void InvokeAndWait(
            IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var local = new UpdateGenericTransferComponentInvoker();
            local.SetContainer(Container);
            context.InvokeAsync(Name, local._args).Wait();
        }

        public static UpdateGenericTransferComponentInvoker Create()
        {
            return new UpdateGenericTransferComponentInvoker();
        }
        public UpdateGenericTransferComponentInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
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
}namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanDuplicateGenericTransferComponentInvoker
    {
        public static string Name = "CanDuplicateGenericTransferComponent";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Melmedex.Core.Commands.Output<bool> InvokeAsync(
            IQueryContext context,
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties,
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            var local = new CanDuplicateGenericTransferComponentInvoker();
            local.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            local.SetNewSystemProperties(NewSystemProperties);
            var item = new Melmedex.Core.Commands.Output<bool>();
            local.SetCanDuplicate(item);
            context.InvokeAsync(Name, local._args);
            return item;
        }

        public static bool InvokeAndWait(
            IQueryContext context,
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties,
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            var local = new CanDuplicateGenericTransferComponentInvoker();
            local.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            local.SetNewSystemProperties(NewSystemProperties);
            var item = new Melmedex.Core.Commands.Output<bool>();
            local.SetCanDuplicate(item);
            context.InvokeAsync(Name, local._args).Wait();
            return item.Get();
        }

        public static CanDuplicateGenericTransferComponentInvoker Create()
        {
            return new CanDuplicateGenericTransferComponentInvoker();
        }
        public CanDuplicateGenericTransferComponentInvoker SetDuplicatingSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> DuplicatingSystemProperties)
        {
            _args["DuplicatingSystemProperties"] = DuplicatingSystemProperties;
            return this;
        }
        public CanDuplicateGenericTransferComponentInvoker SetNewSystemProperties(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> NewSystemProperties)
        {
            _args["NewSystemProperties"] = NewSystemProperties;
            return this;
        }
        public CanDuplicateGenericTransferComponentInvoker SetCanDuplicate(Melmedex.Core.Commands.Output<bool> CanDuplicate)
        {
            _args["CanDuplicate"] = CanDuplicate;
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
    public class CanTransferGenericTransferDataQueryInvoker
    {
        public static string Name = "CanTransferGenericTransferDataQuery";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> InvokeAsync(
            IQueryContext context,
            Melmedex.Core.DataModel.DataReference SourceComponentTemplate,
            Melmedex.Core.DataModel.DataReference TargetComponentTemplate,
            string TransferName,
            object SourceSystemProperties,
            object TargetSystemProperties)
        {
            var local = new CanTransferGenericTransferDataQueryInvoker();
            local.SetSourceComponentTemplate(SourceComponentTemplate);
            local.SetTargetComponentTemplate(TargetComponentTemplate);
            local.SetTransferName(TransferName);
            local.SetSourceSystemProperties(SourceSystemProperties);
            local.SetTargetSystemProperties(TargetSystemProperties);
            var item = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>>();
            local.SetCanUseDataTypes(item);
            context.InvokeAsync(Name, local._args);
            return item;
        }

        public static System.Collections.Generic.List<string> InvokeAndWait(
            IQueryContext context,
            Melmedex.Core.DataModel.DataReference SourceComponentTemplate,
            Melmedex.Core.DataModel.DataReference TargetComponentTemplate,
            string TransferName,
            object SourceSystemProperties,
            object TargetSystemProperties)
        {
            var local = new CanTransferGenericTransferDataQueryInvoker();
            local.SetSourceComponentTemplate(SourceComponentTemplate);
            local.SetTargetComponentTemplate(TargetComponentTemplate);
            local.SetTransferName(TransferName);
            local.SetSourceSystemProperties(SourceSystemProperties);
            local.SetTargetSystemProperties(TargetSystemProperties);
            var item = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>>();
            local.SetCanUseDataTypes(item);
            context.InvokeAsync(Name, local._args).Wait();
            return item.Get();
        }

        public static CanTransferGenericTransferDataQueryInvoker Create()
        {
            return new CanTransferGenericTransferDataQueryInvoker();
        }
        public CanTransferGenericTransferDataQueryInvoker SetSourceComponentTemplate(Melmedex.Core.DataModel.DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }
        public CanTransferGenericTransferDataQueryInvoker SetTargetComponentTemplate(Melmedex.Core.DataModel.DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }
        public CanTransferGenericTransferDataQueryInvoker SetTransferName(string TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }
        public CanTransferGenericTransferDataQueryInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }
        public CanTransferGenericTransferDataQueryInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }
        public CanTransferGenericTransferDataQueryInvoker SetCanUseDataTypes(Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> CanUseDataTypes)
        {
            _args["CanUseDataTypes"] = CanUseDataTypes;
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
    public class GetGenericTransferComponentOutputObjectsInvoker
    {
        public static string Name = "GetGenericTransferComponentOutputObjects";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(
            IQueryContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var local = new GetGenericTransferComponentOutputObjectsInvoker();
            local.SetContainer(Container);
            var item = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            local.SetEntities(item);
            context.InvokeAsync(Name, local._args);
            return item;
        }

        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(
            IQueryContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var local = new GetGenericTransferComponentOutputObjectsInvoker();
            local.SetContainer(Container);
            var item = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            local.SetEntities(item);
            context.InvokeAsync(Name, local._args).Wait();
            return item.Get();
        }

        public static GetGenericTransferComponentOutputObjectsInvoker Create()
        {
            return new GetGenericTransferComponentOutputObjectsInvoker();
        }
        public GetGenericTransferComponentOutputObjectsInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetGenericTransferComponentOutputObjectsInvoker SetEntities(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> Entities)
        {
            _args["Entities"] = Entities;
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
    public class GetGenericTransferComponentPropertiesInvoker
    {
        public static string Name = "GetGenericTransferComponentProperties";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(
            IQueryContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            var local = new GetGenericTransferComponentPropertiesInvoker();
            local.SetContainer(Container);
            local.SetPropertiesEntities(PropertiesEntities);
            return context.InvokeAsync(Name, local._args);
        }

        public static void InvokeAndWait(
            IQueryContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            var local = new GetGenericTransferComponentPropertiesInvoker();
            local.SetContainer(Container);
            local.SetPropertiesEntities(PropertiesEntities);
            context.InvokeAsync(Name, local._args).Wait();
        }

        public static GetGenericTransferComponentPropertiesInvoker Create()
        {
            return new GetGenericTransferComponentPropertiesInvoker();
        }
        public GetGenericTransferComponentPropertiesInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetGenericTransferComponentPropertiesInvoker SetPropertiesEntities(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            _args["PropertiesEntities"] = PropertiesEntities;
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
