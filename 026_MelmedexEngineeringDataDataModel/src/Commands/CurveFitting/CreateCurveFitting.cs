// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    /// <summary>Makes a curve fit for a property data table: its table of the fitted type holds the coefficients, with
    /// the columns the curve-fit engine (022) reads and writes, and the GUI (031) shows (SolveCurveFitting adds the rows).</summary>
    [Command("CreateCurveFitting")]
    public class CreateCurveFitting : ICommand
    {
        public static readonly string[] Columns = { "Temperature", "Coefficent Name", "Quantity Type", "Seed Value", "Fix Seed Value", "Calculated Value", "Calculated Unit" };

        [Parameter] public DataReference PropertyData;
        [Parameter] public string TypeName;
        [Parameter(IsOptional = true)] public string Definition;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> CurveFit;

        public void Execute(IFullContext context)
        {
            DataObjectContainer container = context.Project.GetDataObject(PropertyData).Container;
            var fitted = new FilterTabularData { Name = TypeName };
            ISheet sheet = fitted.AddSheet(TypeName, QualifierCollHelper.CreateQualifierColl(Definition ?? "", "").Iterator);
            foreach (string column in Columns)
                sheet.AddVariable(column, null);
            var fittedData = new CurveFitDataDataObject(fitted, TypeName, container);
            var curveFit = new CurveFitDataObject(fittedData.GetDataReference(), fitted, container);
            DataModel.Addin.AddParentRelation(curveFit.GetDataReference(), PropertyData);
            CurveFitRegistry registry = CurveFitManager.Instance.GetRegisteredCurveFitter(PropertyData);
            if (registry != null) registry.CurveFittedDataReference = curveFit.GetDataReference();
            Output.SetIfNotNull(CurveFit, curveFit.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference propertyData, string typeName, string definition)
        {
            var command = new CreateCurveFitting { PropertyData = propertyData, TypeName = typeName, Definition = definition, CurveFit = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.CurveFit.Get();
        }
    }
}
