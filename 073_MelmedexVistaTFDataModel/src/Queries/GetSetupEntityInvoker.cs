#pragma warning disable 1591

namespace Melmedex.VistaTF.DataModel.Queries
{
    /// <summary>
    /// InvokerClass for GetSetupEntity
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSetupEntityInvoker
    {
        public GetSetupEntityInvoker()
        {
        }

        /// <summary>
        /// Query Name
        /// </summary>
        public static string Name = "GetSetupEntity";

        /// <summary>
        /// Invokes the GetSetupEntity Query.
        /// </summary>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var instance = new GetSetupEntityInvoker();
            instance.SetContainer(Container);
            var dataEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetDataEntity(dataEntity);
            context.InvokeAsync(Name, instance._args);
            return dataEntity;
        }

        /// <summary>
        /// Invokes the GetSetupEntity Query and waits for the result.
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var instance = new GetSetupEntityInvoker();
            instance.SetContainer(Container);
            var dataEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            instance.SetDataEntity(dataEntity);
            context.InvokeAsync(Name, instance._args).Wait();
            return dataEntity.Get();
        }

        public static GetSetupEntityInvoker Create()
        {
            return new GetSetupEntityInvoker();
        }

        public GetSetupEntityInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetSetupEntityInvoker SetDataEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }

        /// <summary>
        /// Invokes the GetSetupEntity Query and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the GetSetupEntity Query and returns and returns the CommandAsyncResult.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
