/*
 * Checks that an external connection's instructions survive a project save and open, and that its
 * update still runs the script they name. The test writes an input file, an output file, a shell
 * script and an XML configuration into a new temporary folder. It then runs a journal that creates
 * the connection, reads the configuration, saves, writes the configuration, opens the saved
 * project and writes the configuration again. Next it sets Length to 3, runs the update and
 * compares the two written configurations and the resulting Area. The folder is deleted whatever
 * the outcome.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Xunit;

namespace Melmedex.Tests.Host
{
    /// <summary>
    /// The host's save and open hand each data object its own data: what it adds to what is saved of it
    /// (AugmentPersistedData) it takes back once the project is opened (ProcessAugmentedPersistedData). Here an external
    /// connection (043), whose instructions are not spec-driven and are persisted only that way.
    /// </summary>
    public class AugmentTests
    {
        [Fact]
        public void AnExternalConnectionsInstructionsComeBackWithTheOpenedProjectAndRun()
        {
            // A GUID in "N" format (32 hex digits, no hyphens) keeps each run's folder apart.
            string folder = Path.Combine(Path.GetTempPath(), "augment-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Returns the full path so the configuration and journal can embed it.
            Func<string, string, string> write = (name, text) =>
            {
                File.WriteAllText(Path.Combine(folder, name), text);
                return Path.Combine(folder, name);
            };
            write("input.txt", "title\nlength = 2.5 m\n");
            write("output.txt", "area = 0\n");
            // For the line matching "length =", $3 is the number ("length", "=", "2.5"), so the
            // script prints its square; input.txt and output.txt are resolved against the
            // directory the update runs in.
            string script = write("square.sh", "awk '/length =/ { print \"area = \" $3 * $3 }' input.txt > output.txt\n");
            // Init maps Length (input) and Area (output) to the value after each PreString in
            // their files; Update runs /bin/sh with the script as its argument.
            string configuration = write("connection.xml",
                "<Configuration><Instructions><Instruction Type=\"Init\"><ParameterParsingRules>" +
                "<Parameter Name=\"Length\" Type=\"Input\"><Rule Type=\"File\">" + Path.Combine(folder, "input.txt") + "</Rule><Rule Type=\"PreString\">length =</Rule></Parameter>" +
                "<Parameter Name=\"Area\" Type=\"Output\"><Rule Type=\"File\">" + Path.Combine(folder, "output.txt") + "</Rule><Rule Type=\"PreString\">area =</Rule></Parameter>" +
                "</ParameterParsingRules></Instruction>" +
                "<Instruction Type=\"Update\"><Name>Square</Name><ExePath>/bin/sh</ExePath><Args>" + script + "</Args></Instruction>" +
                "</Instructions></Configuration>");
            StringWriter output = new StringWriter();
            var runner = HostRun.Start(output);
            try
            {
                // The order matters: saved.xml is written after the save and opened.xml after the
                // open, so their comparison shows what the open restored; "-> ec" keeps the
                // container as $ec.
                int failed = runner.Run(new[]
                {
                    "CreateExternalConnectionContainer Name=Connection -> ec",
                    "ReadConfiguration Container=$ec FilePath=\"" + configuration + "\"",
                    "Project.Save FilePath=\"" + Path.Combine(folder, "p.wbpj") + "\" Overwrite=true",
                    "WriteCurrentConfiguration Container=$ec FilePath=\"" + Path.Combine(folder, "saved.xml") + "\"",
                    "Project.Open FilePath=\"" + Path.Combine(folder, "p.wbpj") + "\"",
                    "WriteCurrentConfiguration Container=$ec FilePath=\"" + Path.Combine(folder, "opened.xml") + "\"",
                });
                Assert.True(failed == 0, output.ToString());
                var project = runner.Session.Project;
                // Single throws unless the opened project has exactly one container of this type.
                DataContainerReference container = project.GetContainersByType("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer").Single();
                Func<string, DataReference> adapter = name => project.GetDataReferencesByType(container, "ParameterAdapter").Single(a => (string)project.GetProperty(a, "DisplayText") == name);
                var context = runner.Session.CommandManager.RootContext;
                // Puts "3" into Length in the active design point, replacing the 2.5 read from
                // input.txt.
                SetParameterInDesignPointCommand.InvokeAndWait(context, GetActiveDesignPointQuery.InvokeAndWait(context),
                    GetParametersForEntityPropertyQuery.InvokeAndWait(context, adapter("Length"), "Value").Single(), "3");
                Assert.True(runner.Run(new[] { "UpdateExternalConnection Container=$ec" }) == 0, output.ToString());

                // The opened connection has its instructions once, as the save left them (its container's Save names its files
                // relative to its working directory), and its update runs the script on them (a new length).
                string opened = File.ReadAllText(Path.Combine(folder, "opened.xml"));
                Assert.Equal(File.ReadAllText(Path.Combine(folder, "saved.xml")), opened);
                // Splitting on the tag and skipping the first piece leaves one piece per
                // occurrence, so a duplicated instruction would fail here.
                Assert.Single(opened.Split(new[] { "<Name>Square</Name>" }, StringSplitOptions.None).Skip(1));
                // 3 × 3 = 9; an update that had not used the new length would give 2.5 × 2.5 =
                // 6.25.
                Assert.Equal(9.0, project.GetProperty(adapter("Area"), "Value"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
