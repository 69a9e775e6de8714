using System;
using System.IO;
using Melmedex.ACT.WorkBench;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P088
{
    /// <summary>
    /// The ACT add-in of the project run through the start: its commands are found by name, and its
    /// debug mode stays behind the licence check.
    /// </summary>
    public class ActWorkBenchTests
    {
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public ActWorkBenchTests()
        {
            runner = HostRun.Start(output);
        }

        [Fact]
        public void DebugModeIsRefusedByTheLicenceCheck()
        {
            int failed = runner.Run(new[] { "Extensions.GetDebugMode -> debug" });
            Assert.Equal(0, failed);
            Assert.Contains("DebugMode = False", output.ToString());
            // The guarded check itself: the licence stand-in grants no capability.
            Assert.False(Melmedex.Core.Components.Validation.Validator.Check(Addin.ANSYSLI_CAP_MELVIREN_ACT));
        }

        [Fact]
        public void AFeatureNoOneEnabledIsOff()
        {
            int failed = runner.Run(new[] { "Extensions.GetFeatureEnabled FeatureName=\"ACT.AdvancedDebug\" -> feature" });
            Assert.Equal(0, failed);
            Assert.Contains("Enabled = False", output.ToString());
        }
    }
}
