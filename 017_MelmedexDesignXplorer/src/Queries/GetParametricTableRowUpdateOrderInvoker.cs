using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetParametricTableRowUpdateOrderInvoker
  {
    public static Output<double> InvokeAsync(IQueryContext context, DataReference ParametricTable, int RowIndex)
    {
      var command = new GetParametricTableRowUpdateOrderInvoker();
      command.SetParametricTable(ParametricTable);
      command.SetRowIndex(RowIndex);
      var outputs = new Output<double>();
      command.SetUpdateOrder(outputs);
      context.InvokeAsync(GetParametricTableRowUpdateOrderInvoker.Name, command._args);
      return outputs;
    }

    public static double InvokeAndWait(IQueryContext context, DataReference ParametricTable, int RowIndex)
    {
      var command = new GetParametricTableRowUpdateOrderInvoker();
      command.SetParametricTable(ParametricTable);
      command.SetRowIndex(RowIndex);
      var outputs = new Output<double>();
      command.SetUpdateOrder(outputs);
      context.InvokeAsync(GetParametricTableRowUpdateOrderInvoker.Name, command._args).Wait();
      return outputs.Get();
    }

    public static GetParametricTableRowUpdateOrderInvoker Create()
    {
      return new GetParametricTableRowUpdateOrderInvoker();
    }

    public GetParametricTableRowUpdateOrderInvoker SetParametricTable(DataReference ParametricTable)
    {
      _args["ParametricTable"] = ParametricTable;
      return this;
    }

    public GetParametricTableRowUpdateOrderInvoker SetRowIndex(int RowIndex)
    {
      _args["RowIndex"] = RowIndex;
      return this;
    }

    public GetParametricTableRowUpdateOrderInvoker SetUpdateOrder(Output<double> UpdateOrder)
    {
      _args["UpdateOrder"] = UpdateOrder;
      return this;
    }

    public void InvokeAndWait(IQueryContext context)
    {
      context.InvokeAsync(GetParametricTableRowUpdateOrderInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IQueryContext context)
    {
      return context.InvokeAsync(GetParametricTableRowUpdateOrderInvoker.Name, _args);
    }

    ArgumentDictionary _args = new ArgumentDictionary();
    static public string Name = "GetParametricTableRowUpdateOrder";
  }
}
