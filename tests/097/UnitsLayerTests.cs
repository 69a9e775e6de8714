/*
 * Tests UnitsLayer, which converts values from the editor's current unit system to the consistent
 * system the solver is written in. A recording IWBUnitSystem scales every value by 1000 and logs
 * each call. Api installs it under the "ds" key of a new MechanicalDataModel, inside an App
 * object, and wraps that model in a MechanicalExtensionAPI. The tests then check the conversion
 * target, shell offsets, the mapping of system types, a quantity name and a chart's scope.
 */
using System.Collections.Generic;
using MechanicalTools;
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Common.Interop.DSObjectTypes;
using Melmedex.Common.Interop.DSWBApplet;
using Melmedex.Common.Interop.WBUnitTypes;
using Melmedex.Common.Interop.WBUtils;
using Xunit;

namespace Melmedex.Tests.P097
{
    /// <summary>
    /// 097's unit layer: a value in the editor's current unit system goes to the consistent system the
    /// solver is written in, through the editor's own conversion.
    /// </summary>
    public class UnitsLayerTests
    {
        /// <summary>The editor's unit system: records each conversion it is asked for and scales by 1000.</summary>
        private class UnitSystem : IWBUnitSystem
        {
            /// <summary>
            /// One entry per call: value, category and target system, in that order; the tests
            /// check the count and the target at index 2.
            /// </summary>
            public readonly List<object[]> Conversions = new List<object[]>();

            public dynamic Type { get; set; }

            public dynamic ConvertTo(object value, object category, object target)
            {
                Conversions.Add(new[] { value, category, target });
                // The value is cast to double, so callers must pass a boxed double; 2.0 becomes
                // 2000.0.
                return (double)value * 1000.0;
            }
        }

        private class App : IDSAppObject
        {
            public dynamic GUIState { get; set; }
            public dynamic OnProcessingStateFinished { get; set; }
            public dynamic OnProcessingStateStarted { get; set; }
            public dynamic UnitSystem { get; set; }
        }

        /// <summary>A shell thickness of the editor, uniform or layered, with no layers listed.</summary>
        private class Section : IDSThicknessAuto
        {
            public dynamic ComponentSelection { get; set; }
            public dynamic CoordinateSystemSelection { get; set; }
            public dynamic GeometryDefineBy { get; set; }
            public dynamic GetThicknessType() { return null; }
            public dynamic MembraneOffset { get; set; } = 0.0;
            public dynamic ShellOffset { get; set; }
            public dynamic Suppressed { get; set; }
            public dynamic Thickness { get; set; }
            public dynamic ThicknessNumberLayers { get; set; } = 0;
            public dynamic TotalThickness { get; set; }
            public dynamic get_ThicknessLayerInfoAngleByIndex(object a0) { return null; }
            public dynamic get_ThicknessLayerInfoMaterialByIndex(object a0) { return null; }
            public dynamic get_ThicknessLayerInfoThicknessByIndex(object a0) { return null; }
        }

        /// <summary>
        /// UnitsLayer looks up the unit system through the "ds" entry of the data model, so that is
        /// where the recording system is placed.
        /// </summary>
        private static MechanicalExtensionAPI Api(UnitSystem units)
        {
            var model = new MechanicalDataModel();
            model.InternalObject["ds"] = new App { UnitSystem = units };
            return new MechanicalExtensionAPI(null, null, model);
        }

        [Fact]
        public void ValueInASystemWithTemperatureGoesToItsConsistentSystem()
        {
            var units = new UnitSystem { Type = WBUnitSystemType.W_SI_MM_TON_C_MJ_S_UST };

            double value = 2.0.ConvertToConsistentUnitSystem(Api(units), WBUnitCategoryType.Length);

            Assert.Equal(2000.0, value);
            Assert.Single(units.Conversions);
            // The target is the same system without its temperature part, and the value converts
            // in a single call.
            Assert.Equal(WBUnitSystemType.W_SI_MM_TON_MJ_s_UST, units.Conversions[0][2]);
        }

        [Fact]
        public void AShellOffsetToItsTopOrBottomLiesHalfItsConvertedThicknessFromTheMidPlane()
        {
            var api = Api(new UnitSystem { Type = WBUnitSystemType.W_SI_MM_TON_C_MJ_S_UST });

            var uniform = new SimpleThicknessWrapper(api, new Section { ShellOffset = DSShellOffsetType.Top, Thickness = 2.0 });
            // Top: thickness 2.0 converts to 2000, half is 1000, and the offset is negative.
            // Bottom below uses TotalThickness 4.0, converted to 4000 and halved to a positive
            // 2000.
            Assert.Equal(-1000.0, uniform.Offset.Value);
            var layered = new CompositeThicknessWrapper(api, new Section { ShellOffset = DSShellOffsetType.Bottom, TotalThickness = 4.0 });
            Assert.Equal(2000.0, layered.Offset.Value);
        }

        [Fact]
        public void ConsistentSystemAndFeetSystem()
        {
            var consistent = new UnitSystem { Type = WBUnitSystemType.W_SI_MM_TON_MJ_s_UST };
            Assert.Equal(2.0, 2.0.ConvertToConsistentUnitSystem(Api(consistent), WBUnitCategoryType.Length));
            // A system that is already consistent returns the value unchanged and asks for no
            // conversion.
            Assert.Empty(consistent.Conversions);

            // The feet-based system is solved in inch-pound-second units.
            var feet = new UnitSystem { Type = WBUnitSystemType.W_BST_lb_ft_F_sec_UST };
            Assert.Equal(WBUnitSystemType.W_US_IN_lb_s_UST, UnitsLayer.ConsistentUnitSystemTypeFromCurrentUnitSystem(Api(feet)));
        }

        [Fact]
        public void ElectricPotentialIsAVoltage()
        {
            Assert.Equal("Voltage", UnitsLayer.GetQuantityName(WBUnitCategoryType.W_Potential_UCT));
        }

        [Fact]
        public void AChartOfTheGlobalMaximumIsScopedToTheGlobalMaximum()
        {
            var chart = new Melmedex.Common.Interop.DSObjects.DSResultChart { GeometryDefineBy = DSGeometryDefineByType.GlobalMaximum };
            // The wrapper maps the chart's GlobalMaximum scope to ChartGlobalMaximum; the unit
            // system here has no Type set.
            var wrapper = new Melmedex.OBRITEC.Mechanical.ResultChartWrapper(Api(new UnitSystem()), chart);
            Assert.Equal(ChartSelectionTypeEnum.ChartGlobalMaximum, wrapper.ChartSelection);
        }
    }
}
