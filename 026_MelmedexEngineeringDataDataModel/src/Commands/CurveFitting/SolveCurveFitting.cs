// Missing from the first commit (the EngineeringData command assembly): the curve-fit commands the GUI add-in (031)
// runs from a property's context menu, written from its calls; the fit itself is the registered engine's.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;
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
            DataReference source = CurveFitManager.Instance.GetSourceDataFromCurveFit(CurveFit);
            CurveFitRegistry registry = CurveFitManager.Instance.GetRegisteredCurveFitter(source);
            var fitted = context.Project.TryBind<ITabularData>(curveFit.CurveFitData) as ITabularDataWrite;
            List<ISheetInfo> testData = curveFit.DependentPropertyColl.Select(d => FirstSheet(context.Project.TryBind<ITabularData>(d)))
                .Where(sheet => sheet != null).ToList();
            ISheetInfo fittedSheet = FirstSheet(fitted);
            if (registry == null || fittedSheet == null)
                return;
            // A block of rows at each temperature of the test data, as the engine reads it: a row for each coefficient
            // (the fitted data's dependent variables, in the engine's order) and one for the residual.
            IVariableDataIter known = TabularDataHelper.GetVariableDataIter(fitted, fittedSheet, "Temperature", null);
            var temperatures = new List<string>();
            while (known.MoveNext()) temperatures.Add(known.GetAsString());
            IVariableTable coefficients = context.Project.TryBind<IVariableTable>(source);
            foreach (IVariableTable test in testData.OfType<IVariableTable>())
            {
                IDataVariable temperature = test.GetVariableByType("Temperature");
                for (uint row = 0; temperature != null && row < test.RowsCount; row++)
                {
                    string t = temperature.GetConvertedDatum(row, curveFit.UnitSystemWhenSolved, true).Value.ToString("R", CultureInfo.InvariantCulture);
                    if (temperatures.Contains(t)) continue;
                    temperatures.Add(t);
                    for (int i = 0; i <= coefficients.Dependents.Count; i++)
                    {
                        IDataVariable coefficient = i < coefficients.Dependents.Count ? coefficients.Dependents.Get(i) : null;
                        AddRow(fitted, fittedSheet, t, coefficient == null ? "Residual" : coefficient.TypeName, coefficient == null ? "" : coefficient.QuantityType,
                            Undefined.ToString("R", CultureInfo.InvariantCulture), "False");
                    }
                }
            }
            registry.Option.CurveFit.AddFunction(fittedSheet, string.Empty);
            registry.Option.CurveFit.GetFittedData(string.Empty, curveFit.UnitSystemWhenSolved, fitted, fittedSheet, testData);
        }

        /// <summary>The value of a cell left empty (a seed the engine chooses).</summary>
        private const double Undefined = 7.888609052210118e-31;

        /// <summary>Appends a row to the sheet with the values of its first columns.</summary>
        private static void AddRow(ITabularDataWrite data, ISheetInfo sheet, params string[] values)
        {
            data.GetSheet(sheet).AddRow(-1);
            int row = TabularDataHelper.GetVariableSize(TabularDataHelper.GetVariableDataIter(data, sheet, CreateCurveFitting.Columns[0], null)) - 1;
            for (int c = 0; c < values.Length; c++)
                TabularDataHelper.GetVariable(data, sheet, CreateCurveFitting.Columns[c], null).SetStringData((uint)row, values[c]);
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

    /// <summary>Copies a curve fit's calculated coefficients into the property data it was fitted for (031 hands that
    /// table): each temperature's block of the fit into a row of the table, a coefficient into its dependent variable.</summary>
    [Command("CopyCurveFittingCoefficients")]
    public class CopyCurveFittingCoefficients : ICommand
    {
        [Parameter] public DataReference CurveFit;
        [Parameter] public DataReference Property;

        public void Execute(IFullContext context)
        {
            var curveFit = (CurveFitDataObject)context.Project.GetDataObject(CurveFit);
            ITabularData fitted = context.Project.TryBind<ITabularData>(curveFit.CurveFitData);
            IVariableTable table = context.Project.TryBind<IVariableTable>(Property);
            IVariableDataIter values = TabularDataHelper.GetVariableDataIter(fitted, TabularDataHelper.GetSheetInfo(fitted, string.Empty, null), "Calculated Value", null);
            int size = table.Dependents.Count + 1;
            for (int i = 0; values.MoveNext(); i++)
            {
                if (i % size == size - 1 || values.IsUndefinedValue()) continue;
                if (table.RowsCount <= i / size) table.AddRows(1);
                table.Dependents.Get(i % size).SetDoubleData((uint)(i / size), values.GetAsDouble());
            }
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
