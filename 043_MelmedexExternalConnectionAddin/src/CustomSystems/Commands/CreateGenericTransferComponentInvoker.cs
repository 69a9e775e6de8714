using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands
{
/// <summary>
/// This class runs the CreateGenericTransferComponent command.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class CreateGenericTransferComponentInvoker
{
  // Name of the command this class runs.
  public static string Name = "CreateGenericTransferComponent";

  public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
  {
    CreateGenericTransferComponentInvoker invoker = new CreateGenericTransferComponentInvoker();
    invoker.SetName(Name);
    invoker.SetFromTemplate(FromTemplate);
    invoker.SetCreatedContainer(CreatedContainer);

    return context.InvokeAsync(CreateGenericTransferComponentInvoker.Name, invoker._args);
  }

  public static void InvokeAndWait(IProtectedContext context, string Name, DataReference FromTemplate, Output<DataContainerReference> CreatedContainer)
  {
    CreateGenericTransferComponentInvoker invoker = new CreateGenericTransferComponentInvoker();
    invoker.SetName(Name);
    invoker.SetFromTemplate(FromTemplate);
    invoker.SetCreatedContainer(CreatedContainer);

    context.InvokeAsync(CreateGenericTransferComponentInvoker.Name, invoker._args).Wait();
  }


  public static CreateGenericTransferComponentInvoker Create()
  {
    return new CreateGenericTransferComponentInvoker();
  }

  public CreateGenericTransferComponentInvoker SetName(string Name)
  {
    _args["Name"] = Name;
    return this;
  }


  public CreateGenericTransferComponentInvoker SetFromTemplate(DataReference FromTemplate)
  {
    _args["FromTemplate"] = FromTemplate;
    return this;
  }


  public CreateGenericTransferComponentInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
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

  private ArgumentDictionary _args = new ArgumentDictionary();
}

} // namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands
