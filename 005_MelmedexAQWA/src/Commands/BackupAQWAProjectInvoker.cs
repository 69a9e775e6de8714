using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands.Standard;

namespace Melmedex.AQWA.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class BackupAQWAProjectInvoker
    {

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference dcr)
        {
            BackupAQWAProjectInvoker obj = new BackupAQWAProjectInvoker();
            obj.Setdcr(dcr);

            return context.InvokeAsync(Name, obj._args);
        }

	    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference dcr)
        {
            BackupAQWAProjectInvoker obj = new BackupAQWAProjectInvoker();
            obj.Setdcr(dcr);

            context.InvokeAsync(Name, obj._args).Wait();
        }

        public static BackupAQWAProjectInvoker Create()
        {
            return new BackupAQWAProjectInvoker();
        }

        public BackupAQWAProjectInvoker Setdcr(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference dcr)
        {
            _args["dcr"] = (object)dcr;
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

        public static string Name = "BackupAQWAProject";


    }
}
