// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    /// <summary>Adds a property of experimental test data to those a curve fit is fitted to.</summary>
    [Command("AddCurveFittingTestData")]
    public class AddCurveFittingTestData : ICommand
    {
        [Parameter] public DataReference CurveFit;
        [Parameter] public DataReference TestData;

        public void Execute(IFullContext context)
        {
            var curveFit = (CurveFitDataObject)context.Project.GetDataObject(CurveFit);
            if (!curveFit.DependentPropertyColl.Contains(TestData))
                curveFit.DependentPropertyColl.Add(TestData);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference curveFit, DataReference testData)
        {
            context.InvokeAsync(new AddCurveFittingTestData { CurveFit = curveFit, TestData = testData }).Wait();
        }
    }
}
