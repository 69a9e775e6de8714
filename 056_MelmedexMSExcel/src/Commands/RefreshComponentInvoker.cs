using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
namespace Melmedex.MSExcel.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RefreshComponentInvoker
    {
        public static string Name = "RefreshComponent";
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            RefreshComponentInvoker inv = new RefreshComponentInvoker();
            inv.SetContainer(Container);
            return context.InvokeAsync(Name, inv._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            RefreshComponentInvoker inv = new RefreshComponentInvoker();
            inv.SetContainer(Container);
            context.InvokeAsync(Name, inv._args).Wait();
        }
        public static RefreshComponentInvoker Create()
        {
            return new RefreshComponentInvoker();
        }
        public RefreshComponentInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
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
