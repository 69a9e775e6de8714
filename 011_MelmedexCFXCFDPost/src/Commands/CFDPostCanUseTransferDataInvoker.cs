using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using CommandArguments = Melmedex.Core.Commands.ArgumentDictionary;

namespace Melmedex.CFX.CFDPost.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFDPostCanUseTransferDataInvoker
    {
        private CommandArguments _args = new CommandArguments();

        public static string Name = "CFDPostCanUseTransferData";

        public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            var invoker = new CFDPostCanUseTransferDataInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            var output_CanUseDataTypes = new Output<List<string>>();
            invoker.SetCanUseDataTypes(output_CanUseDataTypes);
            context.InvokeAsync(Name, invoker._args);
            return output_CanUseDataTypes;
        }

        public static List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            var invoker = new CFDPostCanUseTransferDataInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            var output_CanUseDataTypes = new Output<List<string>>();
            invoker.SetCanUseDataTypes(output_CanUseDataTypes);
            context.InvokeAsync(Name, invoker._args).Wait();
            return output_CanUseDataTypes.Get();
        }

        public static CFDPostCanUseTransferDataInvoker Create()
        {
            return new CFDPostCanUseTransferDataInvoker();
        }

        public CFDPostCanUseTransferDataInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }

        public CFDPostCanUseTransferDataInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }

        public CFDPostCanUseTransferDataInvoker SetTransferName(string TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }

        public CFDPostCanUseTransferDataInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }

        public CFDPostCanUseTransferDataInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }

        public CFDPostCanUseTransferDataInvoker SetTransferDataTypes(object TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }

        public CFDPostCanUseTransferDataInvoker SetCanUseDataTypes(Output<List<string>> CanUseDataTypes)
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
}
