/*
 * Fluent builder for the GetSystemType query. The Output given to SetPropertiesEntities receives
 * the DataReferenceSet that GetSystemType.Execute builds.
 */
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Meshing.Core.Queries
{
  public partial class GetSystemTypeInvoker
  {
    public static string 				        Name = "GetSystemType";

    private ArgumentDictionary _args = new ArgumentDictionary();
    public static GetSystemTypeInvoker Create()
    {
      return new GetSystemTypeInvoker();
    }

    public GetSystemTypeInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }



    public GetSystemTypeInvoker SetPropertiesEntities(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> PropertiesEntities)
    {
      _args["PropertiesEntities"] = PropertiesEntities;
      return this;
    }


    /// <summary>
    /// Blocks until the query finishes; the set is then read from the Output, because this method
    /// returns nothing.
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
