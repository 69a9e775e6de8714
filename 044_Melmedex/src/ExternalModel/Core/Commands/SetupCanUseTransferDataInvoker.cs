/*
 * Generated wrapper that packs the arguments of the SetupCanUseTransferData command into a keyed
 * argument dictionary and sends them through an IQueryContext. The static InvokeAsync and
 * InvokeAndWait build a fresh invoker, set every argument and register an empty Output for the
 * list of data type names, then dispatch. InvokeAsync returns that Output at once, while
 * InvokeAndWait blocks and returns its value. Create, the chained setters and the instance invoke
 * methods build the same call by hand, and in that case the caller supplies the Output.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.ExternalModel.Core.Commands
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupCanUseTransferDataInvoker
    {
        /// <summary>
        /// Holds every argument by key; the setters write into it and both invoke paths send it
        /// whole to the context.
        /// </summary>
        private ArgumentDictionary _args = new ArgumentDictionary();
        /// <summary>
        /// Command name sent with every dispatch; it is public, static and not read-only, so a
        /// change affects all later calls.
        /// </summary>
        public static string Name = "SetupCanUseTransferData";
        /// <summary>
        /// Returns the Output before the command is known to have run, and drops the dispatch
        /// handle, so the caller has nothing here to wait on before reading it.
        /// </summary>
        public static Output<global::System.Collections.Generic.List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            var invoker = new SetupCanUseTransferDataInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            // An empty Output is registered under CanUseDataTypes, and the resulting list is read
            // from it after dispatch.
            var CanUseDataTypes1 = new Output<global::System.Collections.Generic.List<string>>();
            invoker.SetCanUseDataTypes(CanUseDataTypes1);
            context.InvokeAsync(Name, invoker._args);
            return CanUseDataTypes1;
        }

        public static global::System.Collections.Generic.List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            var invoker = new SetupCanUseTransferDataInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            var CanUseDataTypes1 = new Output<global::System.Collections.Generic.List<string>>();
            invoker.SetCanUseDataTypes(CanUseDataTypes1);
            // Wait blocks the calling thread until the dispatched command completes, so the Get
            // below reads a finished result.
            context.InvokeAsync(Name, invoker._args).Wait();
            return CanUseDataTypes1.Get();
        }

        /// <summary>
        /// Starts an empty invoker for the fluent path; nothing is sent until an instance
        /// InvokeAsync or InvokeAndWait is called.
        /// </summary>
        public static SetupCanUseTransferDataInvoker Create()
        {
            return new SetupCanUseTransferDataInvoker();
        }

        /// <summary>
        /// Each setter writes one key and returns the same invoker so calls chain; setting a key
        /// twice keeps the last value.
        /// </summary>
        public SetupCanUseTransferDataInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }
        public SetupCanUseTransferDataInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }
        public SetupCanUseTransferDataInvoker SetTransferName(string TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }
        public SetupCanUseTransferDataInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }
        public SetupCanUseTransferDataInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }
        public SetupCanUseTransferDataInvoker SetTransferDataTypes(object TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }
        /// <summary>
        /// On the hand-built path this must be set before dispatch, or there is no Output to read
        /// the result from.
        /// </summary>
        public SetupCanUseTransferDataInvoker SetCanUseDataTypes(Output<global::System.Collections.Generic.List<string>> CanUseDataTypes)
        {
            _args["CanUseDataTypes"] = CanUseDataTypes;
            return this;
        }
        /// <summary>
        /// Returns nothing; read the result from the Output passed to SetCanUseDataTypes.
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        /// <summary>
        /// Unlike the static overload, this returns the dispatch handle, so the caller can wait on
        /// it before reading the Output.
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
