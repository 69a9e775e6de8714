// Missing from the first commit (the EngineeringData command assembly): the curve-fit commands the GUI add-in (031)
// runs from a property's context menu, written from its calls; the fit itself is the registered engine's.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    /// <summary>Fits a curve fit's coefficients to its test data with the engine registered for its source data.</summary>
    [Command("SolveCurveFitting")]
    public class SolveCurveFitting : ICommand
    {
        [Parameter] public DataReference CurveFit;

        public void Execute(IFullContext context)
        {
            var curveFit = (CurveFitDataObject)context.Project.GetDataObject(CurveFit);
            CurveFitRegistry registry = CurveFitManager.Instance.GetRegisteredCurveFitter(CurveFitManager.Instance.GetSourceDataFromCurveFit(CurveFit));
            IMaterialProperty fitted = context.Project.TryBind<IMaterialProperty>(curveFit.CurveFitData);
            List<ISheetInfo> testData = curveFit.DependentPropertyColl.Select(d => FirstSheet(context.Project.TryBind<ITabularData>(d)))
                .Where(sheet => sheet != null).ToList();
            ISheetInfo fittedSheet = FirstSheet(fitted);
            if (registry != null && fittedSheet != null)
                registry.Option.CurveFit.GetFittedData(string.Empty, curveFit.UnitSystemWhenSolved, fitted, fittedSheet, testData);
        }

        private static ISheetInfo FirstSheet(ITabularData data)
        {
            ISheetInfoIter sheets = data == null ? null : data.GetSheetInfoIter();
            return sheets != null && sheets.MoveNext() ? sheets.Current : null;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference curveFit)
        {
            context.InvokeAsync(new SolveCurveFitting { CurveFit = curveFit }).Wait();
        }
    }

    /// <summary>Copies a curve fit's coefficients into a property of the material.</summary>
    [Command("CopyCurveFittingCoefficients")]
    public class CopyCurveFittingCoefficients : ICommand
    {
        [Parameter] public DataReference CurveFit;
        [Parameter] public DataReference Property;

        public void Execute(IFullContext context)
        {
            var curveFit = (CurveFitDataObject)context.Project.GetDataObject(CurveFit);
            context.Project.TryBind<IMaterialProperty>(Property).Clone(context.Project.TryBind<IMaterialProperty>(curveFit.CurveFitData));
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference curveFit, DataReference property)
        {
            context.InvokeAsync(new CopyCurveFittingCoefficients { CurveFit = curveFit, Property = property }).Wait();
        }
    }

    /// <summary>Takes a property of test data out of those a curve fit is fitted to.</summary>
    [Command("RemoveCurveFittingTestData")]
    public class RemoveCurveFittingTestData : ICommand
    {
        [Parameter] public DataReference CurveFit;
        [Parameter] public DataReference TestData;

        public void Execute(IFullContext context)
        {
            ((CurveFitDataObject)context.Project.GetDataObject(CurveFit)).DependentPropertyColl.Remove(TestData);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference curveFit, DataReference testData)
        {
            context.InvokeAsync(new RemoveCurveFittingTestData { CurveFit = curveFit, TestData = testData }).Wait();
        }
    }
}
