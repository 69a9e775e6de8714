using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands.Standard;

namespace Melmedex.AQWA.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddtoAQWAModelRemoveListInvoker
    {

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, string Hash)
        {
            AddtoAQWAModelRemoveListInvoker obj = new AddtoAQWAModelRemoveListInvoker();
            obj.SetModelContainer(ModelContainer);
            obj.SetHash(Hash);

            return context.InvokeAsync(Name, obj._args);
        }

	    public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer, string Hash)
        {
            AddtoAQWAModelRemoveListInvoker obj = new AddtoAQWAModelRemoveListInvoker();
            obj.SetModelContainer(ModelContainer);
            obj.SetHash(Hash);

            context.InvokeAsync(Name, obj._args).Wait();
        }

        public static AddtoAQWAModelRemoveListInvoker Create()
        {
            return new AddtoAQWAModelRemoveListInvoker();
        }

        public AddtoAQWAModelRemoveListInvoker SetModelContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer)
        {
            _args["ModelContainer"] = (object)ModelContainer;
            return this;
        }

        public AddtoAQWAModelRemoveListInvoker SetHash(string Hash)
        {
            _args["Hash"] = (object)Hash;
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

        public static string Name = "AddtoAQWAModelRemoveList";


    }
}
