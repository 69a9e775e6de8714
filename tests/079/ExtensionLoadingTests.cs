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
    public class ExtensionLoadingTests
    {
        /// <summary>The application a host hands to the manager (the launcher and the add-ins derive it the same way).</summary>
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

            public override ReadOnlyCollection<string> SupportedControls
            {
                get { return new List<string> { "text" }.AsReadOnly(); }
            }

            protected override ExtensionAPI CreateExtensionApi(Extension extension)
            {
                return new HostExtensionAPI(ApplicationContext, extension);
            }
        }

        private class HostExtensionAPI : ExtensionAPI
        {
            public HostExtensionAPI(ApplicationContext context, Extension extension) : base(context, extension) { }

            public override void CleanUp() { }

            public override IApplicationObject ApplicationDataModel
            {
                get { return null; }
            }
        }

        [Fact]
        public void AnExtensionFoundInAFolderIsReadFromItsXmlAndRunsItsScript()
        {
            string folder = Path.Combine(Path.GetTempPath(), "act079_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Demo"));
            File.WriteAllText(Path.Combine(folder, "Demo.xml"),
                "<extension version=\"2\" minorversion=\"1\" name=\"Demo\">\n" +
                "  <author>Tests</author>\n" +
                "  <script src=\"main.py\" />\n" +
                "  <interface context=\"Project\" />\n" +
                "</extension>\n");
            File.WriteAllText(Path.Combine(folder, "Demo", "main.py"), "answer = 6 * 7\n");
            try
            {
                var application = new HostApplication();
                var manager = new GeneralManager(application) { SearchExtensions = false };
                application.Manager = manager;
                manager.Initialize();
                manager.AddExtensionFolders(new[] { folder });
                manager.MainContext.StartApplication();

                IExtensionDefinition definition = ExtensionHelper.ExtensionDefinitions(manager.ExtensionManager).Single();
                Assert.Equal("Demo", definition.Name);
                Assert.Equal(2, definition.Version.Major);
                manager.LoadExtension(definition);

                Extension extension = manager.MainContext.Extensions.Single();
                Assert.True(definition.Loaded);
                Assert.Equal(42, extension.ScriptScope.GetVariable<int>("answer"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
