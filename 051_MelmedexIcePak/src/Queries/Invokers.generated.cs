using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Queries
{
    #if !NoInvokers
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanUseTransferDataForGeometryInvoker
    {
        // Asynchronously invoke a new CanUseTransferDataForGeometry.
        public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            var invoker = new CanUseTransferDataForGeometryInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            var out_CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>>();
            invoker.SetCanUseDataTypes(out_CanUseDataTypes);
            context.InvokeAsync(Name, invoker._args);
            return out_CanUseDataTypes;
        }

        // Invoke and wait for a new CanUseTransferDataForGeometry.
        public static System.Collections.Generic.List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            var invoker = new CanUseTransferDataForGeometryInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            var out_CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>>();
            invoker.SetCanUseDataTypes(out_CanUseDataTypes);
            context.InvokeAsync(Name, invoker._args).Wait();
            return out_CanUseDataTypes.Get();
        }

        // Create a new empty invoker for the CanUseTransferDataForGeometry query.
        public static CanUseTransferDataForGeometryInvoker Create()
        {
            return new CanUseTransferDataForGeometryInvoker();
        }
        // Set the argument SourceComponentTemplate on this invoker.
        public CanUseTransferDataForGeometryInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }
        // Set the argument TargetComponentTemplate on this invoker.
        public CanUseTransferDataForGeometryInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }
        // Set the argument TransferName on this invoker.
        public CanUseTransferDataForGeometryInvoker SetTransferName(string TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }
        // Set the argument SourceSystemProperties on this invoker.
        public CanUseTransferDataForGeometryInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }
        // Set the argument TargetSystemProperties on this invoker.
        public CanUseTransferDataForGeometryInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }
        // Set the argument TransferDataTypes on this invoker.
        public CanUseTransferDataForGeometryInvoker SetTransferDataTypes(object TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }
        // Set the argument CanUseDataTypes on this invoker.
        public CanUseTransferDataForGeometryInvoker SetCanUseDataTypes(Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> CanUseDataTypes)
        {
            _args["CanUseDataTypes"] = CanUseDataTypes;
            return this;
        }

        // Wait for this invoker to complete.
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        // Asynchronously invoke this invoker.
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = "CanUseTransferDataForGeometry";
        private ArgumentDictionary _args = new ArgumentDictionary();
        public CanUseTransferDataForGeometryInvoker(){}
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackgroundTaskGetStatusInvoker
    {
        // Asynchronously invoke a new BackgroundTaskGetStatus.
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete)
        {
            var invoker = new BackgroundTaskGetStatusInvoker();
            invoker.SetTask(Task);
            invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
            invoker.SetIsComplete(IsComplete);
            return context.InvokeAsync(Name, invoker._args);
        }

        // Invoke and wait for a new BackgroundTaskGetStatus.
        public static void InvokeAndWait(IQueryContext context, DataReference Task, string AddinTaskInfoKey, Melmedex.Core.Commands.Output<bool> IsComplete)
        {
            var invoker = new BackgroundTaskGetStatusInvoker();
            invoker.SetTask(Task);
            invoker.SetAddinTaskInfoKey(AddinTaskInfoKey);
            invoker.SetIsComplete(IsComplete);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        // Create a new empty invoker for the BackgroundTaskGetStatus query.
        public static BackgroundTaskGetStatusInvoker Create()
        {
            return new BackgroundTaskGetStatusInvoker();
        }
        // Set the argument Task on this invoker.
        public BackgroundTaskGetStatusInvoker SetTask(DataReference Task)
        {
            _args["Task"] = Task;
            return this;
        }
        // Set the argument AddinTaskInfoKey on this invoker.
        public BackgroundTaskGetStatusInvoker SetAddinTaskInfoKey(string AddinTaskInfoKey)
        {
            _args["AddinTaskInfoKey"] = AddinTaskInfoKey;
            return this;
        }
        // Set the argument IsComplete on this invoker.
        public BackgroundTaskGetStatusInvoker SetIsComplete(Melmedex.Core.Commands.Output<bool> IsComplete)
        {
            _args["IsComplete"] = IsComplete;
            return this;
        }

        // Wait for this invoker to complete.
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        // Asynchronously invoke this invoker.
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = "BackgroundTaskGetStatus";
        private ArgumentDictionary _args = new ArgumentDictionary();
        public BackgroundTaskGetStatusInvoker(){}
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataEntityQueryInfoInvoker
    {
        // Asynchronously invoke a new GetDataEntityQueryInfo.
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            var invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(Name, invoker._args);
        }

        // Invoke and wait for a new GetDataEntityQueryInfo.
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            var invoker = new GetDataEntityQueryInfoInvoker();
            invoker.SetContainer(Container);
            invoker.SetEntity(Entity);
            invoker.SetQuery(Query);
            invoker.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        // Create a new empty invoker for the GetDataEntityQueryInfo query.
        public static GetDataEntityQueryInfoInvoker Create()
        {
            return new GetDataEntityQueryInfoInvoker();
        }
        // Set the argument Container on this invoker.
        public GetDataEntityQueryInfoInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        // Set the argument Entity on this invoker.
        public GetDataEntityQueryInfoInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        // Set the argument Query on this invoker.
        public GetDataEntityQueryInfoInvoker SetQuery(object Query)
        {
            _args["Query"] = Query;
            return this;
        }
        // Set the argument QueryArguments on this invoker.
        public GetDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments)
        {
            _args["QueryArguments"] = QueryArguments;
            return this;
        }

        // Wait for this invoker to complete.
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        // Asynchronously invoke this invoker.
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = "GetDataEntityQueryInfo";
        private ArgumentDictionary _args = new ArgumentDictionary();
        public GetDataEntityQueryInfoInvoker(){}
    }

    #endif
}
