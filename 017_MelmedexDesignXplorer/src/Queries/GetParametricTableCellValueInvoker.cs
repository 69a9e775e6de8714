using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetParametricTableCellValueInvoker
  {
    public static Output<string> InvokeAsync(IQueryContext context, DataReference ParametricTable, int RowIndex, int ColumnIndex)
    {
      var command = new GetParametricTableCellValueInvoker();
      command.SetParametricTable(ParametricTable);
      command.SetRowIndex(RowIndex);
      command.SetColumnIndex(ColumnIndex);
      var outputs = new Output<string>();
      command.SetCellValue(outputs);
      context.InvokeAsync(GetParametricTableCellValueInvoker.Name, command._args);
      return outputs;
    }

    public static string InvokeAndWait(IQueryContext context, DataReference ParametricTable, int RowIndex, int ColumnIndex)
    {
      var command = new GetParametricTableCellValueInvoker();
      command.SetParametricTable(ParametricTable);
      command.SetRowIndex(RowIndex);
      command.SetColumnIndex(ColumnIndex);
      var outputs = new Output<string>();
      command.SetCellValue(outputs);
      context.InvokeAsync(GetParametricTableCellValueInvoker.Name, command._args).Wait();
      return outputs.Get();
    }

    public static GetParametricTableCellValueInvoker Create()
    {
      return new GetParametricTableCellValueInvoker();
    }

    public GetParametricTableCellValueInvoker SetParametricTable(DataReference ParametricTable)
    {
      _args["ParametricTable"] = ParametricTable;
      return this;
    }

    public GetParametricTableCellValueInvoker SetRowIndex(int RowIndex)
    {
      _args["RowIndex"] = RowIndex;
      return this;
    }

    public GetParametricTableCellValueInvoker SetColumnIndex(int ColumnIndex)
    {
      _args["ColumnIndex"] = ColumnIndex;
      return this;
    }

    public GetParametricTableCellValueInvoker SetCellValue(Output<string> CellValue)
    {
      _args["CellValue"] = CellValue;
      return this;
    }

    public void InvokeAndWait(IQueryContext context)
    {
      context.InvokeAsync(GetParametricTableCellValueInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IQueryContext context)
    {
      return context.InvokeAsync(GetParametricTableCellValueInvoker.Name, _args);
    }

    ArgumentDictionary _args = new ArgumentDictionary();
    static public string Name = "GetParametricTableCellValue";
  }
}
