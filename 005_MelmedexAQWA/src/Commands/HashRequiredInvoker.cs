using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands.Standard;

namespace Melmedex.AQWA.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class HashRequiredInvoker
    {

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string AnalysysType, string ModelHash)
        {
            HashRequiredInvoker obj = new HashRequiredInvoker();
            obj.SetAnalysysType(AnalysysType);
            obj.SetModelHash(ModelHash);

            return context.InvokeAsync(Name, obj._args);
        }

	    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string AnalysysType, string ModelHash)
        {
            HashRequiredInvoker obj = new HashRequiredInvoker();
            obj.SetAnalysysType(AnalysysType);
            obj.SetModelHash(ModelHash);

            context.InvokeAsync(Name, obj._args).Wait();
        }

        public static HashRequiredInvoker Create()
        {
            return new HashRequiredInvoker();
        }

        public HashRequiredInvoker SetAnalysysType(string AnalysysType)
        {
            _args["AnalysysType"] = (object)AnalysysType;
            return this;
        }

        public HashRequiredInvoker SetModelHash(string ModelHash)
        {
            _args["ModelHash"] = (object)ModelHash;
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

        public static string Name = "HashRequired";


    }
}
