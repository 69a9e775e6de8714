/*
 * Finds a point of the given type by name in the evaluation container linked to a model, scanning
 * under a container read lock and returning its reference or null.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
  public abstract class GetPointBaseQuery
  {
    public DataReference DoExecute(IQueryContext context, DataReference model, string name, string pointType)
    {
      EvaluationContainer eContainer = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, model);

      // No evaluation container for the model gives null.
      if (eContainer != null)
      {
        using (context.ContainerReadLock(eContainer.ContainerReference))
        {
          foreach (DataReference point in context.Project.GetDataReferencesByType(eContainer.ContainerReference, pointType ))
          {
            // The name comparison is exact, and the first match in enumeration order is returned.
            if (point.Name == name)
            {
              return point;
            }
          }
        }
      }

      return null;
    }

    
  }


}
