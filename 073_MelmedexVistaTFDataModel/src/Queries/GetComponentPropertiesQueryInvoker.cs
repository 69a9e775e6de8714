#pragma warning disable 1591

namespace Melmedex.VistaTF.DataModel.Queries
{
    /// <summary>
    /// InvokerClass for GetComponentPropertiesQuery
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetComponentPropertiesQueryInvoker
    {
        public GetComponentPropertiesQueryInvoker()
        {
        }

        /// <summary>
        /// Query Name
        /// </summary>
        public static string Name = "GetComponentPropertiesQuery";

        /// <summary>
        /// Invokes the GetComponentPropertiesQuery Query.
        /// </summary>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var instance = new GetComponentPropertiesQueryInvoker();
            instance.SetContainer(Container);
            var propertiesEntities = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            instance.SetPropertiesEntities(propertiesEntities);
            context.InvokeAsync(Name, instance._args);
            return propertiesEntities;
        }

        /// <summary>
        /// Invokes the GetComponentPropertiesQuery Query and waits for the result.
        /// </summary>
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var instance = new GetComponentPropertiesQueryInvoker();
            instance.SetContainer(Container);
            var propertiesEntities = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            instance.SetPropertiesEntities(propertiesEntities);
            context.InvokeAsync(Name, instance._args).Wait();
            return propertiesEntities.Get();
        }

        public static GetComponentPropertiesQueryInvoker Create()
        {
            return new GetComponentPropertiesQueryInvoker();
        }

        public GetComponentPropertiesQueryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetComponentPropertiesQueryInvoker SetPropertiesEntities(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
        {
            _args["PropertiesEntities"] = PropertiesEntities;
            return this;
        }

        /// <summary>
        /// Invokes the GetComponentPropertiesQuery Query and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the GetComponentPropertiesQuery Query and returns and returns the CommandAsyncResult.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
