using System.Xml.Serialization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.Foundation.Commands
{
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class CleanContainerInvoker
  {
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
    {
      CleanContainerInvoker invoker = new CleanContainerInvoker();
      invoker.SetContainer(Container);
      return context.InvokeAsync(Name, invoker._args);
    }
    
    public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
    {
      CleanContainerInvoker invoker = new CleanContainerInvoker();
      invoker.SetContainer(Container);
      context.InvokeAsync(Name, invoker._args).Wait();
    }

    public static CleanContainerInvoker Create()
    {
      return new CleanContainerInvoker();
    }

    public static string Name = "CleanContainer";
    
    private ArgumentDictionary _args = new ArgumentDictionary();

    public CleanContainerInvoker SetContainer(DataContainerReference Container)
    {
      this._args[ "Container" ] = Container;
      return this;
    }
    
    public void InvokeAndWait(IProtectedContext context)
    {
      context.InvokeAsync(Name, this._args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return context.InvokeAsync(Name, this._args);
      
    }
  }
}
