using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
  [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class GetPointStateInvoker
  {
    public static Output<UpdatableEntityState> InvokeAsync(IQueryContext context, DataReference Point, object Source)
    {
      var command = new GetPointStateInvoker();
      command.SetPoint(Point);
      command.SetSource(Source);
      var outputs = new Output<UpdatableEntityState>();
      command.SetState(outputs);
      context.InvokeAsync(GetPointStateInvoker.Name, command._args);
      return outputs;
    }

    public static UpdatableEntityState InvokeAndWait(IQueryContext context, DataReference Point, object Source)
    {
      var command = new GetPointStateInvoker();
      command.SetPoint(Point);
      command.SetSource(Source);
      var outputs = new Output<UpdatableEntityState>();
      command.SetState(outputs);
      context.InvokeAsync(GetPointStateInvoker.Name, command._args).Wait();
      return outputs.Get();
    }

    public static GetPointStateInvoker Create()
    {
      return new GetPointStateInvoker();
    }

    public GetPointStateInvoker SetPoint(DataReference Point)
    {
      _args["Point"] = Point;
      return this;
    }

    public GetPointStateInvoker SetSource(object Source)
    {
      _args["Source"] = Source;
      return this;
    }

    public GetPointStateInvoker SetState(object State)
    {
      _args["State"] = State;
      return this;
    }

    public void InvokeAndWait(IQueryContext context)
    {
      context.InvokeAsync(GetPointStateInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IQueryContext context)
    {
      return context.InvokeAsync(GetPointStateInvoker.Name, _args);
    }

    ArgumentDictionary _args = new ArgumentDictionary();
    static public string Name = "GetPointState";
  }
}
