/*
 * Generated wrapper for the GetExternalModelOutput query. It takes a data container and registers
 * an Output of DataReference under the key Output in a keyed argument dictionary, then dispatches
 * through an IQueryContext. InvokeAsync returns that Output right after dispatch, and
 * InvokeAndWait waits for the query and returns the reference read from it.
 */
using System.ComponentModel;
using System.Xml.Serialization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.ExternalModel.Core.Queries
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetExternalModelOutputInvoker
    {
        /// <summary>
        /// Each invoker owns its own dictionary, and the static helpers create a new invoker per
        /// call, so argument sets from separate calls never mix.
        /// </summary>
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetExternalModelOutput";
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetExternalModelOutputInvoker();
            invoker.SetContainer(Container);
            var Output1 = new Output<DataReference>();
            invoker.SetOutput(Output1);
            context.InvokeAsync(Name, invoker._args);
            return Output1;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetExternalModelOutputInvoker();
            invoker.SetContainer(Container);
            var Output1 = new Output<DataReference>();
            invoker.SetOutput(Output1);
            context.InvokeAsync(Name, invoker._args).Wait();
            return Output1.Get();
        }

        public static GetExternalModelOutputInvoker Create()
        {
            return new GetExternalModelOutputInvoker();
        }

        public GetExternalModelOutputInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// The parameter is named Output like its type; in the body, Output refers to the argument.
        /// </summary>
        public GetExternalModelOutputInvoker SetOutput(Output<DataReference> Output)
        {
            _args["Output"] = Output;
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
