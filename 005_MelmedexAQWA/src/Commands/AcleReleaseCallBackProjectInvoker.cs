using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands.Standard;

namespace Melmedex.AQWA.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcleReleaseCallBackProjectInvoker
    {

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string modelHash)
        {
            AcleReleaseCallBackProjectInvoker obj = new AcleReleaseCallBackProjectInvoker();
            obj.SetmodelHash(modelHash);

            return context.InvokeAsync(Name, obj._args);
        }

	    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string modelHash)
        {
            AcleReleaseCallBackProjectInvoker obj = new AcleReleaseCallBackProjectInvoker();
            obj.SetmodelHash(modelHash);

            context.InvokeAsync(Name, obj._args).Wait();
        }

        public static AcleReleaseCallBackProjectInvoker Create()
        {
            return new AcleReleaseCallBackProjectInvoker();
        }

        public AcleReleaseCallBackProjectInvoker SetmodelHash(string modelHash)
        {
            _args["modelHash"] = (object)modelHash;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static string Name = "AcleReleaseCallBackProject";


    }
}
