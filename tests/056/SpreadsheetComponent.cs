/*
 * Gives each test its own host session, unique temporary directory and small workbook file written
 * as text lines. The project directory variable is set only while the host starts and the project
 * reads its root directory, then cleared so later sessions choose their own. Run, Component and
 * FileOf hand tests the journal runner and a component's data objects by name.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.MSExcel.DataModel;
using Melmedex.Tests.Host;

namespace Melmedex.Tests.P056
{
    /// <summary>The start with its add-ins loaded, a project directory and a workbook of its own.</summary>
    public sealed class SpreadsheetComponent
    {
        public SpreadsheetComponent()
        {
            Directory = Path.Combine(Path.GetTempPath(), "msexcel-test-" + Guid.NewGuid().ToString("N"));
            // Qualified because the Directory property hides the System.IO type inside this class.
            System.IO.Directory.CreateDirectory(Directory);
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", Path.Combine(Directory, "project"));
            Workbook = Path.Combine(Directory, "calc.xlsx");
            File.WriteAllLines(Workbook, new[] { "sheet Sheet1", "B1 2", "name Length Sheet1!$B$1" });
            // Output has an auto-property initializer, which runs before the constructor body, so
            // the runner gets a live writer.
            Runner = HostRun.Start(Output);
            // The project takes its directory now; the sessions of other tests make their own.
            _ = Project.FileManager.RootDirectory;
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", null);
        }

        public string Directory { get; private set; }
        public string Workbook { get; private set; }
        public StringWriter Output { get; } = new StringWriter();
        public JournalRunner Runner { get; private set; }
        public Project Project { get { return Runner.Session.Project; } }

        public int Run(params string[] lines) { return Runner.Run(lines); }

        public DataObjectContainer Component(string name)
        {
            // Single throws when no component, or more than one, has the given base name.
            DataContainerReference reference = Project.GetContainersByType("Melmedex.MSExcel.Core.Addin:Analysis").Single(c => c.BaseName == name);
            return (DataObjectContainer)Project.GetContainerObject(reference, "test");
        }

        public MSExcelFileDataObject FileOf(string component)
        {
            // Null when the setup holds no workbook, as after a delete.
            return Component(component).GetDataObjectsByType<MSExcelFileDataObject>().SingleOrDefault();
        }
    }
}
