using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AUTODYN.Commands
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
  public class CloneAnalysisInvoker
  {
    private ArgumentDictionary _args = new ArgumentDictionary();

    public static string Name = "CloneAnalysis";

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer)
    {
      var invoker = new CloneAnalysisInvoker();
      invoker.SetName(Name);
      invoker.SetContainer(Container);
      invoker.SetUpstreamContainerMap(UpstreamContainerMap);
      invoker.SetCreatedContainer(CreatedContainer);

      return context.InvokeAsync(CloneAnalysisInvoker.Name, invoker._args);
    }

    public static void InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, Output<DataContainerReference> CreatedContainer)
    {
      var invoker = new CloneAnalysisInvoker();
      invoker.SetName(Name);
      invoker.SetContainer(Container);
      invoker.SetUpstreamContainerMap(UpstreamContainerMap);
      invoker.SetCreatedContainer(CreatedContainer);

      context.InvokeAsync(CloneAnalysisInvoker.Name, invoker._args).Wait();
    }

    public static CloneAnalysisInvoker Create()
    {
      return new CloneAnalysisInvoker();
    }

    public CloneAnalysisInvoker SetName(string Name)
    {
      _args["Name"] = Name;
      return this;
    }
    public CloneAnalysisInvoker SetContainer(DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }
    public CloneAnalysisInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
    {
      _args["UpstreamContainerMap"] = UpstreamContainerMap;
      return this;
    }
    public CloneAnalysisInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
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
