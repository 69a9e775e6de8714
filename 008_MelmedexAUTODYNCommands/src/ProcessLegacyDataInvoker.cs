using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AUTODYN.Commands
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
  public class ProcessLegacyDataInvoker
  {
    private ArgumentDictionary _args = new ArgumentDictionary();

    public static string Name = "ProcessLegacyData";

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference container, string parentFile)
    {
      var invoker = new ProcessLegacyDataInvoker();
      invoker.Setcontainer(container);
      invoker.SetparentFile(parentFile);

      return context.InvokeAsync(Name, invoker._args);
    }

    public static void InvokeAndWait(IProtectedContext context, DataContainerReference container, string parentFile)
    {
      var invoker = new ProcessLegacyDataInvoker();
      invoker.Setcontainer(container);
      invoker.SetparentFile(parentFile);

      context.InvokeAsync(Name, invoker._args).Wait();
    }

    public static ProcessLegacyDataInvoker Create()
    {
      return new ProcessLegacyDataInvoker();
    }

    public ProcessLegacyDataInvoker Setcontainer(DataContainerReference container)
    {
      _args["container"] = container;
      return this;
    }
    public ProcessLegacyDataInvoker SetparentFile(string parentFile)
    {
      _args["parentFile"] = parentFile;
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
