using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MechanicalTools
{
    /// <summary>
    /// Holds only path strings, so an instance can be serialized and rebuilt without the analysis
    /// object.
    /// </summary>
    [Serializable]
    public class DxHelper
    {
        private string _workingDir;
        private string _projectFileDirectory;
        private string _projectFileName;

        public DxHelper(Melmedex.ACT.Interfaces.Analysis.IAnalysis analysis)
        {
            string projectFileName = "";
            string projectDirectory = "";
            _workingDir = analysis.WorkingDir;
            // The last "dp" marks the design-point folder; for a working dir like
            // "...\Proj_files\dp0\SYS\MECH\" the project root is the text before it.
            var index = _workingDir.LastIndexOf("dp", StringComparison.InvariantCulture);
            // Stays empty when no "dp" is found, so SaveLogFiles and DesignPoints then do nothing.
            _projectFileDirectory = projectDirectory;
            if (index != -1)
            {
                var wbdir = _workingDir.Substring(0, index);
                var fileDirectory = Path.GetDirectoryName(wbdir);
                var name = Path.GetFileName(fileDirectory);

                if (name != null)
                {
                    // A folder "Proj_files" gives the project name "Proj".
                    projectFileName = name.Replace("_files", "");
                }
                _projectFileName = projectFileName;
                _projectFileDirectory = Path.GetDirectoryName(fileDirectory);
            }
        }

        /// <summary>
        /// List of available design point numbers.
        /// </summary>
        private List<int> DesignPoints
        {
            get
            {
                var res = new List<int>();
                if (!string.IsNullOrEmpty(_projectFileDirectory) && !string.IsNullOrEmpty(_projectFileName))
                {
                    // Matches every project file whose name contains the project name, such as
                    // "Proj_dp3.wbpj".
                    var possiblePojectDirs = "*" + _projectFileName + "*.wbpj";
                    var candidateProjects =
                        Directory.GetFiles(_projectFileDirectory, possiblePojectDirs).ToList();
                    foreach (var wbpjfile in candidateProjects)
                    {
                        // Uses the last "dp" in the file name, so the number is read from the file
                        // name, e.g. "Proj_dp3.wbpj" gives 3.
                        var wbpjname = Path.GetFileName(wbpjfile);
                        var strstart = wbpjname.LastIndexOf("dp", StringComparison.InvariantCulture);
                        if (strstart != -1)
                        {
                            var extractfilename = wbpjname.Substring(strstart, wbpjname.Length - strstart)
                                .Replace(".wbpj", "");
                            var pointnumberstr = extractfilename.Replace("dp", "");
                            // Throws FormatException if the text after "dp" is not a whole number.
                            res.Add(Convert.ToInt32(pointnumberstr));
                        }
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Save the WorkBench log file to each design point directory to ensure the design point information can be properly read.
        /// </summary>
        public void SaveLogFiles()
        {
            if (!string.IsNullOrEmpty(_projectFileName) && !string.IsNullOrEmpty(_projectFileDirectory))
            {
                const string logLocation = @"dpall\global\AdvancedAddinPackage\log.html";

                var dps = DesignPoints;
                var msgLogPth = Path.Combine(_projectFileDirectory, _projectFileName + "_files");
                var msgFileSourcePth = Path.Combine(msgLogPth, logLocation);
                foreach (var point in dps)
                {
                    // Builds the folder of design point N by turning "Proj_files" into
                    // "Proj_dpN_files"; only the last folder of the path is changed.
                    var otherpoint = Path.Combine(_projectFileDirectory, _projectFileName + "_dp" + point + "_files");
                    var targetPth = Path.Combine(otherpoint, logLocation);
                    // An existing log is never overwritten, and nothing is copied when the source
                    // log is missing.
                    if (File.Exists(targetPth) || !File.Exists(msgFileSourcePth)) continue;
                    File.Copy(msgFileSourcePth, targetPth);
                }
            }
        }
    }
}
