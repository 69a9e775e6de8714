using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICESendCommandToMeshInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ICESendCommandToMesh";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string command)
        {
            var invoker = new ICESendCommandToMeshInvoker();
            invoker.SetcontRef(contRef);
            invoker.Setcommand(command);
            return context.InvokeAsync(Name, invoker._args); 
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string command)
        {
            var invoker = new ICESendCommandToMeshInvoker();
            invoker.SetcontRef(contRef);
            invoker.Setcommand(command);
            context.InvokeAsync(Name, invoker._args).Wait(); 
        }
        public static ICESendCommandToMeshInvoker Create()
        {
            return new ICESendCommandToMeshInvoker();			
        }
        public ICESendCommandToMeshInvoker SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
        {
            _args["contRef"] = contRef;
            return this;
        }
        public ICESendCommandToMeshInvoker Setcommand(string command)
        {
            _args["command"] = command;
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
