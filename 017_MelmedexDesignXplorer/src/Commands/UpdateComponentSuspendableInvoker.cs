using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateComponentSuspendableInvoker
    {
        public static Output<UpdateState> InvokeAsync(IProtectedContext context,DataContainerReference Container)
        {
			UpdateComponentSuspendableInvoker invoker = new UpdateComponentSuspendableInvoker();
invoker.SetContainer(Container);
			Output<UpdateState> UpdateState_Out = new Output<UpdateState> ();
invoker.SetUpdateState(UpdateState_Out);
((IQueryContext)context).InvokeAsync(Name, invoker._args);
			return UpdateState_Out;
        }
        public static UpdateState InvokeAndWait(IProtectedContext context,DataContainerReference Container)
        {
			UpdateComponentSuspendableInvoker invoker = new UpdateComponentSuspendableInvoker();
invoker.SetContainer(Container);
			Output<UpdateState> UpdateState_Out = new Output<UpdateState> ();
invoker.SetUpdateState(UpdateState_Out);
((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
			return UpdateState_Out.Get();
        }
public static UpdateComponentSuspendableInvoker Create()
{
    return new UpdateComponentSuspendableInvoker();
}
public UpdateComponentSuspendableInvoker SetContainer(DataContainerReference Container)
{
    _args["Container"]=Container;
    return this;
}
public UpdateComponentSuspendableInvoker SetUpdateState(object UpdateState)
{
    _args["UpdateState"]=UpdateState;
    return this;
}
public void InvokeAndWait(IProtectedContext context)
{
    ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
}
public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
        return ((IQueryContext)context).InvokeAsync(Name,_args);
    }
        public static string Name="UpdateComponentSuspendable";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
