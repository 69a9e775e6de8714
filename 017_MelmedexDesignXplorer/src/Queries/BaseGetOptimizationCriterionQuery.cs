/*
 * Finds the OptimizationCriterion object that matches a parameter. It scans the parameter's
 * container for children of that type under a read lock, returns the first whose name equals the
 * parameter's name, and throws ArgumentException if none matches.
 */
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using System;

namespace Melmedex.DesignXplorer.Queries
{
   public abstract class BaseGetOptimizationCriterionQuery : IQuery
   {
      [Parameter]
      public DataReference Parameter;

      [Parameter(IsReturnValue = true, ReturnValueVariableName = "optimizationCriterion")]
      public Output<DataReference> OptimizationCriterion;

      public void Execute(IQueryContext context)
      {
         // Lock the container while fetching children
         using (((IReadLockContainer)context).ContainerReadLock(Parameter.Container))
         {
            foreach (DataReference child in (context as IExecutionContext).Project.GetDataReferencesByType(Parameter.Container, "OptimizationCriterion"))
            {
               // The match is by name only, so the first same-named child in enumeration order
               // wins.
               if (child.Name == this.Parameter.Name)
               {
                  OptimizationCriterion.SetIfNotNull(child);
                  return;
               }
            }
         }
         throw new ArgumentException(Message.Format("OptimizationCriterion of Parameter {0} not found.", Parameter.Name));
      }
   }
}
