using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICESendUpdateCommnadToMeshInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ICESendUpdateCommnadToMesh";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, double crankAngle, int resetOption, string meshSettings)
        {
            var invoker = new ICESendUpdateCommnadToMeshInvoker();
            invoker.SetcontRef(contRef);
            invoker.SetcrankAngle(crankAngle);
            invoker.SetresetOption(resetOption);
            invoker.SetmeshSettings(meshSettings);
            return context.InvokeAsync(Name, invoker._args); 
        }
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, double crankAngle, int resetOption, string meshSettings)
        {
            var invoker = new ICESendUpdateCommnadToMeshInvoker();
            invoker.SetcontRef(contRef);
            invoker.SetcrankAngle(crankAngle);
            invoker.SetresetOption(resetOption);
            invoker.SetmeshSettings(meshSettings);
            context.InvokeAsync(Name, invoker._args).Wait(); 
        }
        public static ICESendUpdateCommnadToMeshInvoker Create()
        {
            return new ICESendUpdateCommnadToMeshInvoker();			
        }
        public ICESendUpdateCommnadToMeshInvoker SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
        {
            _args["contRef"] = contRef;
            return this;
        }
        public ICESendUpdateCommnadToMeshInvoker SetcrankAngle(double crankAngle)
        {
            _args["crankAngle"] = crankAngle;
            return this;
        }
        public ICESendUpdateCommnadToMeshInvoker SetresetOption(int resetOption)
        {
            _args["resetOption"] = resetOption;
            return this;
        }
        public ICESendUpdateCommnadToMeshInvoker SetmeshSettings(string meshSettings)
        {
            _args["meshSettings"] = meshSettings;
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
