using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Queries
{
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetPropertyDataCellInvoker
  {
    public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
    {
      var command = new GetPropertyDataCellInvoker();
      command.SetContainer(Container);
      command.SetPropertiesEntity(PropertiesEntity);
      return context.InvokeAsync(GetPropertyDataCellInvoker.Name, command._args);
    }

    public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
    {
      var command = new GetPropertyDataCellInvoker();
      command.SetContainer(Container);
      command.SetPropertiesEntity(PropertiesEntity);
      context.InvokeAsync(GetPropertyDataCellInvoker.Name, command._args).Wait();
    }

    public static GetPropertyDataCellInvoker Create()
    {
      return new GetPropertyDataCellInvoker();
    }

    public GetPropertyDataCellInvoker SetContainer(DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }

    public GetPropertyDataCellInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity)
    {
      _args["PropertiesEntity"] = PropertiesEntity;
      return this;
    }

    public void InvokeAndWait(IQueryContext context)
    {
      context.InvokeAsync(GetPropertyDataCellInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IQueryContext context)
    {
      return context.InvokeAsync(GetPropertyDataCellInvoker.Name, _args);
    }

    ArgumentDictionary _args = new ArgumentDictionary();
    static public string Name = "GetPropertyDataCell";
  }
}
