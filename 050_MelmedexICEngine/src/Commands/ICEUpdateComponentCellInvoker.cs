using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICEUpdateComponentCellInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ICEUpdateComponentCell";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string command)
        {
            var invoker = new ICEUpdateComponentCellInvoker();
            invoker.SetcontRef(contRef);
            invoker.Setcommand(command);
            return context.InvokeAsync(Name, invoker._args); 
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, string command)
        {
            var invoker = new ICEUpdateComponentCellInvoker();
            invoker.SetcontRef(contRef);
            invoker.Setcommand(command);
            context.InvokeAsync(Name, invoker._args).Wait(); 
        }
        public static ICEUpdateComponentCellInvoker Create()
        {
            return new ICEUpdateComponentCellInvoker();			
        }
        public ICEUpdateComponentCellInvoker SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
        {
            _args["contRef"] = contRef;
            return this;
        }
        public ICEUpdateComponentCellInvoker Setcommand(string command)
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
