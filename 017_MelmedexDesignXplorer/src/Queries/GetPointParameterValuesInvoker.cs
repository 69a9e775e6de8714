using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.Queries
{
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetPointParameterValuesInvoker
  {
    public static Output<ReadOnlyDictionary<DataReference, object>> InvokeAsync(IQueryContext context, DataReference Point, object Source, object ValueType)
    {
      var command = new GetPointParameterValuesInvoker();
      command.SetPoint(Point);
      command.SetSource(Source);
      command.SetValueType(ValueType);
      var outputs = new Output<ReadOnlyDictionary<DataReference, object>>();
      command.SetParameterValues(outputs);
      context.InvokeAsync(GetPointParameterValuesInvoker.Name, command._args);
      return outputs;
    }

    public static ReadOnlyDictionary<DataReference, object> InvokeAndWait(IQueryContext context, DataReference Point, object Source, object ValueType)
    {
      var command = new GetPointParameterValuesInvoker();
      command.SetPoint(Point);
      command.SetSource(Source);
      command.SetValueType(ValueType);
      var outputs = new Output<ReadOnlyDictionary<DataReference, object>>();
      command.SetParameterValues(outputs);
      context.InvokeAsync(GetPointParameterValuesInvoker.Name, command._args).Wait();
      return outputs.Get();
    }

    public static GetPointParameterValuesInvoker Create()
    {
      return new GetPointParameterValuesInvoker();
    }

    public GetPointParameterValuesInvoker SetPoint(DataReference Point)
    {
      _args["Point"] = Point;
      return this;
    }

    public GetPointParameterValuesInvoker SetSource(object Source)
    {
      _args["Source"] = Source;
      return this;
    }

    public GetPointParameterValuesInvoker SetValueType(object ValueType)
    {
      _args["ValueType"] = ValueType;
      return this;
    }

    public GetPointParameterValuesInvoker SetParameterValues(object ParameterValues)
    {
      _args["ParameterValues"] = ParameterValues;
      return this;
    }

    public void InvokeAndWait(IQueryContext context)
    {
      context.InvokeAsync(GetPointParameterValuesInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IQueryContext context)
    {
      return context.InvokeAsync(GetPointParameterValuesInvoker.Name, _args);
    }

    ArgumentDictionary _args = new ArgumentDictionary();
    static public string Name = "GetPointParameterValues";
  }
}
