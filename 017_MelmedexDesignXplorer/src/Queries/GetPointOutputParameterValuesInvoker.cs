using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.Queries
{
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetPointOutputParameterValuesInvoker
  {
    public static Output<ReadOnlyDictionary<DataReference, object>> InvokeAsync(IQueryContext context, DataReference Point, object Source, object ValueType)
    {
      var command = new GetPointOutputParameterValuesInvoker();
      command.SetPoint(Point);
      command.SetSource(Source);
      command.SetValueType(ValueType);
      var outputs = new Output<ReadOnlyDictionary<DataReference, object>>();
      command.SetOutputParameterValues(outputs);
      context.InvokeAsync(GetPointOutputParameterValuesInvoker.Name, command._args);
      return outputs;
    }

    public static ReadOnlyDictionary<DataReference, object> InvokeAndWait(IQueryContext context, DataReference Point, object Source, object ValueType)
    {
      var command = new GetPointOutputParameterValuesInvoker();
      command.SetPoint(Point);
      command.SetSource(Source);
      command.SetValueType(ValueType);
      var outputs = new Output<ReadOnlyDictionary<DataReference, object>>();
      command.SetOutputParameterValues(outputs);
      context.InvokeAsync(GetPointOutputParameterValuesInvoker.Name, command._args).Wait();
      return outputs.Get();
    }

    public static GetPointOutputParameterValuesInvoker Create()
    {
      return new GetPointOutputParameterValuesInvoker();
    }

    public GetPointOutputParameterValuesInvoker SetPoint(DataReference Point)
    {
      _args["Point"] = Point;
      return this;
    }

    public GetPointOutputParameterValuesInvoker SetSource(object Source)
    {
      _args["Source"] = Source;
      return this;
    }

    public GetPointOutputParameterValuesInvoker SetValueType(object ValueType)
    {
      _args["ValueType"] = ValueType;
      return this;
    }

    public GetPointOutputParameterValuesInvoker SetOutputParameterValues(object OutputParameterValues)
    {
      _args["OutputParameterValues"] = OutputParameterValues;
      return this;
    }

    public void InvokeAndWait(IQueryContext context)
    {
      context.InvokeAsync(GetPointOutputParameterValuesInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IQueryContext context)
    {
      return context.InvokeAsync(GetPointOutputParameterValuesInvoker.Name, _args);
    }

    ArgumentDictionary _args = new ArgumentDictionary();
    static public string Name = "GetPointOutputParameterValues";
  }
}
