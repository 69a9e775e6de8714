using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AUTODYN.Commands
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
  public class CleanAnalysisInvoker
  {
    private ArgumentDictionary _args = new ArgumentDictionary();

    public static string Name = "CleanAnalysis";

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
    {
      var invoker = new CleanAnalysisInvoker();
      invoker.SetContainer(Container);

      return context.InvokeAsync(Name, invoker._args);
    }

    public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
    {
      var invoker = new CleanAnalysisInvoker();
      invoker.SetContainer(Container);

      context.InvokeAsync(Name, invoker._args).Wait();
    }

    public static CleanAnalysisInvoker Create()
    {
      return new CleanAnalysisInvoker();
    }

    public CleanAnalysisInvoker SetContainer(DataContainerReference Container)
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
