using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICESendUpdateCommnadToGeomInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ICESendUpdateCommnadToGeom";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
        {
            var invoker = new ICESendUpdateCommnadToGeomInvoker();
            invoker.SetcontRef(contRef);
            return context.InvokeAsync(Name, invoker._args); 
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
        {
            var invoker = new ICESendUpdateCommnadToGeomInvoker();
            invoker.SetcontRef(contRef);
            context.InvokeAsync(Name, invoker._args).Wait(); 
        }
        public static ICESendUpdateCommnadToGeomInvoker Create()
        {
            return new ICESendUpdateCommnadToGeomInvoker();			
        }
        public ICESendUpdateCommnadToGeomInvoker SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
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
