using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Backup of a solve: the solver's input and output files in the analysis' working folder are the files the
    /// solve deletes, so they are moved to the project's backup before it starts.
    /// </summary>
    internal class SolverBackupHelper : BackupHelperBase
    {
        private readonly IAnalysis _analysis;

        public SolverBackupHelper(IAnalysis analysis) : base(analysis)
        {
            _analysis = analysis;
        }

        public override IEnumerable<string> GetFilesThatAreGoingToBeDeleted()
        {
            string folder = _analysis.WorkingDir;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return EmptyFileList;
            // *.definition is both an input and an output pattern: each file is listed once.
            return SolverController.GetInputFiles(folder).Concat(SolverController.GetOutputFiles(folder)).Distinct().ToList();
        }

        public override string GetOperationName()
        {
            return "Solve";
        }
    }
}
