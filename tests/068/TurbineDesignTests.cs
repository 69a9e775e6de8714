/*
 * Runs the turbine design on fresh sessions and checks its results against plain relations: tip
 * speed from diameter and shaft speed, power from the stagnation temperature drop, and impeller
 * efficiency from loading and summed losses. WillBeUpdated shows whether the entity still needs an
 * update after a run succeeds or fails.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.Framework;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.Host;
using Melmedex.TurboSystem.VistaCommonTools;
using Xunit;

namespace Melmedex.Tests.P068
{
    /// <summary>The turbine design as the designer form runs it: inputs on the design entity, then its update.</summary>
    [Collection("TurboSystem")]
    public class TurbineDesignTests
    {
        private static RTDBladeDesign Design(out IFullContext context)
        {
            Session session = new Session();
            Project project = session.Project;
            context = session.CommandManager.RootContext;
            return new RTDBladeDesign(project, "RTD");
        }

        [Fact]
        public void TheMeanlineDesignBalancesWorkAndSizesTheRotorFromTheSpeed()
        {
            IFullContext context;
            RTDBladeDesign design = Design(out context);
            design.UpdateBladeDesign(context, design.GetDataReference().Container);

            // Tip speed is the speed ratio of the isentropic spouting velocity, and the tip diameter follows from the speed.
            double u2 = design.U2.GetConvertedValue("m s^-1");
            // With 90000 taken as rev/min, a D2 of 0.1 m gives U2 = π × 0.1 × 1500 ≈ 471.2 m/s.
            // The two values must agree to the nearest whole m/s.
            Assert.Equal(u2, System.Math.PI * design.D2.GetConvertedValue("m") * 90000 / 60, 0);
            // Power is the mass flow times the stagnation enthalpy drop.
            double dt0 = 873 - design.T03.GetConvertedValue("K");
            // 873 K and 0.25 kg/s are taken as the default inlet temperature and mass flow. The
            // ratio is therefore an effective Cp in J/(kg·K), which must fall between 1050 and
            // 1200.
            Assert.InRange(design.Power.GetConvertedValue("W") / (0.25 * dt0), 1050, 1200);
            Assert.Equal(0.8f, design.EtaStageTT, 2);
            // A successful update leaves nothing pending.
            Assert.False(design.WillBeUpdated(context));
        }

        [Fact]
        public void TheTwoLossModelsGiveDifferentEfficienciesFromTheirLosses()
        {
            IFullContext context;
            RTDBladeDesign suhrmann = Design(out context);
            suhrmann.EtaOption = VistaRTDOptionTypes.EtaType.Correlation;
            suhrmann.CorrelationOption = VistaRTDOptionTypes.EtaCorrelType.Suhrmann;
            suhrmann.UpdateBladeDesign(context, suhrmann.GetDataReference().Container);
            RTDBladeDesign baines = Design(out context);
            baines.EtaOption = VistaRTDOptionTypes.EtaType.Correlation;
            baines.CorrelationOption = VistaRTDOptionTypes.EtaCorrelType.Baines;
            baines.UpdateBladeDesign(context, baines.GetDataReference().Container);

            foreach (RTDBladeDesign d in new[] { suhrmann, baines })
            {
                Assert.Equal(d.FricLoss + d.LoadLoss + d.ClearLoss + d.IncLoss + d.ExitLoss, d.TotalLoss, 3);
                // For example, a loading of 1.0 and a total loss of 0.25 give 1.0 / 1.25 = 0.8.
                Assert.Equal(d.Loading / (d.Loading + d.TotalLoss), d.EtaImpTS, 2);
                Assert.InRange(d.EtaStageTT, 0.5f, 0.95f);
            }
            Assert.NotEqual(suhrmann.TotalLoss, baines.TotalLoss);
        }

        [Fact]
        public void AnAnnulusTooSmallForTheFlowFails()
        {
            IFullContext context;
            RTDBladeDesign design = Design(out context);
            // Raising the mass flow to 2 kg/s, with the rest left at defaults, must make the
            // update throw.
            design.MassFlow = new Melmedex.Core.Units.Quantity(2, "kg s^-1");
            Assert.ThrowsAny<Exception>(() => design.UpdateBladeDesign(context, design.GetDataReference().Container));
            // After the failure the entity still reports that it needs updating.
            Assert.True(design.WillBeUpdated(context));
        }
    }
}
