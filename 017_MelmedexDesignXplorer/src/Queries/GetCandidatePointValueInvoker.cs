using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetCandidatePointValueInvoker
  {
    public static Output<object> InvokeAsync(IQueryContext context, DataReference Point, DataReference Parameter, object Source, object ValueType)
    {
      var command = new GetCandidatePointValueInvoker();
      command.SetPoint(Point);
      command.SetParameter(Parameter);
      command.SetSource(Source);
      command.SetValueType(ValueType);
      var outputs = new Output<object>();
      command.SetParameterValue(outputs);
      context.InvokeAsync(GetCandidatePointValueInvoker.Name, command._args);
      return outputs;
    }

    public static object InvokeAndWait(IQueryContext context, DataReference Point, DataReference Parameter, object Source, object ValueType)
    {
      var command = new GetCandidatePointValueInvoker();
      command.SetPoint(Point);
      command.SetParameter(Parameter);
      command.SetSource(Source);
      command.SetValueType(ValueType);
      var outputs = new Output<object>();
      command.SetParameterValue(outputs);
      context.InvokeAsync(GetCandidatePointValueInvoker.Name, command._args).Wait();
      return outputs.Get();
    }

    public static GetCandidatePointValueInvoker Create()
    {
      return new GetCandidatePointValueInvoker();
    }

    public GetCandidatePointValueInvoker SetPoint(DataReference Point)
    {
      _args["Point"] = Point;
      return this;
    }

    public GetCandidatePointValueInvoker SetParameter(DataReference Parameter)
    {
      _args["Parameter"] = Parameter;
      return this;
    }

    public GetCandidatePointValueInvoker SetSource(object Source)
    {
      _args["Source"] = Source;
      return this;
    }

    public GetCandidatePointValueInvoker SetValueType(object ValueType)
    {
      _args["ValueType"] = ValueType;
      return this;
    }

    public GetCandidatePointValueInvoker SetParameterValue(Output<object> ParameterValue)
    {
      _args["ParameterValue"] = ParameterValue;
      return this;
    }

    public void InvokeAndWait(IQueryContext context)
    {
      context.InvokeAsync(GetCandidatePointValueInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IQueryContext context)
    {
      return context.InvokeAsync(GetCandidatePointValueInvoker.Name, _args);
    }

    ArgumentDictionary _args = new ArgumentDictionary();
    static public string Name = "GetCandidatePointValue";
  }
}
