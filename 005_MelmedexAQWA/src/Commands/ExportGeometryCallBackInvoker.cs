using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands.Standard;

namespace Melmedex.AQWA.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExportGeometryCallBackInvoker
    {

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBackInvoker obj = new ExportGeometryCallBackInvoker();
            obj.SetmodelContainer(modelContainer);
            obj.SetFileName(FileName);

            return context.InvokeAsync(Name, obj._args);
        }

	    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference modelContainer, string FileName)
        {
            ExportGeometryCallBackInvoker obj = new ExportGeometryCallBackInvoker();
            obj.SetmodelContainer(modelContainer);
            obj.SetFileName(FileName);

            context.InvokeAsync(Name, obj._args).Wait();
        }

        public static ExportGeometryCallBackInvoker Create()
        {
            return new ExportGeometryCallBackInvoker();
        }

        public ExportGeometryCallBackInvoker SetmodelContainer(Melmedex.Core.DataModel.DataReference modelContainer)
        {
            _args["modelContainer"] = (object)modelContainer;
            return this;
        }

        public ExportGeometryCallBackInvoker SetFileName(string FileName)
        {
            _args["FileName"] = (object)FileName;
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

        public static string Name = "ExportGeometryCallBack";


    }
}
