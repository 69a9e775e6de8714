using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetParametricTableRowValuesInvoker
  {
    public static Output<List<string>> InvokeAsync(IQueryContext context, DataReference ParametricTable, int RowIndex)
    {
      var command = new GetParametricTableRowValuesInvoker();
      command.SetParametricTable(ParametricTable);
      command.SetRowIndex(RowIndex);
      var outputs = new Output<List<string>>();
      command.SetRowValues(outputs);
      context.InvokeAsync(GetParametricTableRowValuesInvoker.Name, command._args);
      return outputs;
    }

    public static List<string> InvokeAndWait(IQueryContext context, DataReference ParametricTable, int RowIndex)
    {
      var command = new GetParametricTableRowValuesInvoker();
      command.SetParametricTable(ParametricTable);
      command.SetRowIndex(RowIndex);
      var outputs = new Output<List<string>>();
      command.SetRowValues(outputs);
      context.InvokeAsync(GetParametricTableRowValuesInvoker.Name, command._args).Wait();
      return outputs.Get();
    }

    public static GetParametricTableRowValuesInvoker Create()
    {
      return new GetParametricTableRowValuesInvoker();
    }

    public GetParametricTableRowValuesInvoker SetParametricTable(DataReference ParametricTable)
    {
      _args["ParametricTable"] = ParametricTable;
      return this;
    }

    public GetParametricTableRowValuesInvoker SetRowIndex(int RowIndex)
    {
      _args["RowIndex"] = RowIndex;
      return this;
    }

    public GetParametricTableRowValuesInvoker SetRowValues(Output<List<string>> RowValues)
    {
      _args["RowValues"] = RowValues;
      return this;
    }

    public void InvokeAndWait(IQueryContext context)
    {
      context.InvokeAsync(GetParametricTableRowValuesInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IQueryContext context)
    {
      return context.InvokeAsync(GetParametricTableRowValuesInvoker.Name, _args);
    }

    ArgumentDictionary _args = new ArgumentDictionary();
    static public string Name = "GetParametricTableRowValues";
  }
}
