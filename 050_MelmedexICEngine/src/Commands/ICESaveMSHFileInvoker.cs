using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICESaveMSHFileInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ICESaveMSHFile";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
        {
            var invoker = new ICESaveMSHFileInvoker();
            invoker.SetcontRef(contRef);
            return context.InvokeAsync(Name, invoker._args); 
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
        {
            var invoker = new ICESaveMSHFileInvoker();
            invoker.SetcontRef(contRef);
            context.InvokeAsync(Name, invoker._args).Wait(); 
        }
        public static ICESaveMSHFileInvoker Create()
        {
            return new ICESaveMSHFileInvoker();			
        }
        public ICESaveMSHFileInvoker SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
        {
            _args["contRef"] = contRef;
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
