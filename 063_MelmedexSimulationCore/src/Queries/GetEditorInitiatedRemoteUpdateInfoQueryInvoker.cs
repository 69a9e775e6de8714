using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Update;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;

namespace Melmedex.Simulation.Core.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetEditorInitiatedRemoteUpdateInfoQueryInvoker
    {
        public static string Name = "GetEditorInitiatedRemoteUpdateInfoQuery";
        public static Output<ReadOnlyCollection<EditorInitiatedRemoteUpdateInfo>> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetEditorInitiatedRemoteUpdateInfoQueryInvoker inv = new GetEditorInitiatedRemoteUpdateInfoQueryInvoker();
            inv.SetContainer(Container);
            Output<ReadOnlyCollection<EditorInitiatedRemoteUpdateInfo>> _o = new Output<ReadOnlyCollection<EditorInitiatedRemoteUpdateInfo>>();
            inv.SetRemoteUpdates(_o);
            context.InvokeAsync(Name, inv._args);
            return _o;
        }
        public static ReadOnlyCollection<EditorInitiatedRemoteUpdateInfo> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetEditorInitiatedRemoteUpdateInfoQueryInvoker inv = new GetEditorInitiatedRemoteUpdateInfoQueryInvoker();
            inv.SetContainer(Container);
            Output<ReadOnlyCollection<EditorInitiatedRemoteUpdateInfo>> _o = new Output<ReadOnlyCollection<EditorInitiatedRemoteUpdateInfo>>();
            inv.SetRemoteUpdates(_o);
            context.InvokeAsync(Name, inv._args).Wait();
            return _o.Get();
        }
        public GetEditorInitiatedRemoteUpdateInfoQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        public GetEditorInitiatedRemoteUpdateInfoQueryInvoker SetRemoteUpdates(object RemoteUpdates)
        {
            _args["RemoteUpdates"] = RemoteUpdates;
            return this;
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        public static GetEditorInitiatedRemoteUpdateInfoQueryInvoker Create()
        {
            return new GetEditorInitiatedRemoteUpdateInfoQueryInvoker();
        }
    }
}
