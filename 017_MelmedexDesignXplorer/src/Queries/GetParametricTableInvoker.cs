using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetParametricTableInvoker
  {
    public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Model, string Name)
    {
      var command = new GetParametricTableInvoker();
      command.SetModel(Model);
      command.SetName(Name);
      var outputs = new Output<DataReference>();
      command.SetParametricTable(outputs);
      context.InvokeAsync(GetParametricTableInvoker.Name, command._args);
      return outputs;
    }

    public static DataReference InvokeAndWait(IQueryContext context, DataReference Model, string Name)
    {
      var command = new GetParametricTableInvoker();
      command.SetModel(Model);
      command.SetName(Name);
      var outputs = new Output<DataReference>();
      command.SetParametricTable(outputs);
      context.InvokeAsync(GetParametricTableInvoker.Name, command._args).Wait();
      return outputs.Get();
    }

    public static GetParametricTableInvoker Create()
    {
      return new GetParametricTableInvoker();
    }

    public GetParametricTableInvoker SetModel(DataReference Model)
    {
      _args["Model"] = Model;
      return this;
    }

    public GetParametricTableInvoker SetName(string Name)
    {
      _args["Name"] = Name;
      return this;
    }

    public GetParametricTableInvoker SetParametricTable(Output<DataReference> ParametricTable)
    {
      _args["ParametricTable"] = ParametricTable;
      return this;
    }

    public void InvokeAndWait(IQueryContext context)
    {
      context.InvokeAsync(GetParametricTableInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IQueryContext context)
    {
      return context.InvokeAsync(GetParametricTableInvoker.Name, _args);
    }

    ArgumentDictionary _args = new ArgumentDictionary();
    static public string Name = "GetParametricTable";
  }
}
