namespace Melmedex.AUTODYN.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSetupCanUseTransferInvoker
    {
        public static string Name = "GetSetupCanUseTransfer";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<List<String>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, String TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes)
        {
            var invoker = new GetSetupCanUseTransferInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            var result = new Output<List<String>>();
            invoker.SetCanUseDataTypes(result);
            context.InvokeAsync(GetSetupCanUseTransferInvoker.Name, invoker._args);
            return result;
        }

        public static List<String> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, String TransferName, Object SourceSystemProperties, Object TargetSystemProperties, Object TransferDataTypes)
        {
            var invoker = new GetSetupCanUseTransferInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            var result = new Output<List<String>>();
            invoker.SetCanUseDataTypes(result);
            context.InvokeAsync(GetSetupCanUseTransferInvoker.Name, invoker._args).Wait();
            return result.Get();
        }

        public static GetSetupCanUseTransferInvoker Create()
        {
            return new GetSetupCanUseTransferInvoker();
        }

        public GetSetupCanUseTransferInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }

        public GetSetupCanUseTransferInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }

        public GetSetupCanUseTransferInvoker SetTransferName(String TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }

        public GetSetupCanUseTransferInvoker SetSourceSystemProperties(Object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }

        public GetSetupCanUseTransferInvoker SetTargetSystemProperties(Object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }

        public GetSetupCanUseTransferInvoker SetTransferDataTypes(Object TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }

        public GetSetupCanUseTransferInvoker SetCanUseDataTypes(Output<List<String>> CanUseDataTypes)
        {
            _args["CanUseDataTypes"] = CanUseDataTypes;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetSetupCanUseTransferInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetSetupCanUseTransferInvoker.Name, _args);
        }
    }
}
