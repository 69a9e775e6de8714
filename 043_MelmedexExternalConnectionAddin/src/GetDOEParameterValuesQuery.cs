/*
 * Collects the design-point values of a parameter as strings. It takes the name of the first
 * parameter found on the referenced entity's "Value" property. It then scans every container whose
 * type contains "Evaluate" and, under a read lock, finds data references whose name starts with
 * the design-point prefix and ends in that name. Each match's list property is read and its items
 * are converted to strings.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Queries;


namespace Melmedex.ExternalConnectionAddin
{
    [Query("GetDOEParameterValues")]
    public partial class GetDOEParameterValuesQuery : IQuery
    {
        private const string DXEvaluateContTypeString = "Evaluate";
        private const string DXDataReferenceDPName = "DesignPointsParallel";
        private const string DXValuesPropertyName = "VariableData";
        [Parameter]
        public DataReference Parameter;
        
        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<List<string>> Values;

        public void Execute(IQueryContext context)
        {
            var output = new List<string>();
            var parameters = GetParametersForEntityPropertyQuery.InvokeAndWait(context, Parameter, "Value");
            if (parameters.Count > 0)
            {
                // Only the first parameter is used if the entity yields several.
                var paramName = parameters[0].Name;

			    var evaluateContainers = new List<DataContainerReference>();
                foreach (var container in context.Project.GetContainers())
                {
                    if (context.Project.GetContainerType(container).Contains(DXEvaluateContTypeString))
                        evaluateContainers.Add(container);
                }
                foreach (var evaluate in evaluateContainers)
                {
                    using (context.ContainerReadLock(evaluate))
                    {
                        foreach (var dataRef in context.Project.GetAllDataReferences(evaluate))
                        {
                            if (dataRef.Name.StartsWith(DXDataReferenceDPName))
                            {
                                // The name's last underscore segment is compared, so
                                // "DesignPointsParallel_P1" gives "P1".
                                var nameParameter = dataRef.Name.Split('_')[dataRef.Name.Split('_').Length - 1];
                                if( nameParameter == paramName )
                                {
                                    var property = context.Project.GetProperty(dataRef,DXValuesPropertyName);
                                    var values = (System.Collections.IList)property;
                                    foreach (var value in values)
                                    {
                                        output.Add(value.ToString());
                                    }
                                    // Stops at the first match within this container; later
                                    // containers are still scanned, so values from several
                                    // containers can be appended.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // The list is empty when no parameter or no matching reference is found.
            Values.Set(output);
        }
    }
}
