/*
 * Fluent builder for the GetState query. It stores the container, a State argument and a
 * DefaultState argument, and dispatches them by Name.
 */
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core.Queries
{
  public partial class GetStateInvoker
  {
    public static string 				        Name = "GetState";

    private ArgumentDictionary _args = new ArgumentDictionary();
    public static GetStateInvoker Create()
    {
      return new GetStateInvoker();
    }

    public GetStateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }



    /// <summary>
    /// State and DefaultState are both typed object and are stored as given under their parameter
    /// names.
    /// </summary>
    public GetStateInvoker SetState(object State)
    {
      _args["State"] = State;
      return this;
    }



    public GetStateInvoker SetDefaultState(object DefaultState)
    {
      _args["DefaultState"] = DefaultState;
      return this;
    }


    /// <summary>
    /// Blocks until the query completes; any outcome is seen only through the arguments passed in.
    /// </summary>
    public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
    {
      var result = context.InvokeAsync(Name, _args);
      result.Wait();
    }
    public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
    {
      return context.InvokeAsync(Name, _args);
    }
  }
}
