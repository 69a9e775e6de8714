using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.Queries
{
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetPointInputParameterValuesInvoker
  {
    public static Output<ReadOnlyDictionary<DataReference, object>> InvokeAsync(IQueryContext context, DataReference Point, object ValueType)
    {
      var command = new GetPointInputParameterValuesInvoker();
      command.SetPoint(Point);
      command.SetValueType(ValueType);
      var outputs = new Output<ReadOnlyDictionary<DataReference, object>>();
      command.SetInputParameterValues(outputs);
      context.InvokeAsync(GetPointInputParameterValuesInvoker.Name, command._args);
      return outputs;
    }

    public static ReadOnlyDictionary<DataReference, object> InvokeAndWait(IQueryContext context, DataReference Point, object ValueType)
    {
      var command = new GetPointInputParameterValuesInvoker();
      command.SetPoint(Point);
      command.SetValueType(ValueType);
      var outputs = new Output<ReadOnlyDictionary<DataReference, object>>();
      command.SetInputParameterValues(outputs);
      context.InvokeAsync(GetPointInputParameterValuesInvoker.Name, command._args).Wait();
      return outputs.Get();
    }

    public static GetPointInputParameterValuesInvoker Create()
    {
      return new GetPointInputParameterValuesInvoker();
    }

    public GetPointInputParameterValuesInvoker SetPoint(DataReference Point)
    {
      _args["Point"] = Point;
      return this;
    }

    public GetPointInputParameterValuesInvoker SetValueType(object ValueType)
    {
      _args["ValueType"] = ValueType;
      return this;
    }

    public GetPointInputParameterValuesInvoker SetInputParameterValues(object InputParameterValues)
    {
      _args["InputParameterValues"] = InputParameterValues;
      return this;
    }

    public void InvokeAndWait(IQueryContext context)
    {
      context.InvokeAsync(GetPointInputParameterValuesInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IQueryContext context)
    {
      return context.InvokeAsync(GetPointInputParameterValuesInvoker.Name, _args);
    }

    ArgumentDictionary _args = new ArgumentDictionary();
    static public string Name = "GetPointInputParameterValues";
  }
}
