/*
 * Updates a results container from its setup container's output on disk, or starts a solver update
 * for it. Execute first reads the results object, its setup-container reference and the solve
 * settings under a read lock, then builds a base job name from the system working directory and
 * the setup project's name. In preview-solve mode it registers the newest files matching that base
 * name as file references, writes them onto the results and setup objects, rebuilds the summary
 * records from the newest report file, and signals the update. In every other mode it starts a
 * solver task update and polling instead. InvokeAndWait runs the command through the context and
 * blocks until it ends.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.IcePak.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.IcePak;
using Melmedex.IcePak.DataModel;
using Melmedex.Addins.Infrastructure.Solving;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.IceUtils;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Core.FileManagement.Queries;


namespace Melmedex.IcePak.Commands
{
    [Command("UpdateSolutionContainer", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Testing)]
    public class UpdateSolutionContainerCommand : ICommand
    {
        // Properties
        #region Properties

        // Parameters
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Optional update options, passed to the solver task update starter only in the
        /// non-preview branch.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public UpdateOptions UpdateOptions
        {
            get { return this.updateOptions; }
            set { this.updateOptions = value; }
        }

        /// <summary>
        /// Return-value slot; Execute writes it through Output.SetIfNotNull, so nothing is stored
        /// when no Output was supplied.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<UpdateState> UpdateState {
            get { return this.updateState; }
            set { this.updateState = value; }
        }

        
        // Private Attributes
        #region Private Attributes
	    UpdateOptions updateOptions ;    
        Output<UpdateState> updateState ;    
        #endregion
	    #endregion

        #region command run

        /// <summary>
        /// Runs the command synchronously and returns its result. It supplies its own Output so
        /// that Execute always has somewhere to write the state.
        /// </summary>
        public static UpdateState InvokeAndWait(IProtectedContext context, DataContainerReference Container, UpdateOptions UpdateOptions)
        {
            UpdateSolutionContainerCommand command = new UpdateSolutionContainerCommand { Container = Container, UpdateOptions = UpdateOptions, UpdateState = new Output<UpdateState>() };
            context.InvokeAsync(command).Wait();
            return command.UpdateState.Get();
        }

        /// <summary>
        /// Reads under read locks and writes under write locks, one container at a time. The setup
        /// container reference comes from the results object, so it must be read before the working
        /// directory or the project name can be resolved.
        /// </summary>
        public void Execute(IFullContext context)
        {
            DataObjectContainer container = context.Project.GetContainerObject(Container, Addin.IcepakContainerKey) as DataObjectContainer;

            ResultsDataObject resultsDataObject = null;
            DataContainerReference setupContainer;

            ComponentSolveSettingsEntity solveSettingsDataObj = null;

            using (context.ContainerReadLock(Container))
            {
                resultsDataObject = container.GetDataObject<ResultsDataObject>("IcePakResults");
                setupContainer = resultsDataObject.SetupContainer;
                // The solve settings are read here because their UpdateOption chooses between the
                // preview branch and the solver-task branch below.
                solveSettingsDataObj = Melmedex.Addins.Infrastructure.Solving.Queries.BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(context, container);                
            }

            // The working directory is resolved from the setup container, not the results
            // container, so output files are looked up where the setup system writes them.
            string systemWorkingDirectory = Melmedex.IceUtils.Utilities.GetSystemWorkingDirectory(context, setupContainer, Addin.ContainerInfo.SystemName);

            DataObjectContainer setupContainerObj = context.Project.GetContainerObject(setupContainer, Addin.IcepakContainerKey) as DataObjectContainer;
            
            IcePakProjectDataObject icePakProjectDO = null;
            string icePakProjectName = string.Empty;
            using (context.ContainerReadLock(setupContainer))
            {
                icePakProjectDO = setupContainerObj.GetDataObject<IcePakProjectDataObject>("IcePakProject");
                icePakProjectName = icePakProjectDO.Project;
            }

            StringBuilder baseName = new StringBuilder();
                // Joins the directory and project name with the platform separator. For example,
                // "/work" and "board" with '/' give "/work/board", and this string is both the
                // stored JobName and the base for every file lookup below.
                baseName.AppendFormat("{0}{1}{2}", systemWorkingDirectory, System.IO.Path.DirectorySeparatorChar, icePakProjectName);
            resultsDataObject.JobName = baseName.ToString();

            // Preview mode works only with files already on disk. Any other run mode falls through
            // to the solver-task path.
            if (solveSettingsDataObj.UpdateOption == JobRunMode.PreviewSolve)
            {
                string caseFile;
                string[] dataFiles;

                // Each lookup gives one single file and an array of related files. Of the data
                // files, only the first is stored later.
                Melmedex.IcePak.Core.Utilities.getLatestFileSet(baseName.ToString(), ".cfd.cas", ".cfd.dat", out caseFile, out dataFiles);

                string summaryFile;
                string[] loadFiles;
                Melmedex.IcePak.Core.Utilities.getLatestFileSet(baseName.ToString(), ".loadsummary", ".loads", out summaryFile, out loadFiles);

                string unsDoneFile;
                string[] dummyFiles;
                // Passing null as the second pattern asks only for the marker file. The returned
                // array is ignored, and this file is used only in the existence check near the
                // end.
                Melmedex.IcePak.Core.Utilities.getLatestFileSet(baseName.ToString(), ".uns_done", null, out unsDoneFile, out dummyFiles);

                string xmlFile;
                string[] dummyFiles2;
                Melmedex.IcePak.Core.Utilities.getLatestFileSet(baseName.ToString(), "*.ice.xml", null, out xmlFile, out dummyFiles2);

                // When an XML file is found, the setup object's XmlFile reference is replaced. The
                // old reference is handed to SetFile alongside the new path, and the new file is
                // then associated with the setup's container.
                if (!string.IsNullOrEmpty(xmlFile))
                {
                    SetupDataObject setupObj = null;
                    setupObj = setupContainerObj.GetDataObject<SetupDataObject>("SetupDataObject");
                    DataReference oldFileRef;
                    using (context.ContainerReadLock(setupObj.GetDataReference().Container))
                    {
                        oldFileRef = context.Project.GetProperty(setupObj.GetDataReference(), "XmlFile") as DataReference;
                    }
                    DataReference fileType = GetFileTypeQuery.InvokeAndWait(context, "IcePakXmlType");
                    DataReference newFileRef = null;
                    newFileRef = Melmedex.IceUtils.Utilities.SetFile(context, xmlFile, fileType, oldFileRef);
                    using (context.ContainerWriteLock(setupObj.GetDataReference().Container))
                    {
                        setupObj.XmlFile = newFileRef;
                    }

                    Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, newFileRef, setupObj.GetDataReference().Container);
                }

                bool hasInputFiles = false;

                DataReference resultsCaseFileRef = null;
                DataReference resultsDataFileRef = null;
                DataReference resultsSummaryFileRef = null;
                DataReferenceSet resultsLoadFiles = null;


                // The current file references are read so that each SetFile/SetFiles call below
                // receives the reference it replaces.
                using (context.ContainerReadLock(Container))
                {
                    resultsCaseFileRef = context.Project.GetProperty(resultsDataObject.GetDataReference(), "CaseFile") as DataReference;
                    resultsDataFileRef = context.Project.GetProperty(resultsDataObject.GetDataReference(), "DataFile") as DataReference;
                    resultsLoadFiles = context.Project.GetProperty(resultsDataObject.GetDataReference(), "LoadFiles") as DataReferenceSet;
                    resultsSummaryFileRef = context.Project.GetProperty(resultsDataObject.GetDataReference(), "SummaryFile") as DataReference;
                }

                DataReference newCaseFileRef = null;
                DataReference newDataFileRef = null;
                DataReference newSummaryFileRef = null;
                DataReferenceSet newLoadFiles = null;

                DataReference resultCaseFileType = GetFileTypeQuery.InvokeAndWait(context, "IcePakResultCaseType");
                DataReference resultDataFileType = GetFileTypeQuery.InvokeAndWait(context, "IcePakResultDataType");
                DataReference resultLoadSummaryFileType = GetFileTypeQuery.InvokeAndWait(context, "IcePakResultLoadSummaryType");
                DataReference resultLoadFileType = GetFileTypeQuery.InvokeAndWait(context, "IcePakResultLoadType");

                if (!string.IsNullOrEmpty(caseFile))
                {
                    newCaseFileRef = Melmedex.IceUtils.Utilities.SetFile(context, caseFile, resultCaseFileType, resultsCaseFileRef);
                }
                // Only data files and load files set hasInputFiles. A case or summary file alone
                // does not mark the cell updated.
                if (dataFiles != null && dataFiles.Length > 0)
                {
                    hasInputFiles = true;
                    newDataFileRef = Melmedex.IceUtils.Utilities.SetFile(context, dataFiles[0], resultDataFileType, resultsDataFileRef);
                }
                if (!string.IsNullOrEmpty(summaryFile))
                {
                    newSummaryFileRef = Melmedex.IceUtils.Utilities.SetFile(context, summaryFile, resultLoadSummaryFileType, resultsSummaryFileRef);
                }
                if (loadFiles != null && loadFiles.Length > 0)
                {
                    hasInputFiles = true;
                    newLoadFiles = Melmedex.IceUtils.Utilities.SetFiles(context, loadFiles, resultLoadFileType, resultsLoadFiles);
                }

                // All four references are assigned even when their lookup found nothing, so a
                // missing file leaves that property null rather than keeping the old reference.
                using (context.ContainerWriteLock(Container))
                {
                    resultsDataObject.CaseFile = newCaseFileRef;
                    resultsDataObject.DataFile = newDataFileRef;
                    resultsDataObject.LoadFiles = newLoadFiles;
                    resultsDataObject.SummaryFile = newSummaryFileRef;
                }

                // Any exception from rebuilding the summary propagates out of Execute, so the
                // cell-state change, the signal and the output below are skipped.
                PopulateResultSummary(context, container, resultsDataObject, baseName.ToString());

                // File.Exists returns false for a null or empty path, so a missing marker simply
                // leaves the state unchanged.
                if (hasInputFiles || File.Exists(unsDoneFile))
                {
                    Melmedex.IceUtils.Utilities.SetIceCellState(context, resultsDataObject.GetDataReference(), State.Updated);
                }

                Melmedex.IceUtils.Utilities.SignalUpdated(context, Container, Addin.IcepakContainerKey);

                // Preview mode reports a freshly constructed UpdateState rather than one from a
                // solver.
                Output.SetIfNotNull(UpdateState, new UpdateState());
            }
            else
            {
                // The task creator receives the results object and the JobName just set. The state
                // returned by StartUpdate becomes the command's output.
                SolverTaskUpdateStarter updateStarter = new SolverTaskUpdateStarter(new IcepakSolverTaskCreator(resultsDataObject, resultsDataObject.JobName));
        
                var ret = updateStarter.StartUpdate( resultsDataObject, solveSettingsDataObj, UpdateOptions );

                // Polling is started inside a DisableRecording scope, after the update has been
                // started.
                using (context.DisableRecording())
                {
                    Melmedex.Icepak.Core.Commands.StartPollingCommand.InvokeAndWait(Container);
                }
                Output.SetIfNotNull(UpdateState, ret);
            }
        }

        /// <summary>
        /// Rebuilds the ResultSummary records from the newest "*.report" file under projectPath.
        /// Errors while reading are written to the console, the summary records are cleared,
        /// and the error is rethrown.
        /// </summary>
        void PopulateResultSummary(IFullContext context, DataObjectContainer containerObj, ResultsDataObject resultDataObj, string projectPath)
        {
            string reportFile; 
            string[] dummy; 
            // Only the newest report file for the base name is read. When none is found, the
            // method returns before touching the existing summary records.
            Melmedex.IcePak.Core.Utilities.getLatestFileSet(projectPath, "*.report", null, out reportFile, out dummy);

            if (String.IsNullOrEmpty(reportFile))
            {
                return;
            }

            // Existing summary objects are removed before parsing, and a failure here is ignored.
            // If parsing then yields no rows, ResultSummary becomes an empty set.
            try
            {
                containerObj.DeleteDataObjectsByType("ResultSummaryDataObject");
            }
            catch (Exception)
            {
            }

            try
            {
                if (!File.Exists(reportFile))
                {
                    return;
                }

                List<DataReference> newRSlist = new List<DataReference>();
                List<String> keys = new List<String>();
                        
                using (StreamReader sr = File.OpenText(reportFile))
                {
                    string lineStr;
                    // The report is read as comma-separated text. Lines with fewer than two fields
                    // are skipped. The first header line found fixes the column keys, and after
                    // that every multi-field line is treated as data, including any later
                    // header-like line.
                    bool isDataSection = false;

                    while ((lineStr = sr.ReadLine()) != null)
                    {
                        var lines = lineStr.Split(",".ToCharArray());
                        if (lines.Length > 1)
                        {
                            
                            //check if this is the line for result summary
                            if ((lines[0] == "Object" && lines[1] == "Section" && isDataSection == false) ||
                                    (lines[0] == "Solution ID" && lines[1] == "Time Value" && isDataSection == false))
                            {//the KEY for each column is at this line
                                // Keys keep their column order. Three headers are renamed:
                                // "Area/volume" becomes AreaRVolume, "Solution ID" becomes
                                // SolutionID and "Time Value" becomes Time. Any other header is
                                // used as written.
                                foreach (String s in lines)
                                {
                                    if (s == "Area/volume")
                                    {
                                        keys.Add("AreaRVolume");
                                    }
                                    else if (s == "Solution ID")
                                    {
                                        keys.Add("SolutionID");
                                    }
                                    else if (s == "Time Value")
                                    {
                                        keys.Add("Time");
                                    }
                                    else
                                    {
                                        keys.Add(s);
                                    }
                                }
                                isDataSection = true;
                            }//find data 
                            else if (isDataSection)
                            {
                                Dictionary<string, object> pairs = new Dictionary<string, object>();
                                //the raw data is here
                                for (int i = 0; i < lines.Length; ++i)
                                {
                                    double d = 0;
                                    try
                                    {
                                        // An empty cell in one of the named numeric columns is
                                        // stored as 0. For example, with keys [Object, Min], the
                                        // row "Fan1," stores Object as the string "Fan1" (its
                                        // parse throws FormatException) and Min as 0.0.
                                        if (lines[i] == "" && (keys[i] == "Time" || 
                                                               keys[i] == "Min" || 
                                                               keys[i] == "Max" || 
                                                               keys[i] == "Mean" ||
                                                               keys[i] == "Stdev" ||
                                                               keys[i] == "Total" || 
                                                               keys[i] == "AreaRVolume"))
                                        {
                                           d = 0;
                                        }
                                        else 
                                        {
                                          d = double.Parse(lines[i]);
                                        }
                                        pairs.Add(keys[i], d);

                                    }
                                    catch (FormatException)
                                    {

                                        // A cell that does not parse as a double is kept as its
                                        // raw string, including an empty cell in a column not
                                        // listed above.
                                        pairs.Add(keys[i], lines[i]);

                                    }
                                }
                                ResultSummaryDataObject rs = null;
               
                                using (context.ContainerWriteLock(Container))
                                {
                                    // Each data row becomes its own summary object created in the
                                    // container, and its reference is collected in file order.
                                    rs = new ResultSummaryDataObject("IcePakResultSummary", containerObj);
                                    rs.SetProperties(pairs);
                                }
                                newRSlist.Add(rs.GetDataReference());                           
                            }
                        }
                    }
                }

                // ResultSummary is replaced only after the whole file has been read; any exception
                // earlier is handled below, which removes the records created so far.
                using (context.ContainerWriteLock(Container))
                {
                    resultDataObj.ResultSummary = new DataReferenceSet(newRSlist);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                containerObj.DeleteDataObjectsByType("ResultSummaryDataObject");
                using (context.ContainerWriteLock(Container))
                {
                    resultDataObj.ResultSummary = new DataReferenceSet(new List<DataReference>());
                }
                throw;
            }
        }
        #endregion
    }
}
