using System;
using System.IO;
using System.Collections.Generic;

using Melmedex.Core.Commands;

namespace Melmedex.CFX.CFXCore.Utils
{
    internal class SolutionSandboxHelper
    {
        /// <summary>
        /// TypedFileCount must stay last, since it sizes the typed file array.
        /// </summary>
        public enum SolutionFileTypes
        {
            RESFile,
            OUTFile,
            MELMEDEXFile,
            MELMEDEXRestartDB,
            TypedFileCount
        };

        /// <summary>
        /// Typed slots stay null when not found; anonymousFiles may contain duplicates and files
        /// that do not exist.
        /// </summary>
        internal static void FindSolutionAssociatedFiles(IFullContext context, ResultsFileHelper results, out string[] typedFiles, out List<string> anonymousFiles)
        {
            string resFile = results.RESFileName;
            typedFiles = new string[(int)SolutionFileTypes.TypedFileCount];
            anonymousFiles = new List<string>();

            if (File.Exists(resFile))
            {
                typedFiles[(int)SolutionFileTypes.RESFile] = resFile;
            }
            // The .res slot above is filled from the original name, while .out, .melmedex and tree
            // lookups use the name without .err.
            if (Path.HasExtension(resFile) && Path.GetExtension(resFile).ToLower() == ".err")
            {
                // if the given argument is <solutionname>.err, use the same as '<solutionname>' to find the out file we want too.
                // this produces the same behaviour whether the user gives an error to chase, or an actual solution file (a user might prefer .err since you
                // would never accidentally browse to the wrong folder when picking a .err file)
                resFile = Path.Combine(Path.GetDirectoryName(resFile), Path.GetFileNameWithoutExtension(resFile));
            }
            var outFile = Path.ChangeExtension(resFile, ".out");
            if (File.Exists(outFile))
            {
                typedFiles[(int)SolutionFileTypes.OUTFile] = outFile;
            }
            // ChangeExtension swaps the last extension, so "run.res" looks in "run.melmedex".
            var melmedexDir = Path.ChangeExtension(resFile, ".melmedex");
            if (Directory.Exists(melmedexDir))
            {
                var rstList = new List<string>(Directory.GetFiles(melmedexDir, "*.rst", SearchOption.TopDirectoryOnly));
                rstList.AddRange(Directory.GetFiles(melmedexDir, "*.rth", SearchOption.TopDirectoryOnly));
                if (rstList.Count > 1)
                {
                    // put a warning, and pick the first one found.
                    var rstNames = "";
                    foreach (var rstName in rstList)
                    {
                        rstNames += "     " + Path.GetFileName(rstName) + "\n";
                    }
                    var warning = Melmedex.Core.Locale.Message.Format("Found unexpected multiple MELMEDEX Results files in MELMEDEX run directory {0}:\n{1}" +
                             "Only the first item will be registered as the MELMEDEX results for this FSI case.", melmedexDir, rstNames);
                    Melmedex.CFX.Foundation.Utils.ErrorMessage.showMessage(context, Melmedex.Core.Messaging.MessageType.Warning, "New Solution Data",
                        warning);
                }
                if (rstList.Count > 0)
                {
                    typedFiles[(int)SolutionFileTypes.MELMEDEXFile] = rstList[0];
                }
                var dbList = new List<string>(Directory.GetFiles(melmedexDir, "*.db", SearchOption.TopDirectoryOnly));
                dbList.AddRange(Directory.GetFiles(melmedexDir, "*.rdb", SearchOption.TopDirectoryOnly));
                if (dbList.Count > 0)
                {
                    typedFiles[(int)SolutionFileTypes.MELMEDEXRestartDB] = dbList[0];
                }

                // now collect up all the remaining items in the .melmedex dir by recursion and just put them in anonymousFiles list, at any level:
                var melmedexList = new List<string>(Directory.GetFiles(melmedexDir, "*", SearchOption.AllDirectories));
                foreach (var melmedexOther in melmedexList)
                {
                    // Plain string compare: the chosen typed files are skipped only because
                    // GetFiles returns them in the same form on both calls.
                    if (melmedexOther == typedFiles[(int)SolutionFileTypes.MELMEDEXFile] || melmedexOther == typedFiles[(int)SolutionFileTypes.MELMEDEXRestartDB])
                    {
                        // do not include the MELMEDEX file we are using.
                        continue;
                    }
                    anonymousFiles.Add(melmedexOther);
                }
            }
            // Tree File finding strategies from 15 and 16
            var treeFileName = Path.ChangeExtension(resFile, null);
            if (Directory.Exists(treeFileName))
            {
                // tree file at 15 and 16
                var treeList = new List < string>(Directory.GetFiles(treeFileName, "*", SearchOption.AllDirectories));
                anonymousFiles.AddRange(treeList);
            }
            var filePath = Path.GetDirectoryName(resFile);
            var fileNameStarts = Path.GetFileNameWithoutExtension(resFile);
            // Prefix match, so "run" also picks up "run_002.res" and similar, and the .melmedex
            // and tree contents may be listed twice.
            var directoryEntries = new List<string>(Directory.GetFiles(filePath, fileNameStarts + "*", SearchOption.TopDirectoryOnly));
            // tree file at 17 and above
            foreach(var abnormalFile in directoryEntries)
            {
                
                if (abnormalFile == typedFiles[(int)SolutionFileTypes.RESFile] 
                    || abnormalFile == typedFiles[(int)SolutionFileTypes.OUTFile])
                {
                    // do not include .res or .out
                    continue;
                }
                anonymousFiles.Add(abnormalFile);
            }

            // Case-sensitive, unlike the .err check.
            if (Path.GetExtension(resFile) == ".mres")
            {
                
                // treat restart files differently for the moment, do not offer to delete them in the wizard, since they may be owned by some other solution that isn't being killed (ie. it didn't error)
                var restartFiles = results.GetRestartFiles();
                foreach (var relativeRestartFile in restartFiles)
                {
                    string restartFile = Path.Combine(Path.GetDirectoryName(resFile), relativeRestartFile);
                    // Restart files inside the tree directory were already gathered above.
                    if (!restartFile.StartsWith(treeFileName)) // left hand case needed for version 16.x and older
                    {
                        anonymousFiles.Add(restartFile);
                    }
                }

            }
        }

