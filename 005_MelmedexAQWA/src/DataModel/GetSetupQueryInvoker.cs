namespace Melmedex.AQWA.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSetupQueryInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "GetSetupQuery";

        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSetupQueryInvoker c = new GetSetupQueryInvoker();
            c.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ScriptEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            c.SetScriptEntity(ScriptEntity);
            context.InvokeAsync(Name, c._args);
            return ScriptEntity;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetSetupQueryInvoker c = new GetSetupQueryInvoker();
            c.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ScriptEntity = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            c.SetScriptEntity(ScriptEntity);
            context.InvokeAsync(Name, c._args).Wait();
            return ScriptEntity.Get();
        }

        public static GetSetupQueryInvoker Create()
        {
            return new GetSetupQueryInvoker();
        }

        public GetSetupQueryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetSetupQueryInvoker SetScriptEntity(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ScriptEntity)
        {
            _args["ScriptEntity"] = ScriptEntity;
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
