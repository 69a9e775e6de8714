using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateStateInvoker
    {
        public static string Name = "UpdateState";

        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container)
        {
            var q = new UpdateStateInvoker();
            q.SetContainer(Container);
            return context.InvokeAsync(Name, q._args);
        }

        public static void InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container)
        {
            var q = new UpdateStateInvoker();
            q.SetContainer(Container);
            context.InvokeAsync(Name, q._args).Wait();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static UpdateStateInvoker Create()
        {
            return new UpdateStateInvoker();
        }

        public UpdateStateInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }


        public void InvokeAndWait(
            IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(
            IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
