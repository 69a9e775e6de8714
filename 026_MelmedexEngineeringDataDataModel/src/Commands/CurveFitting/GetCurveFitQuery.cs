// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    /// <summary>The curve fit made for a property data table, or null.</summary>
    [Query("GetCurveFit")]
    public class GetCurveFitQuery : IQuery
    {
        [Parameter] public DataReference PropertyData;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> CurveFit;

        public void Execute(IQueryContext context)
        {
            CurveFitDataObject curveFit = context.Project.GetDataObject(PropertyData).Container.GetDataObjectsByType<CurveFitDataObject>()
                .FirstOrDefault(fit => PropertyData.Equals(DataModel.Addin.GetParentRelation(fit.GetDataReference())));
            Output.SetIfNotNull(CurveFit, curveFit == null ? null : curveFit.GetDataReference());
        }

        public static DataReference InvokeAndWait(DataReference propertyData)
        {
            var query = new GetCurveFitQuery { PropertyData = propertyData, CurveFit = new Output<DataReference>() };
            CurrentContext.AsQueryContext.InvokeAsync(query).Wait();
            return query.CurveFit.Get();
        }
    }
}
