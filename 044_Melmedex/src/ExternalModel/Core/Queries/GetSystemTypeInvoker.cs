/*
 * Generated wrapper for the GetSystemType query. It takes a data container and registers an Output
 * of DataReference under the key PropertiesEntity, a slot named differently from the query.
 * InvokeAsync dispatches and returns the Output at once, while InvokeAndWait waits and returns the
 * reference read from it. Create and the chained setters let a caller assemble the same call and
 * dispatch it with the instance methods.
 */
using System.ComponentModel;
using System.Xml.Serialization;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.ExternalModel.Core.Queries
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSystemTypeInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        /// <summary>
        /// Public, static and not read-only, so every invoker of this class reads its current value
        /// at dispatch, and changing it redirects all later calls.
        /// </summary>
        public static string Name = "GetSystemType";
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetSystemTypeInvoker();
            invoker.SetContainer(Container);
            var PropertiesEntity1 = new Output<DataReference>();
            invoker.SetPropertiesEntity(PropertiesEntity1);
            context.InvokeAsync(Name, invoker._args);
            return PropertiesEntity1;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new GetSystemTypeInvoker();
            invoker.SetContainer(Container);
            var PropertiesEntity1 = new Output<DataReference>();
            invoker.SetPropertiesEntity(PropertiesEntity1);
            context.InvokeAsync(Name, invoker._args).Wait();
            return PropertiesEntity1.Get();
        }

        public static GetSystemTypeInvoker Create()
        {
            return new GetSystemTypeInvoker();
        }

        public GetSystemTypeInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Hand-built calls must set this slot, since the instance InvokeAndWait returns nothing
        /// and this Output is the only place the result is read from.
        /// </summary>
        public GetSystemTypeInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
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
