namespace Melmedex.AQWA.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolutionPropertiesInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "GetSolutionProperties";

        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertiesInvoker c = new GetSolutionPropertiesInvoker();
            c.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            c.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, c._args);
            return PropertiesEntity;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSolutionPropertiesInvoker c = new GetSolutionPropertiesInvoker();
            c.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            c.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, c._args).Wait();
            return PropertiesEntity.Get();
        }

        public static GetSolutionPropertiesInvoker Create()
        {
            return new GetSolutionPropertiesInvoker();
        }

        public GetSolutionPropertiesInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetSolutionPropertiesInvoker SetPropertiesEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
