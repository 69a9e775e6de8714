namespace Melmedex.AQWA.DataModel
{
    /// <summary>Command to get the NetworkCADPropertyQuery</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetModelPropertiesInvoker
    {
        /// <summary>The name of the command as exposed to the workbench</summary>
        public static string Name = "GetModelProperties";

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>Asynchronously get the NetworkCADPropertyQuery</summary>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetModelPropertiesInvoker commandInvoker = new GetModelPropertiesInvoker();
            commandInvoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            commandInvoker.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, commandInvoker._args);
            return PropertiesEntity;
        }
        /// <summary>Get the NetworkCADPropertyQuery</summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetModelPropertiesInvoker commandInvoker = new GetModelPropertiesInvoker();
            commandInvoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            commandInvoker.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, commandInvoker._args).Wait();
            return PropertiesEntity.Get();
        }
        /// <summary>Create a new GetModelPropertiesCommandInvoker  object to configure additional
        ///          arguments.</summary>
        public static GetModelPropertiesInvoker Create()
        {
            return new GetModelPropertiesInvoker();
        }
        public GetModelPropertiesInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }
        public GetModelPropertiesInvoker SetPropertiesEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> PropertiesEntity)
        {
            this._args["PropertiesEntity"] = PropertiesEntity;
            return this;
        }

        /// <summary>Get the NetworkCADPropertyQuery</summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>Asynchronously get the NetworkCADPropertyQuery</summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
