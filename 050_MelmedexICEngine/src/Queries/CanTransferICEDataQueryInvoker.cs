using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ICEngine.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanTransferICEDataQueryInvoker
    {
        public static string Name = "CanTransferICEDataQuery";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<System.Collections.Generic.List<string>> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.DataReference SourceComponentTemplate, Melmedex.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, System.Collections.Generic.List<string> TransferDataTypes, object SourceSystemProperties, object TargetSystemProperties)
        {
            var inv = new CanTransferICEDataQueryInvoker();
            inv.SetSourceComponentTemplate(SourceComponentTemplate);
            inv.SetTargetComponentTemplate(TargetComponentTemplate);
            inv.SetTransferName(TransferName);
            inv.SetTransferDataTypes(TransferDataTypes);
            inv.SetSourceSystemProperties(SourceSystemProperties);
            inv.SetTargetSystemProperties(TargetSystemProperties);
            var CanUseDataTypes = new Output<System.Collections.Generic.List<string>>();
            inv.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(Name, inv._args);
            return CanUseDataTypes;
        }

        public static System.Collections.Generic.List<string> InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.DataReference SourceComponentTemplate, Melmedex.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, System.Collections.Generic.List<string> TransferDataTypes, object SourceSystemProperties, object TargetSystemProperties)
        {
            var inv = new CanTransferICEDataQueryInvoker();
            inv.SetSourceComponentTemplate(SourceComponentTemplate);
            inv.SetTargetComponentTemplate(TargetComponentTemplate);
            inv.SetTransferName(TransferName);
            inv.SetTransferDataTypes(TransferDataTypes);
            inv.SetSourceSystemProperties(SourceSystemProperties);
            inv.SetTargetSystemProperties(TargetSystemProperties);
            var CanUseDataTypes = new Output<System.Collections.Generic.List<string>>();
            inv.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(Name, inv._args).Wait();
            return CanUseDataTypes.Get();
        }

        public static CanTransferICEDataQueryInvoker Create()
        {
            return new CanTransferICEDataQueryInvoker();
        }

        public CanTransferICEDataQueryInvoker SetSourceComponentTemplate(Melmedex.Core.DataModel.DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }

        public CanTransferICEDataQueryInvoker SetTargetComponentTemplate(Melmedex.Core.DataModel.DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }

        public CanTransferICEDataQueryInvoker SetTransferName(string TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }

        public CanTransferICEDataQueryInvoker SetTransferDataTypes(System.Collections.Generic.List<string> TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }

        public CanTransferICEDataQueryInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }

        public CanTransferICEDataQueryInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }

        public CanTransferICEDataQueryInvoker SetCanUseDataTypes(Output<System.Collections.Generic.List<string>> CanUseDataTypes)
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
