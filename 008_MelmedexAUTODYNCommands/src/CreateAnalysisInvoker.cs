using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AUTODYN.Commands
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
  public class CreateAnalysisInvoker
  {
    private ArgumentDictionary _args = new ArgumentDictionary();

    public static string Name = "CreateAnalysis";

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
    {
      var invoker = new CreateAnalysisInvoker();
      invoker.SetName(Name);
      invoker.SetCreatedContainer(CreatedContainer);

      return context.InvokeAsync(CreateAnalysisInvoker.Name, invoker._args);
    }

    public static void InvokeAndWait(IProtectedContext context, string Name, Output<DataContainerReference> CreatedContainer)
    {
      var invoker = new CreateAnalysisInvoker();
      invoker.SetName(Name);
      invoker.SetCreatedContainer(CreatedContainer);

      context.InvokeAsync(CreateAnalysisInvoker.Name, invoker._args).Wait();
    }

    public static CreateAnalysisInvoker Create()
    {
      return new CreateAnalysisInvoker();
    }

    public CreateAnalysisInvoker SetName(string Name)
    {
      _args["Name"] = Name;
      return this;
    }
    public CreateAnalysisInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
    {
      _args["CreatedContainer"] = CreatedContainer;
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
