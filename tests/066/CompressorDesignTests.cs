/*
 * Each test runs the compressor design on a fresh session through Run, which applies a lambda of
 * inputs to a new CCD design before calling its update. The results are then compared with hand
 * calculations: an ideal-gas efficiency check, the differences between correlations and gas
 * models, and the inducer shroud sizing.
 */
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.Framework;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.Host;
using Melmedex.TurboSystem.VistaCommonTools;
using Xunit;

namespace Melmedex.Tests.P066
{
    /// <summary>The compressor design as the designer form runs it: inputs on the design entity, then its update.</summary>
    [Collection("TurboSystem")]
    public class CompressorDesignTests
    {
        private static CCDBladeDesign Run(System.Action<CCDBladeDesign> inputs)
        {
            Session session = new Session();
            Project project = session.Project;
            IFullContext context = session.CommandManager.RootContext;
            CCDBladeDesign design = new CCDBladeDesign(project, "CCD");
            inputs(design);
            design.UpdateBladeDesign(context, design.GetDataReference().Container);
            return design;
        }

        [Fact]
        public void AUserEfficiencyFixesTheWorkForThePressureRatio()
        {
            CCDBladeDesign design = Run(d => { d.EfficiencyOption = VistaCCDOptionTypes.EtaType.User; d.EtaIsenUser = 0.8; });

            // Ideal gas: isentropic temperature rise over the actual one is the efficiency.
            double t01 = 288.15, t05 = design.T05rms.GetConvertedValue("K");
            // The test takes 288.15 K and a total pressure ratio of 2.5 as the design's inlet
            // temperature and duty, which it does not set. With γ = 1.4 this gives 288.15 ×
            // (2.5^0.2857 − 1) ≈ 86.2 K, so an efficiency of 0.8 needs T05 near 396 K.
            double isen = t01 * (System.Math.Pow(2.5, 0.4 / 1.4) - 1);
            Assert.InRange(isen / (t05 - t01), 0.79, 0.81);
            Assert.InRange(design.P05rms.GetConvertedValue("Pa") / 101325, 2.5, 2.8);
        }

        [Fact]
        public void TheEfficiencyCorrelationsDifferAndTheRealGasModelChangesTheDesign()
        {
            CCDBladeDesign robinson = Run(d => d.CorrelationOption = VistaCCDOptionTypes.EtaCorrelType.CaseyRobinson);
            CCDBladeDesign rodgers = Run(d => d.CorrelationOption = VistaCCDOptionTypes.EtaCorrelType.Rodgers);
            CCDBladeDesign real = Run(d => d.GasModelOption = GasPropsTypes.GasModelType.Real);

            Assert.NotEqual(robinson.EtaIsen, rodgers.EtaIsen);
            Assert.InRange(robinson.EtaIsen, 0.6f, 0.95f);
            // Switching to the real gas model must move the exit diameter, but by no more than 15
            // %.
            Assert.NotEqual(robinson.D5.Value, real.D5.Value);
            Assert.InRange(real.D5.Value / robinson.D5.Value, 0.85, 1.15);
        }

        [Fact]
        public void TheInducerIsSizedToTheUserDiameterOrToTheOptimum()
        {
            CCDBladeDesign user = Run(d => { d.ShroudDiameterOption = VistaCCDOptionTypes.ShroudDiameterType.Diameter; d.D3ShrUser = new Quantity(90, "mm"); });
            CCDBladeDesign optimum = Run(d => d.ShroudDiameterOption = VistaCCDOptionTypes.ShroudDiameterType.Optimum);

            // The precision argument compares the values after rounding to one decimal place, in
            // millimetres.
            Assert.Equal(90, user.DLEshr.GetConvertedValue("mm"), 1);
            Assert.NotEqual(90, optimum.DLEshr.GetConvertedValue("mm"), 1);
            // The optimum minimises the shroud relative velocity at the inducer.
            double wUser = Rel(user), wOpt = Rel(optimum);
            Assert.True(wOpt <= wUser);
        }

        /// <summary>
        /// Gives the shroud relative velocity at the inducer assuming no inlet swirl, with 40000
        /// read as rev/min. A DLEshr.Value of 0.09 gives U = π × 0.09 × 40000 / 60 ≈ 188.5 m/s, and
        /// VmLEshr is then added in quadrature.
        /// </summary>
        private static double Rel(CCDBladeDesign d)
        {
            double u = System.Math.PI * d.DLEshr.Value * 40000 / 60, vm = d.VmLEshr.Value;
            return System.Math.Sqrt(u * u + vm * vm);
        }
    }
}
