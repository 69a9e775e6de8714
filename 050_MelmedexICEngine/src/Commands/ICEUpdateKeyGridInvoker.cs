using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICEUpdateKeyGridInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ICEUpdateKeyGrid";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int UpdaterId)
        {
            var invoker = new ICEUpdateKeyGridInvoker();
            invoker.SetContainer(Container);
            invoker.SetUpdaterId(UpdaterId);
            return context.InvokeAsync(Name, invoker._args); 
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int UpdaterId)
        {
            var invoker = new ICEUpdateKeyGridInvoker();
            invoker.SetContainer(Container);
            invoker.SetUpdaterId(UpdaterId);
            context.InvokeAsync(Name, invoker._args).Wait(); 
        }
        public static ICEUpdateKeyGridInvoker Create()
        {
            return new ICEUpdateKeyGridInvoker();			
        }
        public ICEUpdateKeyGridInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public ICEUpdateKeyGridInvoker SetUpdaterId(int UpdaterId)
        {
            _args["UpdaterId"] = UpdaterId;
            return this;
        }
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args); 
        }
  }
}
