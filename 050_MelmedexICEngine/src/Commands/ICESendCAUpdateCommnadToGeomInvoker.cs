using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ICESendCAUpdateCommnadToGeomInvoker
    {
        ArgumentDictionary _args = new ArgumentDictionary();
		public static string Name = "ICESendCAUpdateCommnadToGeom";
        public static Melmedex.Core.Commands.Output<bool> InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, double CrankAngle, string topoType, int decompOption)
        {
            var invoker = new ICESendCAUpdateCommnadToGeomInvoker();
            invoker.SetcontRef(contRef);
            invoker.SetCrankAngle(CrankAngle);
            invoker.SettopoType(topoType);
            invoker.SetdecompOption(decompOption);
            Melmedex.Core.Commands.Output<bool> output = new Melmedex.Core.Commands.Output<bool>();
            invoker.SetlResetGeom(output);
            context.InvokeAsync(Name, invoker._args); 
            return output;
        }
        public static bool InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef, double CrankAngle, string topoType, int decompOption)
        {
            var invoker = new ICESendCAUpdateCommnadToGeomInvoker();
            invoker.SetcontRef(contRef);
            invoker.SetCrankAngle(CrankAngle);
            invoker.SettopoType(topoType);
            invoker.SetdecompOption(decompOption);
            Melmedex.Core.Commands.Output<bool> output = new Melmedex.Core.Commands.Output<bool>();
            invoker.SetlResetGeom(output);
            context.InvokeAsync(Name, invoker._args).Wait(); 
            return output.Get();
        }
        public static ICESendCAUpdateCommnadToGeomInvoker Create()
        {
            return new ICESendCAUpdateCommnadToGeomInvoker();			
        }
        public ICESendCAUpdateCommnadToGeomInvoker SetcontRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef)
        {
            _args["contRef"] = contRef;
            return this;
        }
        public ICESendCAUpdateCommnadToGeomInvoker SetCrankAngle(double CrankAngle)
        {
            _args["CrankAngle"] = CrankAngle;
            return this;
        }
        public ICESendCAUpdateCommnadToGeomInvoker SettopoType(string topoType)
        {
            _args["topoType"] = topoType;
            return this;
        }
        public ICESendCAUpdateCommnadToGeomInvoker SetdecompOption(int decompOption)
        {
            _args["decompOption"] = decompOption;
            return this;
        }
        public ICESendCAUpdateCommnadToGeomInvoker SetlResetGeom(Melmedex.Core.Commands.Output<bool> lResetGeom)
        {
            _args["lResetGeom"] = lResetGeom;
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
