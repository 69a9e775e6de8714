/*
 * Fluent builder for the GetEnvironmentVariablesForRsmDpUpdate query. It collects the container
 * and an environment argument in _args and dispatches them by Name, either blocking or returning
 * the pending result.
 */
using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core.Queries
{
  public partial class GetEnvironmentVariablesForRsmDpUpdateInvoker
  {
    public static string 				        Name = "GetEnvironmentVariablesForRsmDpUpdate";

    private ArgumentDictionary _args = new ArgumentDictionary();
    public static GetEnvironmentVariablesForRsmDpUpdateInvoker Create()
    {
      return new GetEnvironmentVariablesForRsmDpUpdateInvoker();
    }

    public GetEnvironmentVariablesForRsmDpUpdateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }



    /// <summary>
    /// Environment is typed object and stored as given. Inside this method the parameter hides
    /// System.Environment.
    /// </summary>
    public GetEnvironmentVariablesForRsmDpUpdateInvoker SetEnvironment(object Environment)
    {
      _args["Environment"] = Environment;
      return this;
    }


    public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
    {
      var result = context.InvokeAsync(Name, _args);
      result.Wait();
    }
    /// <summary>
    /// Returns at once; wait on the result before reading anything the query filled in.
    /// </summary>
    public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
    {
      return context.InvokeAsync(Name, _args);
    }
  }
}
