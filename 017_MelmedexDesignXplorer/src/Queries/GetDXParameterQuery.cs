/*
 * Finds a parameter by name in a model's container and returns it through the Parameter output. It
 * searches the container's inputs first, then its outputs, all under one read lock, and stops at
 * the first match. If nothing matches, it throws an ArgumentException.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.Commands;

namespace Melmedex.DesignXplorer.Queries
{
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "CorrelationModel", "GetParameter")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:RomBuilder", "RomBuilder", "GetParameter")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "GetParameter")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetParameter")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "GetParameter")]
  [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "SixSigmaModel", "GetParameter")]
  [Query("GetDXParameter", Namespace = "Parameters")]
  public class GetDXParameterQuery : IQuery
  {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static DataReference InvokeAndWait(IQueryContext context, DataReference Model, string Name)
        {
            return GetDXParameterInvoker.InvokeAndWait(context, Model, Name);
        }

    [Input]
    public DataReference Model;
    [Input]
    public String Name;
    [InAndOut]
    public Output<DataReference> Parameter;

    public void Execute(IQueryContext context)
    {
      // The read lock covers both loops, which is why the NoLock helpers are used; it is released
      // before the throw below.
      using (context.ContainerReadLock(Model.Container))
      {
        // inputs
        foreach (var p in Addin.GetInputsFromContainerNoLock(context, Model.Container))
        {
          // Names are compared with exact, case-sensitive string equality, and inputs are checked
          // before outputs, so an input wins when both share a name.
          if (p.Name == Name)
          {
            Output.SetIfNotNull(Parameter, p);
            // Returning right away means any later parameter with the same name is ignored.
            return;
          }
        }
        // outputs
        foreach (var p in Addin.GetOutputsFromContainerNoLock(context, Model.Container))
        {
          if (p.Name == Name)
          {
            Output.SetIfNotNull(Parameter, p);
            return;
          }
        }
      }
      throw new ArgumentException(Melmedex.Core.Locale.Message.Format("Parameter of name {0} not found in Model {1}.", Name, Model.Name));
    }
  }
}
