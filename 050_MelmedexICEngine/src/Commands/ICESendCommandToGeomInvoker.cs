using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICESendCommandToGeomInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ICESendCommandToGeom";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string command)
        {
            var invoker = new ICESendCommandToGeomInvoker();
            invoker.SetcontRef(contRef);
            invoker.Setcommand(command);
            return context.InvokeAsync(Name, invoker._args); 
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string command)
        {
            var invoker = new ICESendCommandToGeomInvoker();
            invoker.SetcontRef(contRef);
            invoker.Setcommand(command);
            context.InvokeAsync(Name, invoker._args).Wait(); 
        }
        public static ICESendCommandToGeomInvoker Create()
        {
            return new ICESendCommandToGeomInvoker();			
        }
        public ICESendCommandToGeomInvoker SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
        {
            _args["contRef"] = contRef;
            return this;
        }
        public ICESendCommandToGeomInvoker Setcommand(string command)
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
