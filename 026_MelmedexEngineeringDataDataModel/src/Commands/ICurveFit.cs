// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melviren.ComponentSystem;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>A curve-fit engine: fits a property's coefficients to experimental test data.</summary>
    public interface ICurveFit
    {
        /// <summary>
        /// Whether the table's sheet can be fitted; gives the test-data properties it depends on, their
        /// types and definitions, and whether seed coefficients can be fixed.
        /// </summary>
        bool CanFitData(IProtectedContext commandContext, DataReference tableDataRef, DataReference sheetDataRef, out IListCpp dependencies,
            out IListCpp types, out IListCpp definitions, out bool canFixSeeds);

        /// <summary>Sets the form the engine fits: the sheet's name and its Definition qualifier.</summary>
        void AddFunction(ISheetInfo inputData, string functionName);

        /// <summary>Fills the chartable property with the curves of the coefficients of one row of the input table.</summary>
        void GetChartableData(string functionName, string unitSystem, ISheetInfo inputData, ISortedVariableTable row, ITabularData chartableData,
            double minXRange, double maxXRange, double minYRange, double maxYRange);

        /// <summary>Fills the chartable property with the curves of the input table at one temperature.</summary>
        void GetChartableData(string functionName, string unitSystem, ISheetInfo inputData, Quantity temperature, ITabularData chartableData,
            double minXRange, double maxXRange, double minYRange, double maxYRange);

        /// <summary>Fills the chartable property with the curves of a curve fit's coefficients at one temperature.</summary>
        void GetChartableData(string functionName, string unitSystem, ITabularData curveFitTabularData, ISheetInfo curveFitSheetInfo, Quantity temperature,
            ITabularData chartableData, double minXRange, double maxXRange, double minYRange, double maxYRange);

        /// <summary>Fits the curve fit's coefficients to the experimental sheets.</summary>
        void GetFittedData(string functionName, string unitSystem, ITabularData curveFitTabularData, ISheetInfo curveFitSheetInfo,
            System.Collections.Generic.List<ISheetInfo> experimentalData);
    }
}
