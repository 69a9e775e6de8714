/*
 * Covers the helpers that locate the Fluent install from environment variables and build
 * executable paths for remote jobs, together with ProviderDataObject naming and how a setup
 * registers and unregisters files. The environment test sets process-wide variables, so its
 * finally block restores FLUENT_WB_ROOT and clears the rest, because other tests' starts read
 * FLUENT_WB_ROOT. The data tests start a host with one Fluent setup and work on its container.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Fluent.Common;
using Melmedex.Fluent.Cortex;
using Melmedex.Fluent.Data;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P047
{
    public class FluentCommonTests
    {
        [Fact]
        public void TheInstallIsFluentWbRootElseTheRootsFluentFolderAndRemoteJobsGetPlaceholderPaths()
        {
            string root = Environment.GetEnvironmentVariable("FLUENT_WB_ROOT");
            try
            {
                Environment.SetEnvironmentVariable("FLUENT_WB_ROOT", "/opt/fluent");
                Environment.SetEnvironmentVariable("FLUENT_INC", null);
                // FLUENT_WB_ROOT takes precedence, and GetFluentIncDirectory returns it without
                // setting FLUENT_INC, which is still null afterwards.
                Assert.Equal("/opt/fluent", CommonUtilities.GetFluentIncDirectory());
                Assert.Null(Environment.GetEnvironmentVariable("FLUENT_INC"));
                Environment.SetEnvironmentVariable("FLUENT_INC", "/elsewhere");
                // GetFluentBinDirectory appends "bin" to the root and also overwrites FLUENT_INC
                // with the root, replacing "/elsewhere".
                Assert.Equal("/opt/fluent/bin", CommonUtilities.GetFluentBinDirectory());
                Assert.Equal("/opt/fluent", Environment.GetEnvironmentVariable("FLUENT_INC"));
                // With true the path ends in bin, for example "/opt/fluent/bin".
                Assert.Equal("/opt/fluent/bin", CortexCommunicator.GetFluentIncPath(true));

                Environment.SetEnvironmentVariable("FLUENT_WB_ROOT", null);
                Environment.SetEnvironmentVariable("AWP_ROOT", "/opt/awp");
                // With FLUENT_WB_ROOT cleared, the install is AWP_ROOT plus "/fluent", for example
                // "/opt/awp/fluent"; with false no bin is appended.
                Assert.Equal("/opt/awp/fluent", CortexCommunicator.GetFluentIncPath(false));

                Environment.SetEnvironmentVariable("FLUENT_ARCH", null);
                // With FLUENT_ARCH unset the architecture folder is win64, and the %AWP_ROOT%
                // token stays literal even though AWP_ROOT is set locally.
                Assert.Equal("%AWP_ROOT%/fluent/ntbin/win64/fluent.exe", CommonUtilities.GetWindowsFluentExecutablePathForRsm(true));
                Environment.SetEnvironmentVariable("FLUENT_ARCH", "ntx86");
                // When FLUENT_ARCH is set it replaces win64 in the path.
                Assert.Equal("%AWP_ROOT%/fluent/ntbin/ntx86/fluent.exe", CommonUtilities.GetWindowsFluentExecutablePathForRsm(true));
                // The Linux path has no architecture folder, so FLUENT_ARCH does not affect it.
                Assert.Equal("%AWP_ROOT%/fluent/bin/fluent", CommonUtilities.GetLinuxFluentExecutablePathForRsm());
            }
            finally
            {
                // Only FLUENT_WB_ROOT gets back its earlier value; the other variables are cleared
                // whatever they held before.
                Environment.SetEnvironmentVariable("FLUENT_WB_ROOT", root);
                Environment.SetEnvironmentVariable("FLUENT_INC", null);
                Environment.SetEnvironmentVariable("FLUENT_ARCH", null);
                Environment.SetEnvironmentVariable("AWP_ROOT", null);
            }
        }

        [Fact]
        public void AProviderIsNamedAfterItsSourceAndFallsBackToTheContainersFirstSource()
        {
            JournalRunner runner = FluentJobTests.Start(new StringWriter());
            runner.Run(new[] { "Fluent.CreateSetup Name=Setup" });
            SetupData source = FluentJobTests.Setup(runner.Session.Project);
            DataObjectContainer container = source.Container;

            // No source object is passed, only a name and a container.
            ProviderDataObject provider = new ProviderDataObject("MeshSource", container);
            // The "Source" ending of the name becomes "Provider": MeshSource gives MeshProvider.
            Assert.Equal("MeshProvider", provider.BaseName);
            // With no source given, the provider falls back to the container's first source, which
            // is the setup.
            Assert.Same(source, provider.DataSource);
            Assert.Equal(source.GetDataReference(), provider.DataSourceRef);
        }

        [Fact]
        public void AnExternalFileIsNeverDeletedAForcedOwnFileIsAndADeadReferenceIsLeft()
        {
            JournalRunner runner = FluentJobTests.Start(new StringWriter());
            runner.Run(new[] { "Fluent.CreateSetup Name=Setup" });
            SetupData setup = FluentJobTests.Setup(runner.Session.Project);
            IFullContext context = runner.Session.CommandManager.RootContext;
            // GetTempFileName creates both files empty on disk.
            string external = Path.GetTempFileName(), own = Path.GetTempFileName();

            DataReference externalFile = setup.RegisterAndAssociateFile(context, external, null);
            DataReference ownFile = setup.RegisterAndAssociateFile(context, own, null);
            // A single registration gives a reference count of 1.
            Assert.Equal(1, SourceDataObject.get_reference_count(context, externalFile));
            // The extra true argument leaves the file on disk (checked below), while the
            // three-argument call on own deletes its file.
            Assert.True(setup.UnregisterAndDisassociateFile(context, externalFile, true, true));
            Assert.True(setup.UnregisterAndDisassociateFile(context, ownFile, true));

            Assert.True(File.Exists(external));
            Assert.False(File.Exists(own));
            // Unregistering killed the reference, so a second unregister returns false.
            Assert.False(externalFile.IsAlive);
            Assert.False(setup.UnregisterAndDisassociateFile(context, externalFile, true));
        }
    }
}
