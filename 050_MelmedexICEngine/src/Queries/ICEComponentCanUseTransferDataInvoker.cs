using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICEComponentCanUseTransferDataInvoker
    {
        public static string Name = "ICEComponentCanUseTransferData";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<bool> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties)
        {
            var inv = new ICEComponentCanUseTransferDataInvoker();
            inv.SetSourceCellTemplate(SourceCellTemplate);
            inv.SetTargetCellTemplate(TargetCellTemplate);
            inv.SetTransferName(TransferName);
            inv.SetSourceSystemProperties(SourceSystemProperties);
            inv.SetTargetSystemProperties(TargetSystemProperties);
            var CanUse = new Output<bool>();
            inv.SetCanUse(CanUse);
            context.InvokeAsync(Name, inv._args);
            return CanUse;
        }

        public static bool InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.DataReference SourceCellTemplate, Melmedex.Core.DataModel.DataReference TargetCellTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties)
        {
            var inv = new ICEComponentCanUseTransferDataInvoker();
            inv.SetSourceCellTemplate(SourceCellTemplate);
            inv.SetTargetCellTemplate(TargetCellTemplate);
            inv.SetTransferName(TransferName);
            inv.SetSourceSystemProperties(SourceSystemProperties);
            inv.SetTargetSystemProperties(TargetSystemProperties);
            var CanUse = new Output<bool>();
            inv.SetCanUse(CanUse);
            context.InvokeAsync(Name, inv._args).Wait();
            return CanUse.Get();
        }

        public static ICEComponentCanUseTransferDataInvoker Create()
        {
            return new ICEComponentCanUseTransferDataInvoker();
        }

        public ICEComponentCanUseTransferDataInvoker SetSourceCellTemplate(Melmedex.Core.DataModel.DataReference SourceCellTemplate)
        {
            _args["SourceCellTemplate"] = SourceCellTemplate;
            return this;
        }

        public ICEComponentCanUseTransferDataInvoker SetTargetCellTemplate(Melmedex.Core.DataModel.DataReference TargetCellTemplate)
        {
            _args["TargetCellTemplate"] = TargetCellTemplate;
            return this;
        }

        public ICEComponentCanUseTransferDataInvoker SetTransferName(string TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }

        public ICEComponentCanUseTransferDataInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }

        public ICEComponentCanUseTransferDataInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }

        public ICEComponentCanUseTransferDataInvoker SetCanUse(Output<bool> CanUse)
        {
            _args["CanUse"] = CanUse;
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
