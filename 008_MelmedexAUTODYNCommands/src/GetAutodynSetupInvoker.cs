using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.AUTODYN.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetAutodynSetupInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetAutodynSetupInvoker invoker = new GetAutodynSetupInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Component = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetComponent(Component);
            context.InvokeAsync(Name, invoker._args);
            return Component;
        }
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetAutodynSetupInvoker invoker = new GetAutodynSetupInvoker();
            invoker.SetContainer(Container);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Component = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetComponent(Component);
            context.InvokeAsync(Name, invoker._args).Wait();
            return Component.Get();
        }
        public static GetAutodynSetupInvoker Create()
        {
            return new GetAutodynSetupInvoker();
        }
        public GetAutodynSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetAutodynSetupInvoker SetComponent(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Component)
        {
            _args["Component"] = Component;
            return this;
        }
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        public static string Name = "GetAutodynSetup";
    }
}
