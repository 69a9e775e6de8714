using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.Queries
{
        /// <summary>
        /// <para> Get the DataReference of a CustomObjectiveProperties entity associated with an Optimization Criterion. </para>
 /// <para>An exception is thrown if the entity is not found. </para> 
 /// <para><example>The following example shows how the user can get a CustomObjectiveProperties.<code>
/// system1 = GetSystem(Name=&quot;DOP&quot;)
/// optimization1 = system1.GetContainer(ComponentName=&quot;Optimization&quot;)
/// optimizationModel1 = optimization1.GetModel()
/// outputParameter1 = optimizationModel1.GetParameter(Name=&quot;P4&quot;)
/// optimizationCriterion1 = outputParameter1.CreateOptimizationCriterion()
/// customObjectiveDefinition1 = optimizationCriterion1.GetCustomObjectiveDefinition(ExtensionName=&quot;CommonObjectiveDefinition@PythonOptimizer&quot;)
/// customObjectiveDefinition1.RelativeObjectiveWeight = 0.9
/// </code></example></para>
        /// </summary>
        [Query("GetCustomObjectiveDefinition", Namespace="Parameters", Exposure = ExposureLevel.Advanced)]
        [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationCriterion", "GetCustomObjectiveDefinition")]
        public class GetCustomObjectiveDefinitionQuery : IQuery
        {
        /// <summary>
        /// Parameter.
        /// </summary>
        [Parameter]
        public DataReference OptimizationCriterion;
        
        /// <summary>
        /// Extension's Name.
        /// </summary>
        [Parameter]
        public string ExtensionName;
        
        /// <summary>
        /// The DataReference of the CustomObjectiveProperties.
        /// </summary>
        [Parameter(IsReturnValue=true, ReturnValueVariableName="customObjectiveDefinition")]
        public Output<DataReference> CustomObjectiveDefinition;
        
        /// <summary>
        /// Execute the query
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            List<DataReference> objectiveDefinitionList;
            // Only the property read runs under the container read lock; the list is walked after
            // the lock is released, so each entry is bound outside it.
            using (context.ContainerReadLock(OptimizationCriterion.Container))
            {
                // The cast assumes the property holds a List<DataReference>; any other type makes
                // the cast throw InvalidCastException.
                objectiveDefinitionList =
                    (List<DataReference>)context.Project.GetProperty(OptimizationCriterion,
                        "CustomObjectiveDefinitionList");
            }

            // The first definition whose extension name matches wins; later duplicates with the
            // same name are never returned.
            foreach (DataReference ob in objectiveDefinitionList)
            {

                var ET = context.Project.TryBind<Melmedex.DesignXplorer.DataModel.CustomObjectivePropertiesDataObject>(ob);

                // The match is an exact, case-sensitive string comparison against the full
                // extension object name.
                if (ET.ExtensionObjectFullName == ExtensionName)
                {
                    // Returning here means the exception below is reached only when no entry
                    // matched, including when the list is empty.
                    Output.SetIfNotNull(CustomObjectiveDefinition, ob);
                    return;
                }
            }

            // The message names both the requested extension and the criterion so the failing
            // lookup can be traced from a script.
            throw new ArgumentException(
                Message.Format(
                    "Custom Objective Definition {0} not found in Optimization Criterion {1}.",
                    ExtensionName, OptimizationCriterion.Name));
    }
    }
}