        private string _sourcePath;
        private string _targetPath;
        /// <summary>
        /// Source path to sandbox path; it is also used to reject a file added twice.
        /// </summary>
        private Dictionary<string, string> _pathMap = new Dictionary<string, string>();

        internal SolutionSandboxHelper(string sourcePath, string targetPath)
        {
            _sourcePath = sourcePath;
            _targetPath = targetPath;
        }

        internal string SandboxDirectory
        {
            get { return _targetPath; }
        }

        /// <summary>
        /// Registers and copies a file; throws if the same source string was already added.
        /// </summary>
        internal string AddSourceFile(string sourceFile)
        {
            if (_pathMap.ContainsKey(sourceFile))
            {
                throw new ApplicationException("File already exists in sandbox input file list: " + sourceFile);
            }
            string mappedFile = this.MapTarget(sourceFile);
            _pathMap.Add(sourceFile, mappedFile);
            this.CopyFileToSandbox(sourceFile, mappedFile);
            return mappedFile;
        }

        internal string GetRelativePath(string sandboxFilePath)
        {
            // Only paths under the sandbox root are made relative; others are returned as given.
            string rootPart = _targetPath + Path.DirectorySeparatorChar;
            if (sandboxFilePath.StartsWith(rootPart))
            {
                // Replace removes every occurrence, not just the leading one.
                return sandboxFilePath.Replace(rootPart, string.Empty);
            }
            return sandboxFilePath;
        }

        private string MapTarget(string sourceFile)
        {
            string sourceDir = Path.GetDirectoryName(sourceFile);
            // Replace rather than a prefix test, so the source root found anywhere in the path is
            // removed.
            string relativeDir = sourceDir.Replace(_sourcePath, "");
            if (relativeDir == sourceDir || (relativeDir.Length > 0 && relativeDir[0] != Path.DirectorySeparatorChar))
            {
                // Files outside the source root go flat into the sandbox root.
                relativeDir = "";
            }
            // Plain concatenation: relativeDir keeps its leading separator, e.g. "\\sub".
            string targetDir = _targetPath + relativeDir;
            return Path.Combine(targetDir, Path.GetFileName(sourceFile));
        }

        private void CopyFileToSandbox(string sourceFile, string mappedFile)
        {
            string mappedDir = Path.GetDirectoryName(mappedFile);
            if (!Directory.Exists(mappedDir))
            {
                Directory.CreateDirectory(mappedDir);
            }
            // Overwrites any existing copy; the attributes are reset so a read-only source does
            // not leave a read-only sandbox file to block later cleanup.
            File.Copy(sourceFile, mappedFile, true);
            File.SetAttributes(mappedFile, System.IO.FileAttributes.Normal);
        }

        internal List<string> GetMappedFiles()
        {
            return new List<string>(_pathMap.Values);
        }

        /// <summary>
        /// Deletes the files, then walks up from each file's directory removing empty ones while
        /// longer than rootDir, so rootDir itself is kept.
        /// </summary>
        internal static void CleanupTargetFiles(List<string> inputFiles, string rootDir)
        {
            // must cleanup empty directories too.
            var directories = new List<string>();
            foreach (var file in inputFiles)
            {
                directories.Add(Path.GetDirectoryName(file));
                try
                {
                    File.Delete(file);
                }
                catch (System.IO.IOException ioe)
                {
                    System.Console.WriteLine("SolutionSandboxHelper: Suppressing IOException on file cleanup:\n" + ioe.ToString());
                }
                catch (System.UnauthorizedAccessException uae)
                {
                    System.Console.WriteLine("SolutionSandboxHelper: Suppressing UnauthorizedAccessException on file cleanup:\n" + uae.ToString());
                }
            }
            foreach (var directory in directories) 
            {
                try
                {
                    //go back until empty or root dir is found
                    var lastDir = directory;
                    // A length comparison only, not a containment check.
                    while (lastDir.Length > rootDir.Length && Directory.Exists(lastDir) && Directory.GetFileSystemEntries(lastDir).Length == 0)
                    {
                        Directory.Delete(lastDir);
                        lastDir = Path.GetDirectoryName(lastDir);
                    }
                }
                catch (System.IO.IOException ioe)
                {
                    System.Console.WriteLine("SolutionSandboxHelper: Suppressing IOException on directory cleanup:\n" + ioe.ToString());
                }
            }
        }
    }
}
