using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICESetDefaultTimeStepsInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ICESetDefaultTimeSteps";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, Dictionary<string, string> nameToInjectionDescpt)
        {
            var invoker = new ICESetDefaultTimeStepsInvoker();
            invoker.SetcontRef(contRef);
            invoker.SetnameToInjectionDescpt(nameToInjectionDescpt);
            return context.InvokeAsync(Name, invoker._args); 
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, Dictionary<string, string> nameToInjectionDescpt)
        {
            var invoker = new ICESetDefaultTimeStepsInvoker();
            invoker.SetcontRef(contRef);
            invoker.SetnameToInjectionDescpt(nameToInjectionDescpt);
            context.InvokeAsync(Name, invoker._args).Wait(); 
        }
        public static ICESetDefaultTimeStepsInvoker Create()
        {
            return new ICESetDefaultTimeStepsInvoker();			
        }
        public ICESetDefaultTimeStepsInvoker SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
        {
            _args["contRef"] = contRef;
            return this;
        }
        public ICESetDefaultTimeStepsInvoker SetnameToInjectionDescpt(Dictionary<string, string> nameToInjectionDescpt)
        {
            _args["nameToInjectionDescpt"] = nameToInjectionDescpt;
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
