using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities.Collections;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Queries
{
    /// <summary>
    /// This query determines if your component can consume data
    /// from the supplied source (upstream) cell template. 
    /// </summary>
    [Query]
    public class CanTransferGenericTransferDataQuery : IQuery
    {
        #region Inputs
        /// <summary>
        /// The upstream source component template.
        /// </summary>
        [Parameter(IsOptional = true)]
        public DataReference SourceComponentTemplate = null;

        /// <summary>
        /// The target (downstream) component template (our component template).
        /// </summary>
        [Parameter(IsOptional = true)]
        public DataReference TargetComponentTemplate = null;

        /// <summary>
        /// The transfer name.
        /// </summary>
        [Parameter(IsOptional = true)]
        public string TransferName = null;

        /// <summary>
        /// The upstream source system properties.
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary SourceSystemProperties;

        /// <summary>
        /// The downstream target system properties.
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary TargetSystemProperties;
        #endregion

        #region Output
        /// <summary>
        /// The types that the downstream target component can consume
        /// from the upstream source component.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> CanUseDataTypes;
        #endregion

        /// <summary>
        /// Execute the query.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            List<List<Dictionary<string, object>>> requiredInputTypesProperty = new List<List<Dictionary<string, object>>>();
            // Although marked optional, TargetComponentTemplate must be set here because its
            // Container is read before any check. The property is read under the container's read
            // lock.
            using (context.ContainerReadLock(TargetComponentTemplate.Container))
            {
                // The cast throws if the stored property has any other shape. A null result would
                // make the loop below throw.
                requiredInputTypesProperty = (List<List<Dictionary<string, object>>>)context.Project.GetProperty(TargetComponentTemplate, "RequiredInputTypes");
            }

            List<string> requiredInputTypes = new List<string>();
            foreach(List<Dictionary<string, object>> row in requiredInputTypesProperty)
            {
                foreach(Dictionary<string, object> column in row)
                {
                    // Cells without a "Type" entry are skipped.
                    if(column.ContainsKey("Type"))
                    {
                        // A non-string "Type" value makes this cast throw.
                        string type = (string)column["Type"];
                        // The same type may appear in several rows, so each one is collected once.
                        if(!requiredInputTypes.Contains(type))
                        {
                            requiredInputTypes.Add(type);
                        }
                    }
                }
            }

            List<string> outputTypes = new List<string>();
            // SourceComponentTemplate must also be set, and its container is locked separately
            // from the target's.
            using (context.ContainerReadLock(SourceComponentTemplate.Container))
            {
                // If the property is missing or not a dictionary, outputTypes stays empty and the
                // query returns an empty list, meaning nothing can be transferred.
                if (context.Project.GetProperty(SourceComponentTemplate, "OutputTypes") is ReadOnlyDictionary<string, object> outputTypesInfo)
                {
                    if(outputTypesInfo["OutputTypes"] is System.Collections.Generic.IEnumerable<IList<string>> outputTypesList)
                    {
                        outputTypes = new ComponentOutputTypeCollection(outputTypesList).All();
                    }
                }
            }

            // Keeps the source's output order and intersects it with the required types. For
            // example, required {A, B} and outputs [B, C, A] give [B, A]. Any repeats that All()
            // returns are kept.
            List<string> commonOutputTypes = new List<string>();
            foreach(string item in outputTypes)
            {
                if(requiredInputTypes.Contains(item))
                {
                    commonOutputTypes.Add(item);
                }
            }

            CanUseDataTypes.Set(commonOutputTypes);
        }
    }
}
