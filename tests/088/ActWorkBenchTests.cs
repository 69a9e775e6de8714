using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.WorkBench;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P088
{
    /// <summary>
    /// The ACT add-in of the project run through the start: its commands are found by name, and its
    /// debug mode stays behind the licence check.
    /// </summary>
    public class ActWorkBenchTests : IDisposable
    {
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public ActWorkBenchTests()
        {
            runner = HostRun.Start(output);
        }

        /// <summary>The add-in's applications outlive the session: the workflow extension is unloaded, so the next session loads it again.</summary>
        public void Dispose()
        {
            runner.Run(new[] { "Extensions.UnloadExtension Id=\"Pipeline\"" });
            if (chain.HasValue) runner.Run(new[] { "Extensions.UnloadExtension Id=\"" + chain + "\"" });
        }

        [Fact]
        public void TheEditOfATasksCellRunsItsEditCallback()
        {
            // The cell's menu entry Edit... runs the task's edit callback: the producer makes twice as many numbers.
            string text = RunOnPipeline("gui \"Edit...\" select=$producer", "Schematic.UpdateComponent Component=$producerCell",
                "ACT.GetTransferDataValue TransferData=$transfer Key=Numbers");
            Assert.Contains("Value = 1,2,3,4,5,6", text);
        }

        [Fact]
        public void TheEditCallbackSignalsTheTaskModifiedToTheTasksDownstream()
        {
            string text = RunOnPipeline("Schematic.UpdateComponent Component=$producerCell", "ACT.RefreshComponent Container=$consumer",
                "gui \"Edit...\" select=$producer", "Schematic.GetModifiedUpstreamContainers Container=$consumer");
            // The callback's task.SignalModified() (ACT.SignalTaskModified) makes the producer a changed source of the consumer.
            Assert.Matches("ModifiedContainers = \\[Producer#\\d+\\]", text);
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

        [Fact]
        public void ANewProjectIsSavedWithTheExtensionItUses()
        {
            string folder = Path.Combine(Path.GetTempPath(), "p088-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string packed = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ActWorkBenchTests).Assembly.CodeBase).LocalPath), "../../../examples/act/Greeter.zip");
            // The start has opened no project: the new project's version is the add-in's own.
            int failed = runner.Run(new[] { "Extensions.InstallExtension ExtensionFileName=\"" + packed + "\" Binary=false InstallFolder=\"" + Path.Combine(folder, "installed") + "\"",
                "Extensions.LoadExtension Id=\"Greeter\"", "Project.Save FilePath=" + Path.Combine(folder, "p.wbpj") + " Overwrite=true",
                "Extensions.UnloadExtension Id=\"Greeter\"", "Extensions.UninstallExtension Id=\"Greeter\"" });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("<Item>Greeter|", File.ReadAllText(Path.Combine(folder, "p.wbpj")));
        }

        [Fact]
        public void APackageGivenAsBinaryIsInstalledAndItsScriptRuns()
        {
            string folder = Path.Combine(Path.GetTempPath(), "p088-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The package of the Extensions menu's "Install Extension Package..." (*.extz), which installs it as binary.
            string package = Path.Combine(folder, "Greeter.extz");
            File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(typeof(ActWorkBenchTests).Assembly.CodeBase).LocalPath), "../../../examples/act/Greeter.zip"), package);
            int failed = runner.Run(new[] { "Extensions.InstallExtension ExtensionFileName=\"" + package + "\" Binary=true InstallFolder=\"" + Path.Combine(folder, "installed") + "\"",
                "Extensions.LoadExtension Id=\"Greeter\"" });
            try
            {
                Assert.True(failed == 0, output.ToString());
                var greeter = ApplicationRepository.GetApplication("Project").ApplicationContext.Extensions.Single(e => e.Name == "Greeter");
                Assert.Equal("Hello from an installed extension", (string)greeter.ScriptScope.GetVariable("greeting"));
            }
            finally
            {
                runner.Run(new[] { "Extensions.UnloadExtension Id=\"Greeter\"", "Extensions.UninstallExtension Id=\"Greeter\"" });
            }
        }

        [Fact]
        public void APackageInstalledFromTheMenuIsFoundAgainByTheReload()
        {
            string folder = Path.Combine(Path.GetTempPath(), "p088-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string package = Path.Combine(folder, "Greeter.extz");
            File.Copy(Path.Combine(Path.GetDirectoryName(new Uri(typeof(ActWorkBenchTests).Assembly.CodeBase).LocalPath), "../../../examples/act/Greeter.zip"), package);
            // The menu installs the package into the user's ACT/extensions, which the reload reads again.
            OpenProjectWithExtensions("gui \"Install Extension Package...\" file=" + package, "Extensions.ReloadAllExtensions",
                "Extensions.LoadExtension Id=\"Greeter\"", "Extensions.UnloadExtension Id=\"Greeter\"", "Extensions.UninstallExtension Id=\"Greeter\"");
            Assert.DoesNotContain("error at line", output.ToString());
        }

        /// <summary>A user folder whose ACT/extensions holds the scripted extension Hello, and a project file saved there.</summary>
        private string OpenProjectWithExtensions(params string[] lines)
        {
            string folder = Path.Combine(Path.GetTempPath(), "p088-" + Guid.NewGuid().ToString("N"));
            // The example's extensions: Hello (a toolbar whose button reloads the extensions), and the workflow extension
            // Pipeline: a system of a task that makes numbers and one that sums them.
            string example = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ActWorkBenchTests).Assembly.CodeBase).LocalPath), "../../../examples/act/ACT/extensions");
            Directory.CreateDirectory(Path.Combine(folder, "ACT", "extensions", "Hello"));
            Directory.CreateDirectory(Path.Combine(folder, "ACT", "extensions", "Pipeline"));
            foreach (string file in new[] { "Hello.xml", Path.Combine("Hello", "main.py"), "Pipeline.xml", Path.Combine("Pipeline", "main.py") })
                File.Copy(Path.Combine(example, file), Path.Combine(folder, "ACT", "extensions", file));
            string project = Path.Combine(folder, "p.wbpj");
            Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", folder);
            try
            {
                // Opening the project sets the add-in up for it (ProjectReplaced2): it reads the extensions of the user folder.
                var all = new System.Collections.Generic.List<string> { "Project.Save FilePath=" + project + " Overwrite=true", "Project.Open FilePath=" + project };
                all.AddRange(lines);
                runner.Run(all.ToArray());
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", null);
            }
            return folder;
        }

        [Fact]
        public void AnOpenedProjectLoadsAndUnloadsTheExtensionsOfTheUserFolder()
        {
            OpenProjectWithExtensions("Extensions.LoadExtension Id=\"Hello\"", "Extensions.UnloadExtension Id=\"Hello\"",
                "Extensions.LoadExtension Id=\"Hello\"", "Extensions.LoadExtension Id=\"Nope\"");
            string text = output.ToString();
            // Only the extension no folder holds fails.
            Assert.DoesNotContain("error at line 3", text);
            Assert.DoesNotContain("error at line 5", text);
            Assert.Contains("error at line 6: Extensions.LoadExtension Id=\"Nope\"", text);
            Assert.Contains("Unable to find extension.", text);
        }

        [Fact]
        public void TheOpenedProjectIsRemoteControlledOverRemotingOnThisMachine()
        {
            OpenProjectWithExtensions();
            // The add-in's remoting server writes its port where other programs of this machine read it.
            string portFile = Path.Combine(Path.GetTempPath(), "OBRITEC_" + Process.GetCurrentProcess().Id + ".port");
            int port = int.Parse(File.ReadAllText(portFile).Trim());
            var services = (IQCServices)Activator.GetObject(typeof(IQCServices), "tcp://127.0.0.1:" + port + "/QCServices.rem");

            services.SynchronizeLogCommand(SynchronizeAction.Clear, LogStatus.Ok, "");
            services.SynchronizeLogCommand(SynchronizeAction.Append, LogStatus.Ok, "sent from another program");
            Assert.Contains("sent from another program", services.SynchronizeLogCommand(SynchronizeAction.Get, LogStatus.Ok, "1000"));
            // The licence check stands behind the remote query too.
            Assert.False(services.GetDebugModeQuery());
            services.ReloadExtensionsCommand();
            // A command of the project run by its name from there: its output comes back by name.
            var outputs = services.ExecuteJournalCommand("Extensions.SynchronizeLog", new System.Collections.Generic.Dictionary<string, object>
                { { "Action", SynchronizeAction.Get }, { "Status", LogStatus.Ok }, { "Message", "1000" } }, new System.Collections.Generic.List<string> { "Content" });
            Assert.Contains("sent from another program", (string)outputs["Content"]);
        }

        /// <summary>The ACT services registry of another program (the program that started the host), in a domain of its own.</summary>
        public class ServicesRegistry : MarshalByRefObject
        {
            private Melmedex.ACT.Core.Remoting.Services services;
            private Melmedex.ACT.Interfaces.Common.IProjectExtAPI project;
            public string Connected;

            public int Start()
            {
                services = Melmedex.ACT.Core.Remoting.Services.CreateServices(null, "Remote", false);
                services.ClientConnected += (sender, e) => { if (e.ServiceType == typeof(Melmedex.ACT.Interfaces.Common.IProjectExtAPI)) { Connected = e.Name; project = (Melmedex.ACT.Interfaces.Common.IProjectExtAPI)e.Service; } };
                return services.RemotingServerUri.Port;
            }

            public string ProjectContext() { return project.Context; }

            public void Stop() { services.Dispose(); }
        }

        /// <summary>A table of the process's remoting runtime: its published objects and services (by URI), its well-known services.</summary>
        private static System.Collections.Hashtable RemotingTable(Type type, string name)
        {
            return (System.Collections.Hashtable)type.GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        }

        [Fact]
        public void TheProjectConnectsToTheACTServicesOfAnotherProgramAndDisconnects()
        {
            OpenProjectWithExtensions();
            ApplicationContext project = ApplicationRepository.GetApplication("Project").ApplicationContext;
            var repository = Melmedex.ACT.Language.Core.Repository.GetOrCreate();
            var remoteRepositories = (System.Collections.IDictionary)typeof(Melmedex.ACT.Language.Core.Repository).GetField("RemoteRepositories", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(repository);
            string currentUri = repository.CurrentUri;
            var knownRepositories = remoteRepositories.Keys.Cast<object>().ToList();
            // The connection's services are process-wide: what it publishes goes after the test, and what others published
            // under the same names before it (the services of another test's peer) comes back.
            System.Collections.Hashtable published = RemotingTable(typeof(System.Runtime.Remoting.RemotingServices), "uri_hash");
            System.Collections.Hashtable wellKnown = RemotingTable(typeof(System.Runtime.Remoting.RemotingConfiguration), "wellKnownServiceEntries");
            System.Collections.Hashtable publishedBefore, wellKnownBefore = new System.Collections.Hashtable(wellKnown);
            lock (published)
            {
                publishedBefore = new System.Collections.Hashtable(published);
                published.Remove("IServicesRegistration");
                published.Remove("RemoteRepository");
            }
            AppDomain domain = AppDomain.CreateDomain("p088-registry", null, AppDomain.CurrentDomain.SetupInformation);
            ServicesRegistry registry = null;
            try
            {
                registry = (ServicesRegistry)domain.CreateInstanceAndUnwrap(typeof(ServicesRegistry).Assembly.FullName, typeof(ServicesRegistry).FullName);
                int port = registry.Start();
                // The registry's address is this machine's: the program that starts the host hands it over.
                int failed = runner.Run(new[] { "ACT.ConnectToServer Id=\"p088\" Uri=\"tcp://127.0.0.1:" + port + "/\"" });
                Assert.True(failed == 0, output.ToString());
                // The project registered its API there, and the registry calls it back.
                Assert.Equal("p088_Project", registry.Connected);
                Assert.Equal("Project", registry.ProjectContext());
                Assert.Equal(0, runner.Run(new[] { "ACT.DisconnectFromServer Id=\"p088\" Uri=\"\"" }));
                Assert.Null(System.Runtime.Remoting.Channels.ChannelServices.GetChannel("ACTServices"));
            }
            finally
            {
                if (registry != null) registry.Stop();
                AppDomain.Unload(domain);
                var channel = System.Runtime.Remoting.Channels.ChannelServices.GetChannel("ACTServices");
                if (channel != null) System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(channel);
                // 079's disconnect keeps its connection (Client) and the services' instance when the disconnect did not run:
                // the next connection of the process makes new ones.
                typeof(ApplicationContext).GetProperty("Client").SetValue(project, null);
                typeof(Melmedex.ACT.Core.Remoting.Services).GetField("Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                lock (published)
                {
                    foreach (System.Collections.DictionaryEntry entry in new System.Collections.Hashtable(published))
                    {
                        if (publishedBefore.ContainsKey(entry.Key)) continue;
                        var field = entry.Value.GetType().GetField("_serverObject", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        var served = field == null ? null : field.GetValue(entry.Value) as MarshalByRefObject;
                        if (served != null) System.Runtime.Remoting.RemotingServices.Disconnect(served);
                        published.Remove(entry.Key);
                    }
                    foreach (System.Collections.DictionaryEntry entry in publishedBefore) published[entry.Key] = entry.Value;
                }
                lock (wellKnown)
                {
                    wellKnown.Clear();
                    foreach (System.Collections.DictionaryEntry entry in wellKnownBefore) wellKnown[entry.Key] = entry.Value;
                }
                foreach (object uri in remoteRepositories.Keys.Cast<object>().Except(knownRepositories).ToList()) remoteRepositories.Remove(uri);
                repository.CurrentUri = currentUri;
            }
        }

        [Fact]
        public void TheExtensionsMenuListsTheExtensionsAndRefusesTheLicensedEntries()
        {
            OpenProjectWithExtensions("Extensions.LoadExtension Id=\"Hello\"",
                // The manager shows the extension (its row is right-clicked) and unloads it from the row's menu.
                "gui \"Manage Extensions...\" answer=\"select=Hello (menu);menu=Unload;Close\"",
                "gui \"Build Binary Extension...\"", "gui \"Open App Builder\"");
            string text = output.ToString();
            Assert.DoesNotContain("error at line 4", text);
            // Both need the ACT licence, which the licence check refuses: the menu does not offer them.
            Assert.Contains("error at line 5: gui \"Build Binary Extension...\"", text);
            Assert.Contains("error at line 6: gui \"Open App Builder\"", text);
        }

        [Fact]
        public void AnExtensionIsBuiltInstalledAndUninstalled()
        {
            string folder = OpenProjectWithExtensions();
            string built = Path.Combine(folder, "built"), installed = Path.Combine(folder, "installed");
            Directory.CreateDirectory(built);
            // The scripted extension is built as a binary one, installed into another folder and uninstalled there.
            int failed = runner.Run(new[] { "Extensions.BuildBinaryExtension Id=\"Hello\" OutputFolder=\"" + built + "\" SecurityOption=0",
                "Extensions.InstallExtension ExtensionFileName=\"" + Path.Combine(built, "Hello.wbex") + "\" InstallFolder=\"" + installed + "\"" });
            Assert.True(failed == 0, output.ToString());
            Assert.True(File.Exists(Path.Combine(installed, "Hello.wbex")));
            failed = runner.Run(new[] { "Extensions.UninstallExtension Id=\"Hello\" Format=\"Binary\"", "Extensions.UninstallExtension Id=\"Hello\" Format=\"Binary\"" });
            Assert.False(File.Exists(Path.Combine(installed, "Hello.wbex")));
            Assert.Equal(1, failed);
            Assert.Contains("Unable to find extension.", output.ToString());
        }

        [Fact]
        public void TheButtonOfAnExtensionsToolbarRunsItsCallbackFromTheHostsScreen()
        {
            // Once the host's screen shows its views, the project's ACT application is no longer in batch: as it was after.
            var project = ApplicationRepository.GetApplication("Project");
            bool batch = project == null || project.IsBatch;
            try
            {
                // Loaded from the Extensions menu, Hello's toolbar shows; its button reloads the extensions (its callback's
                // ExtAPI.ReloadExtensions, run by the host's GUI as its operation ACTUICall).
                OpenProjectWithExtensions("gui \"Manage Extensions...\" answer=\"select=Hello (menu);menu=Load;Close\"",
                    "Extensions.SynchronizeLog Action=Clear Status=Ok Message=\"\"", "gui \"Reload the extensions\"",
                    "Extensions.SynchronizeLog Action=Get Status=Ok Message=\"1000\" -> log");
                string text = output.ToString();
                Assert.False(text.Contains("error at line"), text);
                Assert.Contains("Extension Hello loaded for context Project", text.Substring(text.LastIndexOf("SynchronizeLog")));
            }
            finally
            {
                runner.Run(new[] { "Extensions.UnloadExtension Id=\"Hello\"" });
                typeof(Melmedex.ACT.Core.Application.ApplicationAPI).GetProperty("IsBatch").SetValue(ApplicationRepository.GetApplication("Project"), batch);
            }
        }

        [Fact]
        public void ALoadedExtensionReloadedRunsItsChangedScript()
        {
            string folder = OpenProjectWithExtensions("Extensions.LoadExtension Id=\"Hello\"");
            File.WriteAllText(Path.Combine(folder, "ACT", "extensions", "Hello", "main.py"), "greeting = 'Hello again'\n");
            int failed = runner.Run(new[] { "Extensions.ReloadOneExtension Id=\"Hello\"" });
            Assert.True(failed == 0, output.ToString());
            var extension = ApplicationRepository.GetApplication("Project").ApplicationContext.Extensions.Single(e => e.Name == "Hello");
            Assert.Equal("Hello again", (string)extension.ScriptScope.GetVariable("greeting"));
            runner.Run(new[] { "Extensions.UnloadExtension Id=\"Hello\"" });
        }

        [Fact]
        public void ThePreferenceFileOfACTIsWritten()
        {
            string folder = Path.Combine(Path.GetTempPath(), "p088-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            int failed = runner.Run(new[] { "Extensions.GenerateACTPreferenceFile ExportDirectory=\"" + folder + "\"" });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("ACT_DebugMode", File.ReadAllText(Path.Combine(folder, "ACTPreferences.xml")));
        }

        /// <summary>The Pipeline extension loaded and its system made from its workflow's task group, with its two cells.</summary>
        private static readonly string[] PipelineSystem =
        {
            "Extensions.LoadExtension Id=\"Pipeline\"",
            "Schematic.CreateSystemFromTemplate Template=\"PipelineTemplate\" -> sys",
            "Schematic.GetContainer System=$sys ComponentName=ProducerTemplate -> producer",
            "Schematic.GetContainer System=$sys ComponentName=ConsumerTemplate -> consumer",
            "Schematic.GetComponent System=$sys Name=ProducerTemplate -> producerCell",
            "Schematic.GetComponent System=$sys Name=ConsumerTemplate -> consumerCell",
            "ACT.GetTransferData Container=$producer -> transfer",
        };

        private string RunOnPipeline(params string[] lines)
        {
            OpenProjectWithExtensions(PipelineSystem.Concat(lines).ToArray());
            string text = output.ToString();
            Assert.False(text.Contains("error at line"), text);
            return text;
        }

        /// <summary>The workflow's ACT object (the task's properties) in the cell's container.</summary>
        private DataReference ActObject(string cell)
        {
            var project = runner.Session.Project;
            var container = TemplateCells.Of(project, cell).Single();
            return project.GetDataReferencesByType(container, "ACTObject").Single();
        }

        [Fact]
        public void ASavedProjectBringsItsExtensionsWhenOpenedAgain()
        {
            string folder = OpenProjectWithExtensions(PipelineSystem);
            string project = Path.Combine(folder, "p.wbpj");
            runner.Run(new[] { "Project.Save FilePath=" + project + " Overwrite=true" });
            // The project keeps a copy of the extension it uses: the user folder's goes, the opened project loads its own.
            Directory.Delete(Path.Combine(folder, "ACT", "extensions", "Pipeline"), true);
            File.Delete(Path.Combine(folder, "ACT", "extensions", "Pipeline.xml"));
            int failed = runner.Run(new[] { "Project.Open FilePath=" + project, "Schematic.CreateSystemFromTemplate Template=\"PipelineTemplate\" -> sys",
                "Schematic.GetComponent System=$sys Name=ProducerTemplate -> cell", "Schematic.UpdateComponent Component=$cell",
                "Schematic.GetContainer System=$sys ComponentName=ProducerTemplate -> producer", "ACT.GetTransferData Container=$producer -> data",
                "ACT.GetTransferDataValue TransferData=$data Key=Numbers" });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("Value = 1,2,3", output.ToString());
            Assert.Contains(ApplicationRepository.GetApplication("Project").ApplicationContext.Extensions, e => e.Name == "Pipeline");
        }

        [Fact]
        public void AWorkflowsCellsAndTheirDataComeBackWithTheOpenedProject()
        {
            string folder = OpenProjectWithExtensions(PipelineSystem.Concat(new[] { "Schematic.UpdateComponent Component=$producerCell" }).ToArray());
            string project = Path.Combine(folder, "p.wbpj");
            // The opened project's containers are read from its file: the producer's numbers are there, and the consumer
            // takes them through its connection and sums them.
            int failed = runner.Run(new[] { "Project.Save FilePath=" + project + " Overwrite=true", "Project.Open FilePath=" + project,
                "ACT.GetTransferDataValue TransferData=$transfer Key=Numbers", "Schematic.UpdateComponent Component=$consumerCell",
                "Schematic.GetContainer System=$sys ComponentName=ConsumerTemplate -> consumer",
                "ACT.GetTransferData Container=$consumer -> sum", "ACT.GetTransferDataValue TransferData=$sum Key=Sum" });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("Value = 1,2,3", output.ToString());
            Assert.Contains("Value = 6", output.ToString());
        }

        [Fact]
        public void AProjectSavedByAnOlderAddinIsMigratedWhenOpened()
        {
            string folder = OpenProjectWithExtensions(PipelineSystem);
            string project = Path.Combine(folder, "p.wbpj");
            runner.Run(new[] { "Project.Save FilePath=" + project + " Overwrite=true" });
            // The project as version 4.1 of the add-in saved it: its tasks' containers have no generic transfer entity.
            var document = new System.Xml.XmlDocument();
            document.Load(project);
            ((System.Xml.XmlElement)document.SelectSingleNode("/Project/Addins/Addin[@sub-name='Melmedex.ACT.WorkBench.Addin']")).SetAttribute("version", "4.1");
            foreach (System.Xml.XmlNode entity in document.SelectNodes("/Project/Contents/Container/Object[starts-with(@type, 'Melmedex.ACT.WorkBenchData.Schematic.Data.GenericTransferEntity,')]").Cast<System.Xml.XmlNode>().ToList())
                entity.ParentNode.RemoveChild(entity);
            document.Save(project);
            // The add-in's migration gives each task of a template with generic transfer its entity again.
            int failed = runner.Run(new[] { "Project.Open FilePath=" + project, "Schematic.GetContainer System=$sys ComponentName=ConsumerTemplate -> consumer",
                "ACT.GetTransferData Container=$consumer -> migrated" });
            Assert.True(failed == 0, output.ToString());
            Assert.Matches("TransferData = GeneralTransfer:Consumer#\\d+/transferData", output.ToString());
        }

        [Fact]
        public void AProjectSavedUnderTheAddinsFormerNamespaceIsMigratedByItsHandlers()
        {
            string folder = OpenProjectWithExtensions(PipelineSystem.Concat(new[] { "Schematic.UpdateComponent Component=$producerCell" }).ToArray());
            string project = Path.Combine(folder, "p.wbpj");
            runner.Run(new[] { "Project.Save FilePath=" + project + " Overwrite=true" });
            // The project as the add-in saved it under its former name (version 3.0): its entry, the add-in list and its
            // tasks' container type name the former namespace.
            const string current = "Melmedex.ACT.WorkBench.Addin", former = "Melmedex.OBRITEC.Core.Addin";
            var document = new System.Xml.XmlDocument();
            document.Load(project);
            var addins = (System.Xml.XmlElement)document.SelectSingleNode("/Project/Addins");
            var addin = (System.Xml.XmlElement)addins.SelectSingleNode("Addin[@sub-name='" + current + "']");
            addin.SetAttribute("sub-name", former);
            addin.SetAttribute("version", "3.0");
            addins.SetAttribute("addin-list", addins.GetAttribute("addin-list").Replace(current, former));
            foreach (System.Xml.XmlElement container in document.SelectNodes("/Project/Contents/Container[@type='" + current + ":ACTCustomComponentContainerType']"))
                container.SetAttribute("type", former + ":ACTCustomComponentContainerType");
            document.Save(project);
            // The add-in's namespace and container type handlers give the add-in its entry and its containers back: the
            // consumer's task takes the producer's numbers and sums them.
            int failed = runner.Run(new[] { "Project.Open FilePath=" + project, "Schematic.UpdateComponent Component=$consumerCell",
                "Schematic.GetContainer System=$sys ComponentName=ConsumerTemplate -> consumer",
                "ACT.GetTransferData Container=$consumer -> sum", "ACT.GetTransferDataValue TransferData=$sum Key=Sum" });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("Value = 6", output.ToString());
        }

        [Fact]
        public void AContainerKeptBeforeTheProjectIsOpenedAgainIsRefreshedInTheOpenedProject()
        {
            string folder = OpenProjectWithExtensions(PipelineSystem.Concat(new[] { "Schematic.UpdateComponent Component=$producerCell" }).ToArray());
            string project = Path.Combine(folder, "p.wbpj");
            // $consumer was kept before the Open: the line gets the opened project's container of that name.
            int failed = runner.Run(new[] { "Project.Save FilePath=" + project + " Overwrite=true", "Project.Open FilePath=" + project,
                "ACT.RefreshComponent Container=$consumer", "ACT.GetInputData Container=$consumer" });
            Assert.True(failed == 0, output.ToString());
            Assert.Matches("Data = \\{GeneralTransfer: \\[GeneralTransfer:Producer#\\d+/transferData\\]\\}", output.ToString());
        }

        [Fact]
        public void AWorkflowSystemIsMadeAndItsUpdateRunsTheTaskCallback()
        {
            // The cell's update runs the extension's produce() in this process; it hands its numbers on as transfer data.
            string text = RunOnPipeline("Schematic.UpdateComponent Component=$producerCell",
                "ACT.GetTransferDataValue TransferData=$transfer Key=Numbers");
            Assert.Contains("System = System:Schematic#2/Pipeline", text);
            Assert.Contains("Value = 1,2,3", text);
        }

        [Fact]
        public void TheSecondTaskRetrievesTheDataOfTheFirst()
        {
            string text = RunOnPipeline("Schematic.UpdateComponent Component=$producerCell",
                "Schematic.UpdateComponent Component=$consumerCell", "ACT.GetTransferData Container=$consumer -> sum",
                "ACT.GetTransferDataValue TransferData=$sum Key=Sum", "ACT.GetOutputData Container=$producer");
            // The consumer's refresh retrieved the producer's transfer data through its connection; its callback summed 1,2,3.
            Assert.Contains("Value = 6", text);
            Assert.Contains("Data = {Numbers: [Numbers:Producer#4/DynamicDataObject], GeneralTransfer: [GeneralTransfer:Producer#4/transferData]}", text);
        }

        [Fact]
        public void AListInTheTransferDataDictionaryIsKeptAsAList()
        {
            string text = RunOnPipeline("ACT.SetTransferDataDictionary Entity=$transfer Value={Numbers: [7, 8]}", "ACT.GetTransferDataValue TransferData=$transfer Key=Numbers");
            Assert.Contains("Value = [7, 8]", text);
        }

        [Fact]
        public void TheTransferDataIsRetrievedOnlyThroughAConnectionItGave()
        {
            string text = RunOnPipeline("ACT.SetTransferDataDictionary Entity=$transfer Value={Numbers: \"7,8\"}", "ACT.GetTransferDataValue TransferData=$transfer Key=Numbers");
            Assert.Contains("Value = 7,8", text);
            var context = runner.Session.CommandManager.RootContext;
            var project = runner.Session.Project;
            DataReference transfer = project.GetDataReferencesByType(TemplateCells.Of(project, "ProducerTemplate").Single(), "GeneralTransfer").Single();
            // The generic connection (043 registers a command of the same name: it runs through 088's own invoker) gives a
            // key that retrieves the entity; a key it did not give retrieves nothing.
            Guid key = Melmedex.ACT.WorkBench.Schematic.Commands.AcquireGenericTransferDataConnectionCommand.InvokeAndWait(context, transfer, "Guid");
            Func<Guid, DataReference> retrieve = k =>
            {
                var data = new Output<DataReference>();
                context.InvokeAsync("ACT.RetrieveData", new ArgumentDictionary { { "Entity", transfer }, { "ConnectionKey", k }, { "Data", data } }).Wait();
                return data.Get();
            };
            Assert.Equal(transfer, retrieve(key));
            Assert.Null(retrieve(Guid.NewGuid()));
        }

        [Fact]
        public void TheTransferEntitysReaderReadsItsData()
        {
            RunOnPipeline("ACT.SetTransferDataValue Entity=$transfer PropertyName=Numbers Value=\"4,5\"");
            var project = runner.Session.Project;
            DataReference transfer = project.GetDataReferencesByType(TemplateCells.Of(project, "ProducerTemplate").Single(), "GeneralTransfer").Single();
            Assert.Equal("4,5", Melmedex.ACT.WorkBenchData.Schematic.Data.GenericTransferEntityReader.GetTransferData(transfer, project)["Numbers"]);
        }

        [Fact]
        public void TheReportOfATaskIsWhatItsCallbackWrites()
        {
            RunOnPipeline("Schematic.UpdateComponent Component=$producerCell");
            var report = new Melmedex.ReportUtility.Interop.Report(Path.Combine(Path.GetTempPath(), "p088-report.html"));
            var container = TemplateCells.Of(runner.Session.Project, "ProducerTemplate").Single();
            runner.Session.CommandManager.RootContext.InvokeAsync("ACT.CreateComponentReportContent", new ArgumentDictionary { { "Container", container }, { "ReportObject", report } }).Wait();
            Assert.Contains("Made: 1,2,3", report.GenerateReportXml());
        }

        [Fact]
        public void TransferDataSetByCommandIsWhatTheTaskHandsOn()
        {
            string text = RunOnPipeline("ACT.SetTransferDataValue Entity=$transfer PropertyName=Numbers Value=\"4,5\"",
                "Schematic.UpdateComponent Component=$consumerCell", "ACT.GetTransferData Container=$consumer -> sum",
                "ACT.GetTransferDataDictionary TransferData=$sum");
            Assert.Contains("Value = {Sum: 9}", text);
        }

        [Fact]
        public void ACustomEntityPropertySetIsTheTasksInputAtTheUpdate()
        {
            RunOnPipeline();
            var context = runner.Session.CommandManager.RootContext;
            DataReference producer = ActObject("ProducerTemplate");
            context.InvokeAsync("ACT.SetCustomEntityPropertyValue", new ArgumentDictionary { { "Entity", producer }, { "PropertyName", "Count" }, { "Value", 4 } }).Wait();
            var count = new Output<object>();
            context.InvokeAsync("ACT.GetCustomEntityPropertyValue", new ArgumentDictionary { { "Entity", producer }, { "PropertyName", "Count" }, { "Value", count } }).Wait();
            Assert.Equal(4, count.Get());
            runner.Run(new[] { "Schematic.UpdateComponent Component=$producerCell", "ACT.GetTransferDataValue TransferData=$transfer Key=Numbers" });
            Assert.Contains("Value = 1,2,3,4", output.ToString());
        }

        [Fact]
        public void DeletingTheSecondTaskReleasesItsConnectionToTheFirst()
        {
            string text = RunOnPipeline("ACT.GetCustomEntityPropertyValue Entity=$transfer PropertyName=Guids",
                "ACT.DeleteComponent Container=$consumer", "ACT.GetCustomEntityPropertyValue Entity=$transfer PropertyName=Guids");
            Assert.Matches("Value = \\[[0-9a-f-]{36}\\][\\s\\S]*Value = \\[\\]", text);
        }

        [Fact]
        public void ResetRunsTheTaskCallbackThatClearsItsData()
        {
            string text = RunOnPipeline("Schematic.UpdateComponent Component=$producerCell", "ACT.ResetComponent Container=$producer",
                "ACT.GetTransferDataDictionary TransferData=$transfer");
            Assert.Contains("Value = {}", text);
        }

        [Fact]
        public void RefreshRetrievesTheDataOfTheSources()
        {
            string text = RunOnPipeline("ACT.GetInputData Container=$consumer", "ACT.RefreshComponent Container=$consumer", "ACT.GetInputData Container=$consumer");
            Assert.Contains("Data = {}", text);
            Assert.Contains("Data = {GeneralTransfer: [GeneralTransfer:Producer#4/transferData]}", text);
        }

        [Fact]
        public void TheSecondTaskCanUseTheTransferTypeOfTheFirst()
        {
            RunOnPipeline();
            var schematic = Melmedex.ProjectSchematic.Schematic.StaticContainer(runner.Session.Project);
            var templates = runner.Session.TemplateRepository.ComponentTemplates;
            var types = new Output<System.Collections.Generic.List<string>>();
            runner.Session.CommandManager.RootContext.InvokeAsync("ACT.CanTransferDataQuery", new ArgumentDictionary
            {
                { "SourceComponentTemplate", Melmedex.ProjectSchematic.Data.ComponentTemplateEntity.For(schematic, templates["ProducerTemplate"]).GetDataReference() },
                { "TargetComponentTemplate", Melmedex.ProjectSchematic.Data.ComponentTemplateEntity.For(schematic, templates["ConsumerTemplate"]).GetDataReference() },
                { "SourceSystemProperties", new Melmedex.ProjectSchematic.SystemPropertyDictionary() },
                { "TargetSystemProperties", new Melmedex.ProjectSchematic.SystemPropertyDictionary() },
                { "CanUseDataTypes", types },
            }).Wait();
            // The producer gives Numbers and the general transfer; the consumer takes only the latter.
            Assert.Equal(new[] { "GeneralTransfer" }, types.Get());
        }

        [Fact]
        public void ADuplicatedCellIsACopyOfTheOriginal()
        {
            RunOnPipeline("ACT.SetTransferDataValue Entity=$transfer PropertyName=Numbers Value=\"4,5\"");
            var project = runner.Session.Project;
            var context = runner.Session.CommandManager.RootContext;
            var system = Melmedex.ProjectSchematic.Schematic.StaticContainer(project).GetDataObjectsByType<Melmedex.ProjectSchematic.Data.SystemEntity>().Single();
            var copy = new Output<DataContainerReference>();
            // What the schematic's duplicate hands the task's command: the new system's properties and the containers copied before.
            context.InvokeAsync("ACT.DuplicateComponent", new ArgumentDictionary { { "Name", "ProducerCopy" }, { "Container", system.ContainsContainers[0] },
                { "AllSystemProperties", system.Properties }, { "UpstreamContainerMap", new System.Collections.Generic.Dictionary<DataContainerReference, DataContainerReference>() },
                { "CreatedContainer", copy } }).Wait();
            var transfer = new Output<DataReference>();
            context.InvokeAsync("ACT.GetTransferData", new ArgumentDictionary { { "Container", copy.Get() }, { "TransferData", transfer } }).Wait();
            Assert.NotEqual(system.ContainsContainers[0], transfer.Get().Container);
            var numbers = new Output<object>();
            context.InvokeAsync("ACT.GetTransferDataValue", new ArgumentDictionary { { "TransferData", transfer.Get() }, { "Key", "Numbers" }, { "Value", numbers } }).Wait();
            Assert.Equal("4,5", Convert.ToString(numbers.Get()));
        }

        [Fact]
        public void ACopiedSystemsCellsAreDuplicatesOfTheOriginals()
        {
            // The schematic's copy of the system duplicates each cell through its template's duplicate command (ACT.DuplicateComponent).
            string text = RunOnPipeline("ACT.SetTransferDataValue Entity=$transfer PropertyName=Numbers Value=\"4,5\"", "Schematic.CopySystem System=$sys -> copy",
                "Schematic.GetContainer System=$copy ComponentName=ProducerTemplate -> producerCopy", "ACT.GetTransferData Container=$producerCopy -> copied",
                "ACT.GetTransferDataValue TransferData=$copied Key=Numbers");
            Assert.Contains("Value = 4,5", text);
            var project = runner.Session.Project;
            Assert.Equal(2, TemplateCells.Of(project, "ProducerTemplate").Count());
        }

        /// <summary>
        /// The system of the Pipeline's task with a job (RemoteSum: its solver sums 1..4), made and updated with the
        /// solver program found where the start finds it, and with the update option given (null: the default).
        /// </summary>
        private string UpdateTheSolverTask(string updateOption, string solverFolder = null, string pendingWait = null)
        {
            string[] setup = { "Extensions.LoadExtension Id=\"Pipeline\"", "Schematic.CreateSystemFromTemplate Template=\"RemoteSumTemplate\" -> remote",
                "Schematic.GetComponent System=$remote Name=SolverTemplate -> solverCell", "Schematic.GetContainer System=$remote ComponentName=SolverTemplate -> solver" };
            string[] update = { "Schematic.UpdateComponent Component=$solverCell", "ACT.GetTransferData Container=$solver -> solved",
                "ACT.GetTransferDataValue TransferData=$solved Key=Sum" };
            string tests = Path.GetDirectoryName(new Uri(typeof(ActWorkBenchTests).Assembly.CodeBase).LocalPath);
            var settings = new System.Collections.Generic.Dictionary<string, string> { { "AWP_ROOT182", solverFolder ?? Path.GetFullPath(Path.Combine(tests, "../../../stubs/MelmedexSolver/bin/Debug")) },
                { "MELMEDEX_SYSDIR", "linx64" }, { "MELMEDEX_PENDING_UPDATE_WAIT", pendingWait } };
            // The start's own settings (HostRun sets MELMEDEX_SYSDIR) come back after the test.
            var before = settings.ToDictionary(setting => setting.Key, setting => Environment.GetEnvironmentVariable(setting.Key));
            foreach (var setting in settings) Environment.SetEnvironmentVariable(setting.Key, setting.Value);
            try
            {
                OpenProjectWithExtensions(setup);
                if (updateOption != null)
                {
                    // The cell's solve settings, as its properties set them.
                    var project = runner.Session.Project;
                    var container = TemplateCells.Of(project, "SolverTemplate").Single();
                    DataReference settingsEntity = project.GetDataReferencesByType(container, "ComponentSolveSettings").Single();
                    runner.Session.CommandManager.RootContext.InvokeAsync("ACT.SetCustomEntityPropertyValue", new ArgumentDictionary { { "Entity", settingsEntity },
                        { "PropertyName", "UpdateOption" }, { "Value", Enum.Parse(typeof(Melmedex.JobManager.Data.JobRunMode), updateOption) } }).Wait();
                }
                runner.Run(update);
            }
            finally
            {
                foreach (var setting in before) Environment.SetEnvironmentVariable(setting.Key, setting.Value);
            }
            return output.ToString();
        }

        /// <summary>The working folder of the solver task's job (where its input, output and commands files go).</summary>
        private string SolverJobFolder()
        {
            return Directory.GetDirectories(runner.Session.Project.FileManager.ProjectFilesDirectoryPath, "ACT", SearchOption.AllDirectories).Single();
        }

        [Fact]
        public void ATaskWithAJobIsUpdatedInTheBackgroundAndReconnected()
        {
            string text = UpdateTheSolverTask(null);
            // The solver program ran on the input the task wrote; the reconnect read its output, and the files went.
            Assert.False(text.Contains("error at line"), text);
            Assert.Contains("Value = 10", text);
            Assert.False(File.Exists(Path.Combine(SolverJobFolder(), "sum.out")));
        }

        [Fact]
        public void ATaskWithAJobIsSolvedByTheRemoteSolveManagerOrInProcess()
        {
            string text = UpdateTheSolverTask("UseRsmConfiguration");
            Assert.False(text.Contains("error at line"), text);
            Assert.Contains("Value = 10", text);
            // The job's program for the solve manager: this platform's application (mono) and its arguments.
            string commands = File.ReadAllText(Path.Combine(SolverJobFolder(), "commands.xml"));
            Assert.Contains("mono", commands);
            Assert.Contains("sum.inp", commands);
        }

        [Fact]
        public void ALocalUpdateOfATaskWithAJobRunsItsCallbackInProcess()
        {
            // No solver program: the task's update callback sums in this process.
            string text = UpdateTheSolverTask("Local", Path.GetTempPath());
            Assert.False(text.Contains("error at line"), text);
            Assert.Contains("Value = 10", text);
        }

        [Fact]
        public void AnUpdateStillPendingIsStoppedAndTheTaskCancelled()
        {
            // No solver program where the job names it: no output comes back, and the host interrupts the update.
            string text = UpdateTheSolverTask(null, Path.GetTempPath(), "1");
            Assert.Contains("The update was interrupted", text);
            // The task's cancellation callback ran, and the job's files went.
            Assert.Contains("Value = -1", text);
            Assert.False(File.Exists(Path.Combine(SolverJobFolder(), "sum.inp")));
        }

        [Fact]
        public void TheSignalsOfATaskTellTheTasksDownstream()
        {
            string text = RunOnPipeline("Schematic.UpdateComponent Component=$producerCell", "ACT.RefreshComponent Container=$consumer",
                "Schematic.GetModifiedUpstreamContainers Container=$consumer", "ACT.SignalTaskOutputsGenerated Container=$producer",
                "Schematic.GetModifiedUpstreamContainers Container=$consumer", "ACT.RefreshComponent Container=$consumer",
                "ACT.SignalTaskModified Container=$producer", "Schematic.GetModifiedUpstreamContainers Container=$consumer");
            // Up to date after the refresh; the producer's new outputs, then its modification, make it a changed source again.
            Assert.Matches("ModifiedContainers = \\[\\][\\s\\S]*ModifiedContainers = \\[Producer#4\\][\\s\\S]*ModifiedContainers = \\[Producer#4\\]", text);
            Assert.Equal(3, text.Split(new[] { "ModifiedContainers = " }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void AContainerMethodIsInvokedByItsName()
        {
            // A task's container offers no Edit: the ACT log tells so. An AQWA model's Reset is the command its type offers.
            string text = RunOnPipeline("ACT.InvokeContainerMethod Container=$producer CommandName=Edit", "Extensions.SynchronizeLog Action=Get Status=Ok Message=\"1000\"",
                "Schematic.CreateSystemFromTemplate Template=\"Hydrodynamic Diffraction (AQWA)\" -> aqwa",
                "Schematic.GetContainer System=$aqwa ComponentName=AQWAModelCellTemplate -> model", "ACT.InvokeContainerMethod Container=$model CommandName=Reset");
            Assert.Contains("Error attempting to invoke method Edit on Producer#4.  Method does not exist!", text);
            var project = runner.Session.Project;
            DataReference model = project.GetDataReferencesByType(TemplateCells.Of(project, "AQWAModelCellTemplate").Single(), "AqwaModel").Single();
            Assert.Equal(1, project.GetProperty(model, "RefreshChanges"));
        }

        [Fact]
        public void ACallbackIsRunAsACommand()
        {
            OpenProjectWithExtensions();
            var root = runner.Session.CommandManager.RootContext;
            object ranIn = null;
            root.InvokeAsync("ACT.ExecuteCallback", new ArgumentDictionary { { "Action", (Action)(() => ranIn = CurrentContext.AsCommandContext) } }).Wait();
            Assert.NotNull(ranIn);
        }

        /// <summary>The Pipeline extension's GUID: the wizard commands know an extension by it.</summary>
        private const string PipelineGuid = "5B0D7E3A-2C41-4F7B-8E61-0A9C3D2F7B14";

        [Fact]
        public void AWizardOfAnExtensionGoesThroughItsStepsWhereTheHostRunsInteractively()
        {
            // The host runs the wizard commands from its screen (its start page and wizard pane), not from a journal.
            bool interactive = Melmedex.UI.UIManager.IsRunningInteractively;
            Melmedex.UI.UIManager.IsRunningInteractively = true;
            try
            {
                RunOnPipeline("Wizard.StartWizard ExtensionId=\"" + PipelineGuid + "\" WizardName=\"Setup\"", "Wizard.ActivateNextStep",
                    "Wizard.ActivatePreviousStep", "Wizard.StopCurrentWizardOnExit", "Wizard.ExitCurrentWizard");
            }
            finally
            {
                Melmedex.UI.UIManager.IsRunningInteractively = interactive;
                // The wizard's panels started the process's browser and its channel: stopped as the renderer's end stops them.
                Melmedex.ACT.Core.UI.BrowserConnector.StopBrowserExecutable();
            }
            var extension = ApplicationRepository.GetApplication("Project").ApplicationContext.Extensions.Single(e => string.Equals(e.UniqueId, PipelineGuid, StringComparison.OrdinalIgnoreCase));
            Assert.Equal(new object[] { "show Start", "show Finish", "show Start" }, ((System.Collections.IEnumerable)extension.ScriptScope.GetVariable("wizard_steps")).Cast<object>());
        }

        [Fact]
        public void AnotherProgramOfThisMachineStepsThroughTheWizardOverRemoting()
        {
            bool interactive = Melmedex.UI.UIManager.IsRunningInteractively;
            Melmedex.UI.UIManager.IsRunningInteractively = true;
            try
            {
                RunOnPipeline("Wizard.StartWizard ExtensionId=\"" + PipelineGuid + "\" WizardName=\"Setup\"");
                // The wizards' data and steps of the add-in's remoting services, called from this machine (with no wizard of their own to copy).
                string portFile = Path.Combine(Path.GetTempPath(), "OBRITEC_" + Process.GetCurrentProcess().Id + ".port");
                var services = (IQCServices)Activator.GetObject(typeof(IQCServices), "tcp://127.0.0.1:" + int.Parse(File.ReadAllText(portFile).Trim()) + "/QCServices.rem");
                Assert.NotEmpty(services.GetWizardsData());
                services.ActivateNextWizardStep(null);
                services.ActivatePreviousWizardStep(null);
                services.StopCurrentWizardOnExit();
                services.ExitCurrentWizard();
            }
            finally
            {
                Melmedex.UI.UIManager.IsRunningInteractively = interactive;
                Melmedex.ACT.Core.UI.BrowserConnector.StopBrowserExecutable();
            }
            var extension = ApplicationRepository.GetApplication("Project").ApplicationContext.Extensions.Single(e => string.Equals(e.UniqueId, PipelineGuid, StringComparison.OrdinalIgnoreCase));
            Assert.Equal(new object[] { "show Start", "show Finish", "show Start" }, ((System.Collections.IEnumerable)extension.ScriptScope.GetVariable("wizard_steps")).Cast<object>());
        }

        [Fact]
        public void TheStartPageOpenedFromAJournalListsTheWizardsOfTheExtensions()
        {
            try
            {
                // Outside the host's screen a wizard does not start, not even one no extension has; the start page opens.
                RunOnPipeline("Wizard.StartWizard ExtensionId=\"Nope\" WizardName=\"None\"", "Wizard.OpenStartPage");
                // The ACT start page, or its wizards' page where a wizard ended last.
                var shown = Addin.WizardContainer.CurrentPanel;
                var wizards = shown as Melmedex.ACT.Core.UI.Panels.WizardStartPageUIPanel ?? ((Melmedex.ACT.Core.UI.Panels.StartPageUIPanel)shown).WizardStartPageUIPanel;
                var list = wizards.GetComponent<Melmedex.ACT.Core.UI.HTMLRenderer.ComponentListComponentRenderer>("List");
                Assert.Contains(list.GetComponents().OfType<Melmedex.ACT.Core.UI.HTMLRenderer.WizardDefinitionComponentRenderer>(), w => w.WizardDefinition.BaseDataModel.Name == "Setup");
            }
            finally
            {
                Melmedex.ACT.Core.UI.BrowserConnector.StopBrowserExecutable();
            }
        }

        [Fact]
        public void TheWizardPaneIsAttachedToARemotePageServer()
        {
            OpenProjectWithExtensions();
            var opened = new System.Threading.ManualResetEventSlim();
            var received = new System.Collections.Concurrent.BlockingCollection<string>();
            var page = new Page();
            Fleck.IWebSocketConnection connection = null;
            // The web socket client is the installation's (Framework/bin/Win64 under AWP_ROOT182, laid out by the solver's stand-in).
            string root = Environment.GetEnvironmentVariable("AWP_ROOT182");
            string tests = Path.GetDirectoryName(new Uri(typeof(ActWorkBenchTests).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("AWP_ROOT182", Path.GetFullPath(Path.Combine(tests, "../../../stubs/MelmedexSolver/bin/Debug")));
            using (var server = new Fleck.WebSocketServer(0, "ws://127.0.0.1"))
            {
                server.Start(remote => { connection = remote; remote.OnOpen = opened.Set; remote.OnMessage = received.Add; });
                var socket = (System.Net.Sockets.Socket)typeof(Fleck.SocketWrapper).GetField("_socket", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server.ListenerSocket);
                try
                {
                    int failed = runner.Run(new[] { "Wizard.AttachToRemote Url=\"ws://127.0.0.1:" + ((System.Net.IPEndPoint)socket.LocalEndPoint).Port + "/ACT\"" });
                    Assert.True(failed == 0, output.ToString());
                    Assert.True(opened.Wait(TimeSpan.FromSeconds(30)), output.ToString());
                    // What the remote server sends reaches the pane's pages, and what a page sends goes on to the server.
                    Addin.WizardContainer.Service.AddConnection(page);
                    connection.Send("from the server");
                    string message;
                    Assert.True(page.Received.TryTake(out message, TimeSpan.FromSeconds(30)));
                    Assert.Equal("from the server", message);
                    Addin.WizardContainer.Service.OnMessageReceived(page, "from the page");
                    Assert.True(received.TryTake(out message, TimeSpan.FromSeconds(30)));
                    Assert.Equal("from the page", message);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("AWP_ROOT182", root);
                    // The pane's client is closed, the page taken off, and the browser its pane started stopped.
                    Addin.WizardContainer.Service.Client = null;
                    Addin.WizardContainer.Service.CloseConnection(page);
                    Melmedex.ACT.Core.UI.BrowserConnector.StopBrowserExecutable();
                }
            }
        }

        /// <summary>A page of the wizard pane as its web service sees it: what the service sends it is kept.</summary>
        private class Page : Fleck.IWebSocketConnection, Fleck.IWebSocketConnectionInfo
        {
            public System.Collections.Concurrent.BlockingCollection<string> Received { get; } = new System.Collections.Concurrent.BlockingCollection<string>();
            public Action OnOpen { get; set; }
            public Action OnClose { get; set; }
            public Action<string> OnMessage { get; set; }
            public Action<Exception> OnError { get; set; }
            public bool IsAvailable { get { return false; } }
            public Fleck.IWebSocketConnectionInfo ConnectionInfo { get { return this; } }
            public Guid Id { get; } = Guid.NewGuid();
            public string Path { get { return "/"; } }
            public void Send(string message) { Received.Add(message); }
            public void Close() { }
        }

        /// <summary>The extension Chain's id once published (unloaded with the test).</summary>
        private Guid? chain;

        /// <summary>The names of the two tasks of the builder's workflow that RunOnChain publishes.</summary>
        private string[] chainTasks = { "Link", "Ring" };

        /// <summary>The builder's workflow published as the extension Chain into a new user folder (it stays loaded), its
        /// system made (cells $link and $ring, the first's container $linkContainer), then the lines run; the tasks'
        /// program notes each run, its arguments a line, in the folder's tools/runs.txt.</summary>
        private string RunOnChain(params string[] lines)
        {
            string folder = OpenProjectWithExtensions();
            string program = Path.Combine(folder, "tools", "link.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(program));
            var built = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(new System.CodeDom.Compiler.CompilerParameters { GenerateExecutable = true, OutputAssembly = program },
                "class Link { static void Main(string[] args) { System.IO.File.AppendAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"runs.txt\", string.Join(\" \", args) + \"\\n\"); } }");
            Assert.False(built.Errors.HasErrors);
            // The builder's blocks: a task group and two tasks, named in the properties view.
            var group = new Melmedex.ACT.WorkBench.Schematic.UI.TaskGroupBuilderBlock();
            group.GetProperties()["Name"].SetValue("Chain");
            group.GetProperties()["Abbreviation"].SetValue("CHN");
            var blocks = new System.Collections.Generic.List<object> { group };
            foreach (string name in chainTasks)
            {
                var task = new Melmedex.ACT.WorkBench.Schematic.UI.TaskBuilderBlock();
                task.GetProperties()["Name"].SetValue(name);
                task.GetProperties()["Application Path"].SetValue(program);
                blocks.Add(task);
            }
            Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", folder);
            try
            {
                var guid = new Output<Guid>();
                runner.Session.CommandManager.RootContext.InvokeAsync("ACT.PublishWorkflow", new ArgumentDictionary { { "Name", "Chain" },
                    { "WorkflowBlocks", blocks }, { "ExtensionGUID", guid } }).Wait();
                Assert.True(File.Exists(Path.Combine(folder, "ACT", "extensions", "Chain.xml")));
                // The published script references the host's core assembly (the framework stand-in) and loads.
                int failed = runner.Run(new[] { "Schematic.CreateSystemFromTemplate Template=\"ChainTemplate\" -> chain",
                    "Schematic.GetComponent System=$chain Name=\"" + chainTasks[0] + "Template\" -> link", "Schematic.GetComponent System=$chain Name=\"" + chainTasks[1] + "Template\" -> ring",
                    "Schematic.GetContainer System=$chain ComponentName=\"" + chainTasks[0] + "Template\" -> linkContainer" }.Concat(lines).ToArray());
                chain = guid.Get();
                Assert.True(failed == 0, output.ToString());
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", null);
            }
            return folder;
        }

        [Fact]
        public void AWorkflowOfTheBuilderIsPublishedAsAnExtensionWhoseSystemIsMadeAndUpdated()
        {
            // Each task's update runs the program.
            string folder = RunOnChain("Schematic.UpdateComponent Component=$link", "Schematic.UpdateComponent Component=$ring");
            Assert.Equal(2, File.ReadAllLines(Path.Combine(folder, "tools", "runs.txt")).Length);
        }

        [Fact]
        public void ATaskNamedWithAHyphenAndADotIsPublishedWithAScriptThatUpdatesIt()
        {
            // The task's update callback is named after the task, less what a Python name cannot hold.
            chainTasks = new[] { "Link-1.2", "Ring" };
            string folder = RunOnChain("Schematic.UpdateComponent Component=$link");
            Assert.Single(File.ReadAllLines(Path.Combine(folder, "tools", "runs.txt")));
        }

        [Fact]
        public void APublishedTasksScriptReadsAnOutputNumberWithoutTheWordsAfterIt()
        {
            string folder = RunOnChain();
            var engine = IronPython.Hosting.Python.CreateEngine();
            engine.Runtime.LoadAssembly(typeof(Melmedex.ACT.WorkBench.Schematic.Gui.TaskParameterType).Assembly);
            var scope = engine.CreateScope();
            engine.Execute(File.ReadAllText(Path.Combine(folder, "ACT", "extensions", "Chain", "main.py")), scope);
            var find = scope.GetVariable<Func<string, object, string>>("findValueFromString");
            Assert.Equal("2.5", find(" 2.5 seconds", Melmedex.ACT.WorkBench.Schematic.Gui.TaskParameterType.Float));
        }

        [Fact]
        public void AnArgumentAddedToAPublishedTaskFromItsCellIsInItsArguments()
        {
            // The cell's "Add command line argument..." dialog: the value typed is added to the task's list of arguments.
            RunOnChain("gui \"Add command line argument...\" select=$linkContainer answer=\"Value=7;Add\"");
            var args = Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(ActObject("LinkTemplate"), "Args");
            Assert.Equal(new[] { "7" }, args as System.Collections.Generic.IEnumerable<string>);
        }

        [Fact]
        public void TheArgumentsSetOnAPublishedTasksDataAreGivenToItsProgram()
        {
            string folder = RunOnChain();
            Melmedex.Core.Commands.Standard.SetEntityPropertyCommand.InvokeAndWait(ActObject("LinkTemplate"), "Args", new System.Collections.Generic.List<string> { "7", "6", "20" });
            runner.Run(new[] { "Schematic.UpdateComponent Component=$link" });
            Assert.Equal(new[] { "7 6 20" }, File.ReadAllLines(Path.Combine(folder, "tools", "runs.txt")));
        }

        [Fact]
        public void AWorkflowDesignedInTheBuilderIsPublishedFromItsToolbar()
        {
            string folder = OpenProjectWithExtensions();
            var workspace = Melmedex.UI.Workspaces.Workspace.Default;
            string layout = workspace.Layout;
            Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", folder);
            try
            {
                // The toolbox opens the builder and adds its blocks.
                int failed = runner.Run(new[] { "gui \"Define new workflow...\" view=Toolbox", "gui \"Add a task...\" view=Toolbox",
                    "gui \"Add a task group...\" view=Toolbox", "gui \"Add a task...\" view=Toolbox" });
                // No task before its group: the toolbox does not offer it.
                Assert.Equal(1, failed);
                Assert.Contains("error at line 2", output.ToString());
                var builder = (Melmedex.ACT.WorkBench.Schematic.UI.WorkflowBuilderView)workspace.GetView("ACTWorkflowBuilder");
                var blocks = builder.GetWorkflowBlocks().Cast<Melmedex.ACT.WorkBench.Schematic.UI.WorkflowBuilderBlock>().ToList();
                Assert.Equal(new[] { "New Task Group", "New Task" }, blocks.Select(b => b.Text));
                // The task's block clicked, its program typed into the builder's properties pane; the builder's toolbar
                // publishes the blocks under the name typed.
                failed = runner.Run(new[] { "select view=ACTWorkflowBuilder select=\"New Task\"",
                    "edit view=ACTWorkflowProperties row=\"Application Path\" column=1 value=\"" + Path.Combine(folder, "tools", "link.exe") + "\"",
                    "gui \"Publish Workflow\" view=ACTWorkflowBuilder answer=\"Workflow Name=Designed;Publish\"" });
                Assert.True(failed == 0, output.ToString());
                Assert.Contains("link.exe", File.ReadAllText(Path.Combine(folder, "ACT", "extensions", "Designed.xml")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", null);
                workspace.Layout = layout;
            }
        }

        [Fact]
        public void TheConsoleEvaluatesALineAndTheDebuggerOpens()
        {
            int failed = runner.Run(new[] { "gui \"View ACT Console\"", "gui \"Open ACT Debugger\"" });
            var renderer = ((Melmedex.ACT.Core.Application.ApplicationAPI)ApplicationRepository.GetApplication("Project")).UIRenderer;
            var console = (UIContainer)renderer.GetContainer("ACTConsole");
            try
            {
                Assert.True(failed == 0, output.ToString());
                var panel = (Melmedex.ACT.Core.UI.UIPanels.Console.ConsoleUIPanel)console.CurrentPanel;
                // The line typed into the console's editor, as its page sends it.
                string execute = panel.GetComponent<EditorComponentRenderer>("Editor").GetData<EditorWebObject>().ExecuteCommand.Id;
                CallbackWebObject.OnCallbackCalled(execute, new CallWebObject { Args = new System.Collections.Generic.List<object> { new Newtonsoft.Json.Linq.JArray("answer = 6 * 7") } });
                Assert.Equal(42, (int)panel.Scope.GetVariable("answer"));
                // A print is the line's output, which the console shows: it runs the line on the scope with an executor of
                // the debug engine (the console makes it so).
                var api = (Melmedex.ACT.Core.Application.ApplicationAPI)ApplicationRepository.GetApplication("Project");
                var result = api.ApplicationContext.Manager.CreatePythonScriptExecutor(true).Execute("print('six times seven')", panel.Scope);
                Assert.Equal("six times seven", result.Output?.Trim());
            }
            finally
            {
                // Closed: the next session may open them again.
                console?.Hide();
                (renderer.GetContainer("ACTDebugger") as UIContainer)?.Hide();
            }
        }

        [Fact]
        public void TheConsoleClosedByItsWindowOpensAgain()
        {
            var renderer = ((Melmedex.ACT.Core.Application.ApplicationAPI)ApplicationRepository.GetApplication("Project")).UIRenderer;
            Assert.True(runner.Run(new[] { "gui \"View ACT Console\"" }) == 0, output.ToString());
            // The close button of the console's window.
            var console = renderer.GetContainer("ACTConsole");
            ((Melmedex.UI.Toolkit.Dialog)console.GetType().GetField("_dialog", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(console)).Close();

            int failed = runner.Run(new[] { "gui \"View ACT Console\"" });
            Assert.True(failed == 0, output.ToString());
            ((UIContainer)renderer.GetContainer("ACTConsole")).Hide();
        }

        [Fact]
        public void ADirtyTaskIsShownNeedingAttentionAndAConsistentOneUpToDate()
        {
            Assert.Equal(Melmedex.ProjectSchematic.State.NeedsAttention, Melmedex.ACT.WorkBench.State.ProjectStateHelper.GetSchematicStateForACTState(Melmedex.ACT.Interfaces.Common.State.Dirty));
            Assert.Equal(Melmedex.ProjectSchematic.State.UpToDate, Melmedex.ACT.WorkBench.State.ProjectStateHelper.GetSchematicStateForACTState(Melmedex.ACT.Interfaces.Common.State.Consistent));
        }

        [Fact]
        public void ATaskParameterIsCreatedOnTheCell()
        {
            RunOnPipeline("ACT.CreateTaskParameter Container=$producer ParameterName=Scale ParameterType=Float ParameterPreString=\"\" ParameterToken=\"\" InitialValue=\"2.5\" IsOutput=false");
            var project = runner.Session.Project;
            var container = TemplateCells.Of(project, "ProducerTemplate").Single();
            Assert.NotEmpty(Melmedex.ParameterManager.Queries.GetAllParametersForContainerQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, container));
        }
    }
}
