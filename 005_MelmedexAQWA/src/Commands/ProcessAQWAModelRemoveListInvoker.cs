using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands.Standard;

namespace Melmedex.AQWA.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ProcessAQWAModelRemoveListInvoker
    {

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer)
        {
            ProcessAQWAModelRemoveListInvoker obj = new ProcessAQWAModelRemoveListInvoker();
            obj.SetModelContainer(ModelContainer);

            return context.InvokeAsync(Name, obj._args);
        }

	    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer)
        {
            ProcessAQWAModelRemoveListInvoker obj = new ProcessAQWAModelRemoveListInvoker();
            obj.SetModelContainer(ModelContainer);

            context.InvokeAsync(Name, obj._args).Wait();
        }

        public static ProcessAQWAModelRemoveListInvoker Create()
        {
            return new ProcessAQWAModelRemoveListInvoker();
        }

        public ProcessAQWAModelRemoveListInvoker SetModelContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer)
        {
            _args["ModelContainer"] = (object)ModelContainer;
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

        public static string Name = "ProcessAQWAModelRemoveList";


    }
}
