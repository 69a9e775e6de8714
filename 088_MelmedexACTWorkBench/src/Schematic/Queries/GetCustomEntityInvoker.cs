namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCustomEntityInvoker
    {
        public static string Name = "GetCustomEntity";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetCustomEntityInvoker()
        {
        }

        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container, string Type, string Name)
        {
            GetCustomEntityInvoker invoker = new GetCustomEntityInvoker();
            invoker.SetContainer(Container);
            invoker.SetType(Type);
            invoker.SetName(Name);
            Output<DataReference> entity = new Output<DataReference>();
            invoker.SetEntity(entity);
            context.InvokeAsync(GetCustomEntityInvoker.Name, invoker._args);
            return entity;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container, string Type, string Name)
        {
            GetCustomEntityInvoker invoker = new GetCustomEntityInvoker();
            invoker.SetContainer(Container);
            invoker.SetType(Type);
            invoker.SetName(Name);
            Output<DataReference> entity = new Output<DataReference>();
            invoker.SetEntity(entity);
            context.InvokeAsync(GetCustomEntityInvoker.Name, invoker._args).Wait();
            return entity.Get();
        }

        public static GetCustomEntityInvoker Create()
        {
            return new GetCustomEntityInvoker();
        }

        public GetCustomEntityInvoker SetContainer(DataContainerReference Container)
        {
            ((Dictionary<string, object>)_args)["Container"] = Container;
            return this;
        }

        public GetCustomEntityInvoker SetType(string Type)
        {
            ((Dictionary<string, object>)_args)["Type"] = Type;
            return this;
        }

        public GetCustomEntityInvoker SetName(string Name)
        {
            ((Dictionary<string, object>)_args)["Name"] = Name;
            return this;
        }

        public GetCustomEntityInvoker SetEntity(Output<DataReference> Entity)
        {
            ((Dictionary<string, object>)_args)["Entity"] = Entity;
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
