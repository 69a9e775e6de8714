/*
 * Imports AQWA database files through AQWA.ImportAqwaDatabase and checks where the project keeps
 * them. Each test writes a small text database into a fresh temp folder and runs the import, and
 * one test follows it with a save and an open. The test then finds the model container by its full
 * type name and reads its FileReference. That reference's Location names the copy the project
 * holds, whose lines are compared with the source file. Each test ends with runner.Exit.
 */
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P005
{
    public class ImportTests
    {
        [Fact]
        public void ImportedDatabaseMakesASystemAndScriptsRunInItsEditor()
        {
            string directory = Path.Combine(Path.GetTempPath(), "aqwa-import-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string database = Path.Combine(directory, "ship.aqdb");
            // The database is plain text lines. The tests only compare these lines with the
            // project's copy; they never parse them.
            File.WriteAllLines(database, new[] { "model=OLD", "geometry=hull", "meshed=False", "analysis=Hydrodynamic Diffraction|Required|Required|Required|A4||False" });
            string script = Path.Combine(directory, "macro.js");
            // The script writes through WBScript.Out, and AQWA.RunScript runs it after the import
            // has made the system.
            File.WriteAllText(script, "WBScript.Out('macro ran');");

            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // The third import names a .dat file, which is rejected as an invalid file type, so it
            // is the only command that fails.
            int failed = runner.Run(new[]
            {
                "AQWA.ImportAqwaDatabase FilePath=\"" + database + "\"",
                "AQWA.RunScript FilePath=\"" + script + "\"",
                "AQWA.ImportAqwaDatabase FilePath=\"" + Path.Combine(directory, "ship.dat") + "\"",
            });

            // Exactly one failure is expected, the .dat import, with its CommandArgumentException
            // text in the log; the import and the script before it still ran.
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("CommandArgumentException: Invalid file type.", output.ToString());
            Project project = runner.Session.Project;
            // The container is matched by its full type name, and First takes the model that the
            // successful import made.
            DataContainerReference model = project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel").First();
            var file = (DataReference)AqwaHost.Property(project, model, "AqwaModel", "FileReference");
            string copy = (string)project.GetProperty(file, "Location");
            // The import keeps its own copy: its location differs from the source path, yet it
            // holds the same lines.
            Assert.NotEqual(database, copy);
            Assert.Equal(File.ReadAllLines(database), File.ReadAllLines(copy));
            // ImportFile is true on a model that came from a database.
            Assert.True((bool)AqwaHost.Property(project, model, "AqwaModel", "ImportFile"));
            runner.Exit();
        }

        [Fact]
        public void ADatabaseWhoseExtensionIsInCapitalsIsImported()
        {
            string directory = Path.Combine(Path.GetTempPath(), "aqwa-import-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            // The extension is in capitals, so the import passes only if the extension check
            // ignores case.
            string database = Path.Combine(directory, "SHIP.AQDB");
            File.WriteAllLines(database, new[] { "model=OLD", "geometry=hull", "meshed=False", "analysis=Hydrodynamic Diffraction|Required|Required|Required|A4||False" });

            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            int failed = runner.Run(new[] { "AQWA.ImportAqwaDatabase FilePath=\"" + database + "\"" });

            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference model = project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel").First();
            var file = (DataReference)AqwaHost.Property(project, model, "AqwaModel", "FileReference");
            Assert.Equal(File.ReadAllLines(database), File.ReadAllLines((string)project.GetProperty(file, "Location")));
            runner.Exit();
        }

        [Fact]
        public void AProjectWithAnImportedDatabaseIsSavedAndOpenedWithItsFile()
        {
            string directory = Path.Combine(Path.GetTempPath(), "aqwa-import-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string database = Path.Combine(directory, "ship.aqdb");
            File.WriteAllLines(database, new[] { "model=OLD", "geometry=hull", "meshed=False", "analysis=Hydrodynamic Diffraction|Required|Required|Required|A4||False" });
            // The project file sits in the same temp folder as the database.
            string file = Path.Combine(directory, "ship.wbpj");

            var output = new StringWriter();
            JournalRunner runner = AqwaHost.Start(output);
            // Save and Open run in one call, so the model read below belongs to the reopened
            // project, not to the one that did the import.
            int failed = runner.Run(new[]
            {
                "AQWA.ImportAqwaDatabase FilePath=\"" + database + "\"",
                "Project.Save FilePath=\"" + file + "\" Overwrite=true",
                "Project.Open FilePath=\"" + file + "\"",
            });

            // The save keeps the model's file as registered (the base design point's), so the open finds it.
            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference model = project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel").First();
            var reference = (DataReference)AqwaHost.Property(project, model, "AqwaModel", "FileReference");
            // Only the geometry line is checked, which is enough to show that the reopened
            // reference points at a readable copy of the database.
            Assert.Contains("geometry=hull", File.ReadAllLines((string)project.GetProperty(reference, "Location")));
            runner.Exit();
        }
    }
}
