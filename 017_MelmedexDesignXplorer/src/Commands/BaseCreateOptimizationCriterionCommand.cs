/*
 * Looks up an optimization criterion already in the parameter's container, matched by name, and
 * stamps it with the next timestamp from the container's parametric context. It then returns that
 * criterion as the command output. The read lock covers only the lookup, and the write lock covers
 * only the property update. If no criterion can be stamped, it throws an ArgumentException.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.SessionManager;
using System;
using System.Collections.ObjectModel;
using Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.Commands
{
    public abstract class BaseCreateOptimizationCriterionCommand : ICommand
    {
        /// <melmedex>
        /// <summary>
        /// The output parameter used to define an Optimization Criterion.
        /// </summary>
        /// </melmedex>
        [Parameter]
        public DataReference Parameter;

        /// <melmedex>
        /// <summary>
        /// The created entity.
        /// </summary>
        /// </melmedex>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "optimizationCriterion")]
        public Output<DataReference> CreatedOptimizationCriterion;

        public void Execute(IFullContext context)
        {
            ReadOnlyCollection<DataReference> optimizationCriterionReference;
            using (context.ContainerReadLock(Parameter.Container))
                optimizationCriterionReference = context.Project.GetDataReferencesByType(Parameter.Container, "OptimizationCriterion");

            foreach (DataReference optimizationCriterion in optimizationCriterionReference)
            {
                // Matches on Name only. The first matching criterion whose parametric context
                // binds is the one stamped.
                if (optimizationCriterion.Name == Parameter.Name)
                {
                    DataReference sourceRef = Addin.GetSourceEntity(context, Parameter.Container, "ParametricContext");
                    IDXContext parametricContext = context.Project.TryBind<IDXContext>(sourceRef);
                    
                    // If binding yields null, the loop moves on to later criteria rather than
                    // failing at once.
                    if (parametricContext != null)
                    {
                        long counter = parametricContext.NextTimeStamp();
                        using (context.ContainerWriteLock(Parameter.Container))
                            context.Project.SetProperty(optimizationCriterion, "CreationTimeStamp", (object)counter);

                        Output.SetIfNotNull(CreatedOptimizationCriterion, optimizationCriterion);
                        return;
                    }
                }
            }
            
            // Reached when no criterion name matches, or when no matching criterion had a bound
            // parametric context.
            throw new ArgumentException(Message.Format("OptimizationCriterion of Parameter {0} can't be created.", Parameter.Name));
        }
    }
}
