using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.Commands
{

    /// <summary>
    /// This class exists for convenient invocation of the `GetSolutionCanUseTransfer` command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolutionCanUseTransferInvoker
    {
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="SourceComponentTemplate">Reference to the Source Component Template</param>
        /// <param name="TargetComponentTemplate">Reference to the Target Component Template</param>
        /// <param name="TransferName">The name of the Transfer</param>
        /// <param name="SourceSystemProperties">The properties of the source system</param>
        /// <param name="TargetSystemProperties">The properties of the target system</param>
        /// <param name="TransferDataTypes">A list of data types to be transferred</param>
        public static Output<List<string>> InvokeAsync(IQueryContext context,
            Melmedex.Core.DataModel.DataReference SourceComponentTemplate,
            Melmedex.Core.DataModel.DataReference TargetComponentTemplate,
            string TransferName,
            object SourceSystemProperties,
            object TargetSystemProperties,
            object TransferDataTypes)
        {
            GetSolutionCanUseTransferInvoker invoker = new GetSolutionCanUseTransferInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            var CanUseDataTypesOutput = new Output<List<string>>();
            invoker.SetCanUseDataTypes(CanUseDataTypesOutput);
            context.InvokeAsync(Name, invoker._args);
            return CanUseDataTypesOutput;
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="SourceComponentTemplate">Reference to the Source Component Template</param>
        /// <param name="TargetComponentTemplate">Reference to the Target Component Template</param>
        /// <param name="TransferName">The name of the Transfer</param>
        /// <param name="SourceSystemProperties">The properties of the source system</param>
        /// <param name="TargetSystemProperties">The properties of the target system</param>
        /// <param name="TransferDataTypes">A list of data types to be transferred</param>
        public static List<string> InvokeAndWait(IQueryContext context,
            Melmedex.Core.DataModel.DataReference SourceComponentTemplate,
            Melmedex.Core.DataModel.DataReference TargetComponentTemplate,
            string TransferName,
            object SourceSystemProperties,
            object TargetSystemProperties,
            object TransferDataTypes)
        {
            GetSolutionCanUseTransferInvoker invoker = new GetSolutionCanUseTransferInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            var CanUseDataTypesOutput = new Output<List<string>>();
            invoker.SetCanUseDataTypes(CanUseDataTypesOutput);
            context.InvokeAsync(Name, invoker._args).Wait();
            return CanUseDataTypesOutput.Get();
        }

        /// <summary>
        /// Returns an invoker that can be used to invoke this command.
        /// </summary>
        public static GetSolutionCanUseTransferInvoker Create()
        {
            return new GetSolutionCanUseTransferInvoker();
        }

        /// <summary>
        /// This method sets the value for the named property 'SourceComponentTemplate'.
        /// Reference to the Source Component Template
        /// </summary>
        public GetSolutionCanUseTransferInvoker SetSourceComponentTemplate(Melmedex.Core.DataModel.DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'TargetComponentTemplate'.
        /// Reference to the Target Component Template
        /// </summary>
        public GetSolutionCanUseTransferInvoker SetTargetComponentTemplate(Melmedex.Core.DataModel.DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'TransferName'.
        /// The name of the Transfer
        /// </summary>
        public GetSolutionCanUseTransferInvoker SetTransferName(string TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'SourceSystemProperties'.
        /// The properties of the source system
        /// </summary>
        public GetSolutionCanUseTransferInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'TargetSystemProperties'.
        /// The properties of the target system
        /// </summary>
        public GetSolutionCanUseTransferInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'TransferDataTypes'.
        /// A list of data types to be transferred
        /// </summary>
        public GetSolutionCanUseTransferInvoker SetTransferDataTypes(object TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'CanUseDataTypes'.
        /// The data types that can be transferred between models
        /// </summary>
        public GetSolutionCanUseTransferInvoker SetCanUseDataTypes(Output<List<string>> CanUseDataTypes)
        {
            _args["CanUseDataTypes"] = CanUseDataTypes;
            return this;
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <param name="context">Context used to invoke the command.</param>
        public CommandAsyncResult InvokeAsync(
            IQueryContext context)
        {
            return context.InvokeAsync(
                Name,
                _args);
        }

        /// <summary>
        /// The name of the command being wrapped.
        /// </summary>
        public static string Name = "GetSolutionCanUseTransfer";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
