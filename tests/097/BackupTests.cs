using System.IO;
using Melmedex.Tests.P096;
using Xunit;

namespace Melmedex.Tests.P097
{
    /// <summary>097's project file backup, as the LSDYNA solver (096) runs it before a solve writes its files.</summary>
    public class BackupTests
    {
        [Fact]
        public void ASolveInASavedProjectMovesTheLastRunsFilesToTheProjectsBackupThenDeletesThemOnceItHoldsSome()
        {
            using (var model = new LSDynaModel())
            {
                // The analysis' folder in a saved project P: P_files/dp0/SYS/MECH beside P.wbpj.
                string files = Path.Combine(model.WorkingDir, "P_files", "dp0", "SYS", "MECH");
                Directory.CreateDirectory(files);
                model.Analysis.WorkingDir = files + Path.DirectorySeparatorChar;
                string backup = Path.Combine(model.WorkingDir, ".P_files.backup", "dp0", "SYS", "MECH");

                model.Solver.OnBeforeSolve();
                Assert.True(File.Exists(Path.Combine(files, "input.k")));
                Assert.False(Directory.Exists(backup));

                // The next solve: the backup is empty, so the deck written before is moved there, and a new one written.
                File.WriteAllText(Path.Combine(files, "input.k"), "last run's deck");
                model.Solver.OnBeforeSolve();
                Assert.Equal("last run's deck", File.ReadAllText(Path.Combine(backup, "input.k")));
                Assert.NotEqual("last run's deck", File.ReadAllText(Path.Combine(files, "input.k")));

                // Once the backup holds files, the next solve deletes the last run's files and keeps the backup's.
                File.WriteAllText(Path.Combine(files, "input.k"), "second deck");
                model.Solver.OnBeforeSolve();
                Assert.Equal("last run's deck", File.ReadAllText(Path.Combine(backup, "input.k")));
            }
        }
    }
}
