/*
 * Queries a solver results file by running an external extraction tool over it and caching what
 * comes back. Run information is loaded into a CCL tree to work out the run's exit status. Restart
 * information is parsed by the nested ResInfo into one latest restart file per configuration. Each
 * query checks that the file exists, then fills its cache lazily through extractRunInfo or
 * extractResInfo. Both go through ExtractInfo, which has the tool write to a temporary file beside
 * the results file and returns that text, or an empty string on failure. ResultsResInfoProvider
 * runs the same restart query but reads the tool's standard output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Utilities;

namespace Melmedex.CFX.CFXCore.Utils
{
    /// <summary>
    /// This class collects utility methods for querying details from CFX resfiles.
    /// </summary>
    public class ResultsFileHelper
    {
        /// <summary>
        /// Set at construction and never changed, so the caches below always describe this one
        /// file.
        /// </summary>
        private string _resFileName;

        /// <summary>
        /// Parsed run information; it stays null until a load succeeds, so a failed extraction or
        /// parse is tried again on each later GetRunStatus call.
        /// </summary>
        private Melviren.CCL.CCLAPI _runInfoCCL;
        /// <summary>
        /// Parsed restart information, cached after the first non-empty extraction.
        /// </summary>
        private ResInfo _resInfo;

        public string RESFileName
        {
            get { return _resFileName; }
        }

        public ResultsFileHelper(string resFileName)
        {
            _resFileName = resFileName;
        }

        public Melmedex.CFX.CFXCore.Data.CFXSolverRun.RunStatusEnum GetRunStatus()
        {
            // default to Normal when no information is found in the file:
            var status = Melmedex.CFX.CFXCore.Data.CFXSolverRun.RunStatusEnum.Normal;
            // A missing file goes to the else branch and yields Error; a present file whose run
            // info cannot be extracted or parsed keeps the Normal default.
            if(System.IO.File.Exists(_resFileName))
            {
                this.extractRunInfo();
                if(_runInfoCCL != null)
                {
                    try
                    {
                        // Only the first RUN CONCLUSION INFORMATION object is read, and any exit
                        // reason other than NORMAL, USER or ERROR leaves the Normal default, so an
                        // unknown reason maps to Normal rather than Error.
                        var items = _runInfoCCL.GetObjectsByType("RUN CONCLUSION INFORMATION");
                        if (items.Length > 0)
                        {
                            var reason = _runInfoCCL.GetStringValue(items[0]+"/Reason for Exit");
                            if (reason == "NORMAL")
                            {
                                status = Melmedex.CFX.CFXCore.Data.CFXSolverRun.RunStatusEnum.Normal;
                            }
                            else if (reason == "USER")
                            {
                                status = Melmedex.CFX.CFXCore.Data.CFXSolverRun.RunStatusEnum.Interrupted;
                            }
                            else if (reason == "ERROR")
                            {
                                status = Melmedex.CFX.CFXCore.Data.CFXSolverRun.RunStatusEnum.Error;
                            }
                        }
                    }
                    catch (Melviren.CCL.CCLAPIException cclEx)
                    {
                        // A CCL failure here is logged and the status falls back to the value held
                        // so far.
                        System.Console.Write("CCL Exception reading run info:\n" + cclEx.ToString() + "\n");
                    }
                }
            }
            else
            {
                // if the res file is not present, then the run ended abnormally
                status = Melmedex.CFX.CFXCore.Data.CFXSolverRun.RunStatusEnum.Error;
            }
            return status;
        }
        public IEnumerable<string> GetRestartFiles()
        {
            this.extractResInfo();
            // A missing file or an empty extraction gives an empty list rather than null.
            if (_resInfo == null) return new List<string>();
            return _resInfo.GetRestartFiles();
        }
        private void extractRunInfo()
        {
            if (!System.IO.File.Exists(_resFileName)) return;
            // Cached after the first successful load, so the tool runs once per helper when
            // loading succeeds.
            if (_runInfoCCL != null) return;
            string resInfoOutput = ExtractInfo(RESFileName, "-read-runinfo");
            if (!string.IsNullOrEmpty(resInfoOutput))
            {
                var runInfoCCL = new Melviren.CCL.CCLAPI();
                try
                {
                    runInfoCCL.LoadCCLData(resInfoOutput);
                    // Assigned only after LoadCCLData succeeds, so a partly loaded tree is never
                    // cached.
                    _runInfoCCL = runInfoCCL;
                }
                catch (Melviren.CCL.CCLAPIException cclEx)
                {
                    System.Console.Write("CCL Exception reading run info:\n" + cclEx.ToString() + "\n");
                }
            }
        }
        private void extractResInfo()
        {
            if (!System.IO.File.Exists(_resFileName)) return;
            if (_resInfo != null) return;
            
            // A ResInfoParseException or FormatException from the ResInfo constructor is not
            // caught here and passes to the caller of GetRestartFiles.
            string resInfoOutput = ExtractInfo(RESFileName, "-read-resinfo");
            if (!string.IsNullOrEmpty(resInfoOutput))
            {
                _resInfo = new ResInfo(resInfoOutput);
            }
        }

        /// <summary>
        /// Extract data from the CFX RESFile, specified by fileName.
        /// Extraction is performed by cfx5dfile application and calling argument set by extractionArgument.
        /// </summary>
        private string ExtractInfo(string fileName, string extractionArgument)
        {
            string resFilePath = System.IO.Path.GetDirectoryName(fileName);
            // The temp file sits in the results directory under a random name, so separate
            // extractions in the same directory do not share an output file.
            string tempFile = System.IO.Path.Combine(resFilePath, System.IO.Path.GetRandomFileName() + ".tmp");

            CUEAppRunner runner = new CUEAppRunner();
            CUEAppArgList args = new CUEAppArgList();
            args.addArg("\"" + RESFileName + "\"");
            args.addArg(extractionArgument);
            args.addArg(String.Format("-output {0}", "\"" + tempFile + "\""));

            runner.RedirectSTDERR = true;

            runner.Start(args, new App.CFXDFileAppInfo(resFilePath));

            // Join waits for the tool to exit and returns its exit code.
            var resultCode = runner.Join();

            // if the extraction fails, do not crash, just try to analyze accordingly.
            // the analysis may not execute, or give warnings/errors, but still try to do as best as possible
            if (resultCode != 0)
            {
                // Standard error was redirected above so it can be read here for the log.
                var stdErr = runner.GetSTDERR().ReadToEnd();
                System.Console.WriteLine("cfx5dfile failed with exit code " + resultCode + ":\n" + stdErr);
                if (System.IO.File.Exists(tempFile))
                {
                    System.IO.File.Delete(tempFile);
                }
            }
            else if (System.IO.File.Exists(tempFile))
            {
                string extractedInfo;
                using (var tr = new System.IO.StreamReader(tempFile))
                {
                    extractedInfo = tr.ReadToEnd();
                }
                // Removed once read; on a non-zero exit any temp file the tool wrote is removed
                // unread.
                System.IO.File.Delete(tempFile);

                return extractedInfo;
            }
            // Reached on a non-zero exit, or when a zero exit wrote no temp file.
            return string.Empty;
        }

        /// <summary>
        /// Parses the restart-info text: after one header line, each line has four comma-separated
        /// fields, the second an integer record id, the third a configuration name and the fourth a
        /// restart file. For each configuration it keeps the files sorted by record id, and a
        /// repeated id takes the later line's file.
        /// </summary>
        public class ResInfo
        {
            private Dictionary<string, SortedList<int, string>> _configurations = new Dictionary<string, SortedList<int, string>>();
            public ResInfo(string resInfoOutput)
            {
                var sr = new System.IO.StringReader(resInfoOutput);
                string nextLine = null;
                string lineStr;
                while ((lineStr = sr.ReadLine()) != null)
                {
                    if (nextLine == null)
                    {
                        // skip the initial header line
                        nextLine = lineStr;
                        continue;
                    }
                    var fieldCount = 4;
                    var fields = new string[fieldCount];
                    var indexPos = 0;
                    for (int i = 0; i < fieldCount; i++)
                    {
                        // Running out of characters before the fourth field, an empty line
                        // included, is a parse failure.
                        if (lineStr.Length <= indexPos)
                        {
                            throw new ResInfo.ResInfoParseException("ResInfo parse failure, Configuration line malformed, insufficient fields: '" + lineStr + "'");
                        }
                        if (i == fieldCount - 1)
                        {
                            // on last item, must be remainder of the line, and don't break if we have fewer commas than we expect.
                            fields[i] = lineStr.Substring(indexPos);
                            // The fourth field takes the rest of the line, so commas inside it are
                            // kept; for example 'x,3, Cfg , a,b.res' gives record 3, configuration
                            // 'Cfg' and file 'a,b.res'.
                            continue;
                        }
                        var endOfField = lineStr.IndexOf(",", indexPos);
                        // A missing comma or an empty field, such as a line starting ',3,', is
                        // rejected.
                        if (endOfField == -1 || endOfField == indexPos)
                        {
                            throw new ResInfo.ResInfoParseException("ResInfo parse failure, Configuration line malformed, insufficient fields: '" + lineStr + "'");
                        }
                        fields[i] = lineStr.Substring(indexPos, endOfField - indexPos);
                        indexPos = endOfField + 1;
                    }

                    // int.Parse throws FormatException for a non-numeric id; the first field is
                    // never read.
                    var recordId = int.Parse(fields[1]);
                    var configName = fields[2].Trim();
                    var resFile = fields[3].Trim();
                    if (!_configurations.ContainsKey(configName))
                    {
                        _configurations.Add(configName, new SortedList<int, string>());
                    }
                    var configValue = _configurations[configName];
                    if (configValue.ContainsKey(recordId))
                    {
                        configValue.Remove(recordId);
                    }
                    // Removing first lets a duplicate record id keep the later line's file instead
                    // of throwing from Add.
                    configValue.Add(recordId, resFile);
                }
            }
            public IEnumerable<string> GetRestartFiles()
            {
                var restartFiles = new List<string>();
                foreach (var sortedList in _configurations.Values)
                {
                    // Values are ordered by record id, so the last entry is the file with the
                    // highest id in each configuration; every list has at least one entry because
                    // one is added right after the list is created.
                    restartFiles.Add(sortedList.Values[sortedList.Count - 1]);
                }
                return restartFiles;
            }

            public class ResInfoParseException : ApplicationException
            {
                public ResInfoParseException()
                {
                }
                public ResInfoParseException(string msg)
                    : base(msg)
                {
                }
                public ResInfoParseException(string msg, Exception innerException)
                    : base(msg, innerException)
                {
                }
            }
        }
    }

    internal class ResultsResInfoProvider : Melmedex.CFX.CFXCore.Interfaces.IResInfoProvider
    {
        string _resultsFilepath;

        public ResultsResInfoProvider(string resultsFilepath)
        {
            _resultsFilepath = resultsFilepath;
        }

        /// <summary>
        /// Returns the raw restart-info text, or an empty string when the file is missing or the
        /// tool exits non-zero; unlike ExtractInfo, the output comes from redirected standard
        /// output and no temp file is used.
        /// </summary>
        public string GetResInfo()
        {
            var resInfoOutput = "";
            if (!System.IO.File.Exists(_resultsFilepath)) return resInfoOutput;
            
            CFXAppInfo cfxAppInfo = new App.CFXDFileAppInfo(System.IO.Path.GetDirectoryName(_resultsFilepath));
            CUEAppRunner runner = new CUEAppRunner();
            CUEAppArgList args = new CUEAppArgList();
            args.addArg("-read-resinfo", _resultsFilepath, true);
            runner.RedirectSTDOUT = true;
            runner.Start(args, cfxAppInfo);
            var resultCode = runner.Join();
            // if the command fails, just continue with empty resInfoOutput to signal we didn't get it.
            if (resultCode == 0)
            {
                resInfoOutput = runner.GetSTDOUT().ReadToEnd();
            }
            return resInfoOutput;
        }

        public string GetPath()
        {
            // Directory holding the results file.
            return System.IO.Path.GetDirectoryName(_resultsFilepath);
        }
    }
}
