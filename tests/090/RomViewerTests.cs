/*
 * Starts an ACT core with a batch "Project" host application, loads a ROMViewer extension written
 * into a temporary folder that names the viewer controller's own assembly, starts the viewer
 * application and checks what a two-parameter ROM folder becomes. The constructor writes the
 * extension and the ROM files before any test runs; StartViewer must run before the controller or
 * analysis is used; Dispose deletes the folder and takes the host out of the process-wide
 * application registry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.CustomApplication;
using Melmedex.ACT.Interop;
using Melmedex.DesignXplorer.RomViewer;
using Xunit;

namespace Melmedex.Tests.P090
{
    public class RomViewerTests : IDisposable
    {
        /// <summary>
        /// A minimal host that reads its context through Manager, so Manager must be set before
        /// ApplicationContext or CreateExtensionApi is used.
        /// </summary>
        private class HostApplication : ApplicationAPI
        {
            public HostApplication()
            {
                ContextName = "Project";
                IsBatch = true;
            }

            public GeneralManager Manager { get; set; }

            public override ApplicationContext ApplicationContext
            {
                get { return Manager.MainContext; }
            }

            /// <summary>
            /// The control kinds the host declares it can show; a new read-only list is built on
            /// each read.
            /// </summary>
            public override ReadOnlyCollection<string> SupportedControls
            {
                get { return new List<string> { "text", "float", "select", "boolean" }.AsReadOnly(); }
            }

            protected override ExtensionAPI CreateExtensionApi(Extension extension)
            {
                return new HostExtensionAPI(ApplicationContext, extension);
            }
        }

        /// <summary>
        /// Gives extensions no application data model and nothing to clean up.
        /// </summary>
        private class HostExtensionAPI : ExtensionAPI
        {
            public HostExtensionAPI(ApplicationContext context, Extension extension) : base(context, extension) { }

            public override void CleanUp() { }

            public override IApplicationObject ApplicationDataModel
            {
                get { return null; }
            }
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "romviewer_" + Guid.NewGuid().ToString("N"));

        public RomViewerTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "ROMViewer"));
            // The viewer's application: its controller class (in its assembly) and the "ROMModel" data model.
            File.WriteAllText(Path.Combine(_folder, "ROMViewer.xml"),
                "<extension version=\"1\" minorversion=\"0\" name=\"ROMViewer\">\n" +
                "  <author>Tests</author>\n" +
                "  <assembly src=\"" + typeof(ApplicationController).Assembly.Location + "\" namespace=\"Melmedex.DesignXplorer.RomViewer\" />\n" +
                "  <interface context=\"Project\" />\n" +
                "  <application name=\"ROMModel\" version=\"1\" context=\"Project\" projectExtName=\"romvwr\"\n" +
                "      class=\"Melmedex.DesignXplorer.RomViewer.ApplicationController\">\n" +
                "    <datamodel name=\"ROMModel\">\n" +
                "      <userobject name=\"Analysis\" version=\"1\" />\n" +
                "      <userobject name=\"HistoryManager\" version=\"1\" />\n" +
                "    </datamodel>\n" +
                "  </application>\n" +
                "</extension>\n");
            string rom = Path.Combine(_folder, "rom");
            Directory.CreateDirectory(rom);
            // Two parameters, with ids length and load, listed in the order the tests expect them
            // back.
            File.WriteAllText(Path.Combine(rom, "parameters.txt"), "p:length\tLength\tLENGTH\tmm\t0\t10\np:load\tLoad\tforce\tN\t0\t100\n");
            File.WriteAllText(Path.Combine(rom, "fields.txt"), "f:temp\tTemperature\ttemperature\tC\t2\ttemp.txt\tTemperature\n");
            File.WriteAllText(Path.Combine(rom, "temp.txt"), "0 0 10 20\n10 0 30 40\n");
        }

        private HostApplication _host;

        /// <summary>The registry of applications is the process's: the test's "Project" application leaves it with the
        /// test, so that a later session's own "Project" application (088's) is the one registered.</summary>
        public void Dispose()
        {
            Directory.Delete(_folder, true);
            // Only unregisters when the registry still maps "Project" to this host, so a host
            // registered since is left in place.
            if (_host != null && ApplicationRepository.GetApplication(_host.ContextName) == _host) ApplicationRepository.UnregisterApplication(_host);
        }

        /// <summary>Starts the host's ACT core and the ROMViewer application in it, as the launcher does.</summary>
        private ApplicationController StartViewer(List<string> arguments = null)
        {
            // Manager is assigned before Initialize, since the host's ApplicationContext reads
            // Manager.MainContext.
            var host = _host = new HostApplication();
            // Search is off and the test folder is added by hand; Single below throws unless
            // exactly one extension definition is found.
            var manager = new GeneralManager(host) { SearchExtensions = false };
            host.Manager = manager;
            manager.Initialize();
            manager.AddExtensionFolders(new[] { _folder });
            // The main context is started before the extension is loaded and before its
            // applications are started.
            manager.MainContext.StartApplication();
            manager.LoadExtension(ExtensionHelper.ExtensionDefinitions(manager.ExtensionManager).Single());

            ApplicationsManager applications = manager.MainContext.ApplicationsManager;
            // Starts the single application definition; arguments is passed through as given, null
            // when a test gives none.
            applications.StartApplication(applications.ApplicationDefinitions.Single(), null, arguments);
            // The controller is the class named in the extension's application element, hence the
            // cast.
            return (ApplicationController)applications.CurrentApplication.Controller;
        }

        [Fact]
        public void ARomLoadedInTheViewerGetsOneInputPropertyAParameterAndItsTools()
        {
            ApplicationController controller = StartViewer();
            var analysis = controller.DataModelController.CreateAnalysis(Path.Combine(_folder, "rom"), null);

            Assert.Equal(new[] { "length", "load" }, analysis.InputParameters.Select(p => p.ParameterShortId));
            Assert.Equal(Path.Combine(_folder, "rom"), analysis.RomProjectPath);
            // Each input parameter also appears as a property, named by its short id, in the user
            // object's InputParameters group.
            var inputs = (Melmedex.ACT.Core.SimData.SimPropertyGroup)analysis.UserObject.Properties["InputParameters"];
            Assert.Equal(new[] { "length", "load" }, inputs.Properties.Cast<Melmedex.ACT.Core.SimData.SimProperty>().Select(p => p.Name));
            Assert.NotNull(analysis.UserObject.Properties["Tools"]);
        }
    
        [Fact]
        public void TheViewerStartedOnARomFolderOpensItsRom()
        {
            // The launcher hands its unknown arguments to the application: 018's "Open in ROM Viewer" passes -romfolder.
            string rom = Path.Combine(_folder, "rom");
            // -romfolder reaches the application as a start-up argument, and the controller's
            // analysis then points at that folder.
            ApplicationController controller = StartViewer(new List<string> { "-romfolder", rom });

            Assert.Equal(rom, controller.DataModelController.AnalysisController.RomProjectPath);
            Assert.Equal(new[] { "length", "load" }, controller.DataModelController.AnalysisController.InputParameters.Select(p => p.ParameterShortId));
        }
    }
}
