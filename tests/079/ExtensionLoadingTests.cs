/*
 * Drives the extension manager the way a host would, against a temporary folder holding one
 * extension named Demo. Demo's XML declares a Python script and a "scripts" filter for the
 * "Project" context, and the script sets answer to 42. StartManager builds a HostApplication,
 * hands it to a GeneralManager with extension search off, and links the manager back so the
 * application's context resolves. It then initializes the manager, adds the folder and starts the
 * main context. The tests load the single definition found and check its name and version, the
 * script's result, the filter content, and the save and restore of extension attributes through a
 * byte buffer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Interop;
using Xunit;

namespace Melmedex.Tests.P079
{
    public class ExtensionLoadingTests : IDisposable
    {
        /// <summary>
        /// Set by StartManager and read by Dispose; it stays null if a test fails before starting
        /// the manager, and Dispose then does nothing.
        /// </summary>
        private HostApplication application;

        /// <summary>The registry of applications is the process's: the test's "Project" application leaves it with the
        /// test, so that a later session's own "Project" application (088's) is the one registered.</summary>
        public void Dispose()
        {
            // Comparing by identity leaves alone any other application later registered under the
            // same context name.
            if (application != null && ApplicationRepository.GetApplication(application.ContextName) == application) ApplicationRepository.UnregisterApplication(application);
        }

        /// <summary>The application a host hands to the manager (the launcher and the add-ins derive it the same way).</summary>
        private class HostApplication : ApplicationAPI
        {
            public HostApplication()
            {
                ContextName = "Project";
                IsBatch = true;
            }

            public GeneralManager Manager { get; set; }

            /// <summary>
            /// Reads through Manager, so Manager must be set before anything asks for the context;
            /// StartManager assigns it right after building the manager and before Initialize.
            /// </summary>
            public override ApplicationContext ApplicationContext
            {
                get { return Manager.MainContext; }
            }

            public override ReadOnlyCollection<string> SupportedControls
            {
                get { return new List<string> { "text" }.AsReadOnly(); }
            }

            /// <summary>
            /// Each extension gets a HostExtensionAPI bound to the context of the manager this
            /// application was linked to.
            /// </summary>
            protected override ExtensionAPI CreateExtensionApi(Extension extension)
            {
                return new HostExtensionAPI(ApplicationContext, extension);
            }
        }

        private class HostExtensionAPI : ExtensionAPI
        {
            public HostExtensionAPI(ApplicationContext context, Extension extension) : base(context, extension) { }

            public override void CleanUp() { }

            /// <summary>
            /// Gives extensions no application data model object in this host.
            /// </summary>
            public override IApplicationObject ApplicationDataModel
            {
                get { return null; }
            }
        }

        private static string WriteDemoExtension()
        {
            // A new GUID per call keeps the folders of separate tests apart, and each test deletes
            // its own in a finally block.
            string folder = Path.Combine(Path.GetTempPath(), "act079_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Demo"));
            // The extension XML sits beside a folder of the same name, Demo, which holds the
            // script file main.py that the script element points to.
            File.WriteAllText(Path.Combine(folder, "Demo.xml"),
                "<extension version=\"2\" minorversion=\"1\" name=\"Demo\">\n" +
                "  <author>Tests</author>\n" +
                "  <script src=\"main.py\" />\n" +
                "  <interface context=\"Project\"><filter name=\"scripts\">*.py</filter></interface>\n" +
                "</extension>\n");
            File.WriteAllText(Path.Combine(folder, "Demo", "main.py"), "answer = 6 * 7\n");
            return folder;
        }

        /// <summary>Starts the manager as a host does and loads the extensions of the folder.</summary>
        private GeneralManager StartManager(string folder)
        {
            application = new HostApplication();
            // SearchExtensions is turned off before Initialize; the tests then expect exactly one
            // definition, the one from the folder added below.
            var manager = new GeneralManager(application) { SearchExtensions = false };
            application.Manager = manager;
            manager.Initialize();
            manager.AddExtensionFolders(new[] { folder });
            manager.MainContext.StartApplication();
            return manager;
        }

        [Fact]
        public void AnExtensionFoundInAFolderIsReadFromItsXmlAndRunsItsScript()
        {
            string folder = WriteDemoExtension();
            try
            {
                GeneralManager manager = StartManager(folder);

                // Single() fails the test if the folder yields no definition or more than one.
                IExtensionDefinition definition = ExtensionHelper.ExtensionDefinitions(manager.ExtensionManager).Single();
                Assert.Equal("Demo", definition.Name);
                Assert.Equal(2, definition.Version.Major);
                manager.LoadExtension(definition);

                Extension extension = manager.MainContext.Extensions.Single();
                Assert.True(definition.Loaded);
                // The script evaluated 6 * 7 in the extension's scope, so reading answer as an int
                // gives 42.
                Assert.Equal(42, extension.ScriptScope.GetVariable<int>("answer"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AFilterGivenAsContentKeepsItsContent()
        {
            string folder = WriteDemoExtension();
            try
            {
                GeneralManager manager = StartManager(folder);
                manager.LoadExtension(ExtensionHelper.ExtensionDefinitions(manager.ExtensionManager).Single());

                // The filter was written as element text, *.py, and is looked up by its name
                // attribute, scripts.
                Assert.Equal("*.py", manager.MainContext.Extensions.Single().Interface.Filters["scripts"].FilterContent);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AnExtensionSavedToABufferGetsItsStateBackFromIt()
        {
            string folder = WriteDemoExtension();
            try
            {
                GeneralManager manager = StartManager(folder);
                manager.LoadExtension(ExtensionHelper.ExtensionDefinitions(manager.ExtensionManager).Single());
                Extension extension = manager.MainContext.Extensions.Single();

                extension.Attributes.SetValue("mesh", "fine");
                byte[] buffer = extension.SaveToBuffer();
                // The value is changed after saving, so the assertion below can only pass if
                // LoadFromBuffer puts back "fine".
                extension.Attributes.SetValue("mesh", "coarse");
                extension.LoadFromBuffer(buffer);

                Assert.Equal("fine", extension.Attributes.GetStringValue("mesh"));

                // A callable is no part of saved state: a buffer holding one is refused, not brought back to life.
                extension.Attributes.SetValue("parse", new Func<string, int>(int.Parse));
                extension.LoadFromBuffer(extension.SaveToBuffer());
                Assert.Null(extension.Attributes.GetValue("parse"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
