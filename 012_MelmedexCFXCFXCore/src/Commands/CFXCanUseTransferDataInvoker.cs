namespace Melmedex.CFX.CFXCore.Commands
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.CFX.CFXCore;
    using Melmedex.Core.CodeGeneration;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXCanUseTransferDataInvoker
    {
        public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference SourceComponentTemplate, Melmedex.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            CFXCanUseTransferDataInvoker invokerInstance = new CFXCanUseTransferDataInvoker();
            invokerInstance.SetSourceComponentTemplate(SourceComponentTemplate);
            invokerInstance.SetTargetComponentTemplate(TargetComponentTemplate);
            invokerInstance.SetTransferName(TransferName);
            invokerInstance.SetSourceSystemProperties(SourceSystemProperties);
            invokerInstance.SetTargetSystemProperties(TargetSystemProperties);
            invokerInstance.SetTransferDataTypes(TransferDataTypes);
            Output<List<string>> CanUseDataTypes = new Output<System.Collections.Generic.List<string>>();
            invokerInstance.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(Name, invokerInstance._args);
            return CanUseDataTypes;
        }
        
        public static System.Collections.Generic.List<string> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference SourceComponentTemplate, Melmedex.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            CFXCanUseTransferDataInvoker invokerInstance = new CFXCanUseTransferDataInvoker();
            invokerInstance.SetSourceComponentTemplate(SourceComponentTemplate);
            invokerInstance.SetTargetComponentTemplate(TargetComponentTemplate);
            invokerInstance.SetTransferName(TransferName);
            invokerInstance.SetSourceSystemProperties(SourceSystemProperties);
            invokerInstance.SetTargetSystemProperties(TargetSystemProperties);
            invokerInstance.SetTransferDataTypes(TransferDataTypes);
            Output<List<string>> CanUseDataTypes = new Output<System.Collections.Generic.List<string>>();
            invokerInstance.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(Name, invokerInstance._args).Wait();
            return CanUseDataTypes.Get();
        }
        
        public static CFXCanUseTransferDataInvoker Create()
        {
            return new CFXCanUseTransferDataInvoker();
        }
        
        public CFXCanUseTransferDataInvoker SetSourceComponentTemplate(Melmedex.Core.DataModel.DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }
        
        public CFXCanUseTransferDataInvoker SetTargetComponentTemplate(Melmedex.Core.DataModel.DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }
        
        public CFXCanUseTransferDataInvoker SetTransferName(string TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }
        
        public CFXCanUseTransferDataInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }
        
        public CFXCanUseTransferDataInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }
        
        public CFXCanUseTransferDataInvoker SetTransferDataTypes(object TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }
        
        public CFXCanUseTransferDataInvoker SetCanUseDataTypes(Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> CanUseDataTypes)
        {
            _args["CanUseDataTypes"] = CanUseDataTypes;
            return this;
        }
        #region non-static methods
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        #endregion
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        /// <summary>
        /// Instantiate an CFXCanUseTransferDataInvoker for the command named CFXCanUseTransferData.
        /// </summary>
        public CFXCanUseTransferDataInvoker()
        {
        }
        
        /// <summary>
        /// A string constant for the command named CFXCanUseTransferData.
        /// </summary>
        public static string Name = "CFXCanUseTransferData";
    }
}
