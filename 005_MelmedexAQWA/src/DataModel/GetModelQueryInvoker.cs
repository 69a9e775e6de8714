namespace Melmedex.AQWA.DataModel
{
    /// <summary>Command to get the NetworkCADModelQuery</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetModelQueryInvoker
    {
        /// <summary>The name of the command as exposed to the workbench</summary>
        public static string Name = "GetModelQuery";

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        /// <summary>Asynchronously get the NetworkCADModelQuery</summary>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetModelQueryInvoker commandInvoker = new GetModelQueryInvoker();
            commandInvoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ScriptEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            commandInvoker.SetScriptEntity(ScriptEntity);
            context.InvokeAsync(Name, commandInvoker._args);
            return ScriptEntity;
        }
        /// <summary>Get the NetworkCADModelQuery</summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetModelQueryInvoker commandInvoker = new GetModelQueryInvoker();
            commandInvoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ScriptEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            commandInvoker.SetScriptEntity(ScriptEntity);
            context.InvokeAsync(Name, commandInvoker._args).Wait();
            return ScriptEntity.Get();
        }
        /// <summary>Create a new GetModelQueryCommandInvoker  object to configure additional
        ///          arguments.</summary>
        public static GetModelQueryInvoker Create()
        {
            return new GetModelQueryInvoker();
        }
        public GetModelQueryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            this._args["Container"] = Container;
            return this;
        }
        public GetModelQueryInvoker SetScriptEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ScriptEntity)
        {
            this._args["ScriptEntity"] = ScriptEntity;
            return this;
        }

        /// <summary>Get the NetworkCADModelQuery</summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>Asynchronously get the NetworkCADModelQuery</summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
