/*
 * Each test builds a fresh session and an AFD fan design, sets any inputs on the entity, then
 * calls UpdateBladeDesign with the root command context and the entity's data container. It then
 * checks the figures of merit and the files the run leaves behind. Nothing is shared between
 * tests: the helper returns a new design and context every time.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.Framework;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.Host;
using Xunit;

namespace Melmedex.Tests.P065
{
    /// <summary>The fan throughflow as the host runs it: inputs on the design entity, then its update, which runs the throughflow program.</summary>
    [Collection("TurboSystem")]
    public class ThroughflowTests
    {
        /// <summary>
        /// Returns the context through an out parameter because the update needs it alongside the
        /// design.
        /// </summary>
        private static AFDFanDesign Fan(out IFullContext context)
        {
            Session session = new Session();
            Project project = session.Project;
            context = session.CommandManager.RootContext;
            return new AFDFanDesign(project, "AFD");
        }

        [Fact]
        public void TheStageReachesItsPressureRiseAndItsFiguresOfMeritFollowFromThePlaneResults()
        {
            IFullContext context;
            AFDFanDesign fan = Fan(out context);
            fan.UpdateBladeDesign(context, fan.GetDataReference().Container);

            Assert.InRange(fan.EtaTT, 0.8, 1.0);
            Assert.True(fan.EtaTS < fan.EtaTSPipe && fan.EtaTSPipe < fan.EtaTT);
            // Torque is power over shaft speed, with 1450 taken as rev/min: 2π × 1450 / 60 ≈ 151.8
            // rad/s, so 10 kW would give about 65.9 N·m. The values are compared to 3 decimal
            // places.
            Assert.Equal(fan.Power / (2 * System.Math.PI * 1450 / 60), fan.Torque, 3);
            Assert.InRange(fan.PressureRatio, 1.005, 1.01);
            // The run files are expected in a folder named like the design, "AFD", under the
            // project's user files.
            string dir = Path.Combine(context.Project.FileManager.GetUserFilesDirectoryPath(), "AFD");
            // fan.fil must list exactly these seven file names, one per line and in this order.
            Assert.Equal(new[] { "fan.geo", "fan.con", "fan.air", "fan.out", "fan.hst", "fan.plt", "fan.aor" }, File.ReadAllLines(Path.Combine(dir, "fan.fil")));
        }

        [Fact]
        public void EachRowLayoutIsReadBackInStep()
        {
            // All four combinations of inlet and outlet guide vanes are run, each on its own new
            // session.
            foreach (bool igv in new[] { false, true })
                foreach (bool ogv in new[] { false, true })
                {
                    IFullContext context;
                    AFDFanDesign fan = Fan(out context);
                    fan.IGV = igv;
                    fan.OGV = ogv;
                    fan.UpdateBladeDesign(context, fan.GetDataReference().Container);
                    Assert.InRange(fan.EtaTT, 0.8, 1.0);
                    Assert.InRange(fan.FlowCoefficient, 0.1, 0.5);
                }
        }

        [Fact]
        public void WithoutTheThroughflowProgramTheRunFails()
        {
            IFullContext context;
            AFDFanDesign fan = Fan(out context);
            // With AppPath pointed at the temporary directory, the throughflow program is not
            // where the run looks for it. ThrowsAny accepts any exception type, derived ones
            // included.
            fan.AppPath = Path.GetTempPath();
            Assert.ThrowsAny<Exception>(() => fan.UpdateBladeDesign(context, fan.GetDataReference().Container));
        }
    }
}
