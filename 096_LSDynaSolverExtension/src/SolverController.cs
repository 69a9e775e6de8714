/*
 * Validates, prepares, runs and post-processes the "LSDYNA" user solver of a Mechanical analysis,
 * and keeps the result-step files that let results be loaded later. The host calls oninit first
 * and then onbeforesolve, which builds the WBLSDynaModel and writes the input file. onsolve
 * follows, and the model and scratch folder it leaves in instance fields are read afterwards by
 * getsteps, getreader, onwriteinputfile and oncheckresults. Validation goes through IsValid, a
 * short-circuiting chain of static checks that log errors, warnings or info to the Mechanical
 * application. Result steps are stored in "file.actres" text files: a header, then one
 * invariant-culture number per line. For remote runs a CAERepOutput.xml file reports the return
 * code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Mechanical;
using Melmedex.ACTLSDYNA.Interfaces;
using Melmedex.Common.Interop.DSObjectsAuto;
using Melmedex.Utilities;
using MechanicalTools;

using Melmedex.Common.Interop.CAERepObjects;
using Environment = System.Environment;
using Process = System.Diagnostics.Process;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// One instance serves one user solver. Instance fields carry state from one callback to the
    /// next, while the static helpers use only their arguments and the two static strings at the
    /// end of the class.
    /// </summary>
    public class SolverController
    {
        #region Constructor
     
        protected readonly IMechanicalExtAPI _api;
        private readonly IUserSolver _solver;
        /// <summary>
        /// Built in onbeforesolve and null until then. onsolve dereferences it, so the host must
        /// call onbeforesolve before onsolve.
        /// </summary>
        WBLSDynaModel model;
        /// <summary>
        /// Solver files directory taken from the model in onbeforesolve. getreader passes it to
        /// GetReaderInfo as the fallback third entry.
        /// </summary>
        protected string directory;
        /// <summary>
        /// Working folder of the analysis, set only in onsolve. getsteps, getreader and
        /// ScratchDirectory see null before the first solve.
        /// </summary>
        protected string scratchdirectory;
        /// <summary>
        /// Result reader created by the script engine. It is null when GetReader could not create
        /// one.
        /// </summary>
        IDynaResultReader Reader;
        private readonly IAnalysis _analysis;

        /// <summary>
        /// Set only when the solver is a mechanical user solver. onbeforesolve,
        /// SolverFilesDirectory and the private ClearGenerateData all need it to be set.
        /// </summary>
        private readonly MechanicalTools.SimulationDataAccess _access;
        private RemoteMechanicalUserSolver _remotesolver;
        MeshMessenger _meshmessenger;
        TrackerManager _trackermanager;
        /// <summary>
        /// The analysis and its data access object are captured only for a mechanical user solver.
        /// The reader class name comes from the solver's "reader" attribute, and the mesh messenger
        /// is the shared instance.
        /// </summary>
        public SolverController(IMechanicalExtAPI api, IUserSolver solver)
        {
            _api = api;
            _solver = solver;
            if (_solver is IMechanicalUserSolver)
            {
                _analysis = ((IMechanicalUserSolver) _solver).Analysis;
                _access = new SimulationDataAccess(_api, _analysis);
            }
            var reader = _solver.Attributes.GetStringValue("reader");
            Reader = GetReader(reader);
            _meshmessenger = MeshMessenger.Instance;
          
        }
        /// <summary>
        /// Looks the class up as a variable in the extension's script scope and creates an instance
        /// only for mechanical solvers. Any failure during lookup or construction is swallowed, and
        /// an instance that does not implement IDynaResultReader also ends as null, so code that
        /// uses Reader must allow for null.
        /// </summary>
        private IDynaResultReader GetReader(string className)
        {
            object instance = null;
            try
            {
                var classR = _solver.Extension.ScriptScope.GetVariable(className);
                if (_solver is IMechanicalUserSolver)
                {
                    instance = _solver.Extension.ScriptEngine.Operations.CreateInstance(classR);
                }
            }
            catch (Exception)
            {
            }
            return instance as IDynaResultReader;
        }
        #endregion

        #region Solver Callbacks

        /// <summary>
        /// Acts only when the entity is a user solver. The steps run in this order: result filters
        /// are reset on LSDYNA analyses, the mesh-physics setup runs, prestress environments are
        /// added, existing .actres files for this extension are rewritten, 2D assemblies are warned
        /// about, and finally the tracker manager is created.
        /// </summary>
        public virtual void oninit(IUserObject entity)
        {
            var solver = entity as IUserSolver;
            if (solver != null)
            {
                SetupFiltering("MainFilter", solver, _api);
                SetupEnvironment(solver, _api);
                SetupInitialCondition(solver, _api);
                InitResultFiles(_api);
                Write2DAnalysisWarningIfNeeded(_api);
                _trackermanager = new TrackerManager(_api,new TrackerUpDater(_api,solver));
            }
        }

        /// <summary>
        /// Does nothing while the analysis is already solving. Otherwise it resets the log post
        /// objects, backs up or deletes old solver files, and builds a fresh model, which sets
        /// model and directory for the later callbacks. The input file is written before the
        /// bad-mesh check runs.
        /// </summary>
        public virtual void onbeforesolve(IUserSolver s)
        {
            if ( !IsAnalysisSolving(_analysis, _api))
            {
                var mechanicalUserSolver = s as IMechanicalUserSolver;
                if ( mechanicalUserSolver != null )
                {   
                    var analysis = mechanicalUserSolver.Analysis;
                    ClearAnalysisPostObjects(analysis);
                    CleanBeforeSolve();
                    // The access object uses the analysis captured in the constructor, while the
                    // model is built for the analysis taken from s.
                    var access = new SimulationDataAccess(_api,_analysis);
                    model = new WBLSDynaModel(analysis,s, access);
                    directory = model.SolverFilesDirectory;
                    model.WriteInputFile();
                    model.CheckBadMesh();
                    
                }
                SolveProcessSiteType process = _access.GetSolveProcessSiteType();
            }
        }

        protected void ClearAnalysisPostObjects(IAnalysis analysis)
        {
            ClearPostObjects(analysis);
        }

        /// <summary>
        /// Returns false for a non-mechanical solver and when the model reports critical issues; in
        /// that second case the engine is created but never run. scratchdirectory is stored before
        /// that check, so getsteps and getreader see the working folder even after a refused solve.
        /// Otherwise the result is the engine's SolutionStatus once Run returns.
        /// </summary>
        public virtual bool onsolve(IUserSolver s, Func<int, string, bool> progressFunction)
        {
            bool result;

            var mechanicalUserSolver = s as IMechanicalUserSolver;

            if (mechanicalUserSolver == null)
            {
                return false;
            }

            IAnalysis analysis = mechanicalUserSolver.Analysis;
            scratchdirectory = analysis.WorkingDir;

            SolverEngine solverEngine = new SolverEngine(analysis, model,progressFunction);
            solverEngine.ScratchDirectory = scratchdirectory;

            if (model.HasCriticalIssues())
            {
                return false;
            }

            solverEngine.Run();
            result = solverEngine.SolutionStatus;

            return result;
        }

        /// <summary>
        /// Copies the input file that onbeforesolve wrote to the requested name, overwriting any
        /// file already there. Nothing is copied when the name is null or empty or no model exists
        /// yet. A failing copy is ignored, and the method returns true in every case.
        /// </summary>
        public bool onwriteinputfile(IUserSolver s, string fileName)
        {
            var mechanicalUserSolver = s as IMechanicalUserSolver;
            if (mechanicalUserSolver != null)
            {
                IAnalysis analysis = mechanicalUserSolver.Analysis;
                if (!string.IsNullOrEmpty(fileName) && model != null)
                {
                    var source = Path.Combine(model.SolverFilesDirectory, model.InputFileName);
                    try
                    {
                        File.Copy(source, fileName, true);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only clears the read-only flag on commands.xml in the working folder, if that file
        /// exists, and returns true on every path.
        /// </summary>
        public bool onremotesolve(IUserSolver s)
        {
            var mechanicalUserSolver = s as IMechanicalUserSolver;
           
            if (mechanicalUserSolver != null)
            {
                var path = mechanicalUserSolver.Analysis.WorkingDir;
                var cmdName = "commands.xml";
                 
                var cmdfilepath = Path.Combine(path,cmdName);
                if (File.Exists(cmdfilepath))
                {
                    FileInfo cmdfile = new FileInfo(cmdfilepath);
                    cmdfile.IsReadOnly = false;
                }
            }
            return true;
        }

        /// <summary>
        /// Points the reader at the scratch folder that onsolve set, then returns its time steps.
        /// Reader must be non-null here.
        /// </summary>
        public IEnumerable<double> getsteps(IUserSolver entity)
        {
            Reader.SetDirectory(scratchdirectory);
            var steps = Reader.TimeSteps;
            return steps;
        }

        /// <summary>
        /// Returns 1 when IsSolutionValid passes, and 0 when it fails or the solver is not a
        /// mechanical solver. An exception raised during validation is caught and also yields 1.
        /// </summary>
        public virtual int isanalysisvalid(IUserSolver solver, bool firstCheck)
        {
            try
            {
                var mechanicalUserSolver = solver as IMechanicalUserSolver;
                if (mechanicalUserSolver != null)
                {
                    IAnalysis analysis = mechanicalUserSolver.Analysis;
                    int isValid = IsSolutionValid(firstCheck, _api, analysis);
                    return isValid;
                }
            }
            catch (Exception)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Boolean form of the same check: true only when IsSolutionValid returns 1, and false for
        /// non-mechanical objects. Exceptions are not caught here.
        /// </summary>
        public bool isvalid(IUserObject s)
        {
            var mechanicalUserSolver = s as IMechanicalUserSolver;
            if (mechanicalUserSolver != null)
            {
                IAnalysis analysis = mechanicalUserSolver.Analysis;
                var isvalid = IsSolutionValid(true, _api, analysis);
                return isvalid == 1;
            }
            return false;
        }

        /// <summary>
        /// Returns the reader name, the working folder, and then either the scratch folder or the
        /// solver files folder, as chosen by GetReaderInfo.
        /// </summary>
        public IEnumerable<string> getreader(IUserSolver solver)
        {
            return GetReaderInfo(solver as IMechanicalUserSolver, Reader, scratchdirectory, directory);
        }
        #endregion

        /// <summary>
        /// Clears generated data only for mechanical solvers. Any exception from the clean-up is
        /// swallowed, so this callback does not propagate clean-up errors to the host.
        /// </summary>
        public void oncleardata(IUserObject entity)
        {
            try
            {
                var mechanicalUserSolver = entity as IMechanicalUserSolver;
                if (mechanicalUserSolver != null)
                {
                    ClearGenerateData();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passes the model from the last onbeforesolve to the static OnCheckResults.
        /// </summary>
        public bool oncheckresults(IUserSolver solver)
        {
            return OnCheckResults(_api, solver, model);
        }


        #region Helper Methods

        /// <summary>
        /// Acts only when this controller's analysis is the current one. Its own solver files
        /// folder is cleared first. Then the working folder of each analysis in the data model that
        /// the data access reports as a child is cleared, using the static ClearGenerateData, which
        /// also resets post objects.
        /// </summary>
        private void ClearGenerateData()
        {
            if (_access.IsCurrentAnalysis(_analysis.Id))
            {
                ClearGenerateData(_analysis, SolverFilesDirectory);
                
                //clear files from child analyses
                var ext = _analysis.Solver.Extension as Extension;
                if (ext != null)
                {
                    var api = ext.ExtensionAPI as IMechanicalExtAPI;
                    if (api != null)
                    {
                        var analyses = api.DataModel.AnalysisList;
                        foreach (IAnalysis childAnalysis in analyses)
                        {
                            if (IsChildAnalysis(childAnalysis))
                            {
                                ClearGenerateData(childAnalysis, childAnalysis.WorkingDir);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read through the data access on every call, so it follows whatever folder the access
        /// object reports at that moment.
        /// </summary>
        protected string SolverFilesDirectory
        {
            get { return  _access.SolverFilesDirectory;}
        }

        /// <summary>
        /// When the backup folder is empty, the current files are backed up and nothing is deleted.
        /// Otherwise the top-level input and output files of the solver files folder are deleted.
        /// Both lists are built before any deletion, and *.definition appears in both, but
        /// File.Delete does not throw for a file that is already gone.
        /// </summary>
        protected void CleanBeforeSolve()
        {

           SolverBackupHelper solverBackupHelper = new SolverBackupHelper(_analysis);

            if (solverBackupHelper.BackupDirectoryIsNullOrEmpty())
            {
                solverBackupHelper.Backup();
            }
            else
            {
                string solverFilesDirectory = SolverFilesDirectory;
                var inputFiles = GetInputFiles(solverFilesDirectory);
                var outputFiles = GetOutputFiles(solverFilesDirectory);

                
                foreach (string input in inputFiles)
                {
                    File.Delete(input);
                }
                foreach (string output in outputFiles)
                {
                    File.Delete(output);
                }
            }
        }

        /// <summary>
        /// False whenever no data access exists, as for a non-mechanical solver.
        /// </summary>
        private bool IsChildAnalysis(IAnalysis analysis)
        {
            return _access != null && _access.IsChildAnalysis(analysis);
        }

        /// <summary>
        /// For each analysis whose solver name, cut at the first '@', equals "LSDYNA", the named
        /// main filter and the strain-dirty filter are disabled and then enabled again on that
        /// analysis. Nothing happens unless the application is a MechanicalApplicationWithFilter.
        /// </summary>
        private static void SetupFiltering(string mainfilter, IUserSolver solver, IMechanicalExtAPI api)
        {
            IList<IAnalysis> analyses = api.DataModel.AnalysisList;

            foreach (IAnalysis analysis in analyses)
            {
                var mechanicalApplication = api.Application as MechanicalApplicationWithFilter;
               
                if (mechanicalApplication != null)
                {  
                    var actualSolverName = analysis.SolverName;

                    // Example: "LSDYNA@LSDYNA" becomes "LSDYNA" and is filtered.
                    // "RestartLSDYNA@LSDYNA" becomes "RestartLSDYNA" and is not filtered here.
                    if ( actualSolverName.Contains('@') )
                        actualSolverName = actualSolverName.Split(new char[] { '@' })[0];

                    if (actualSolverName == "LSDYNA")
                    {
                        mechanicalApplication.DisableFilter(mainfilter, analysis);
                        MechanicalApplicationExtension.DisableStrainDirtyFilter(mechanicalApplication, api as MechanicalExtensionAPI, analysis);
                        mechanicalApplication.EnableFilter(mainfilter, analysis);
                        MechanicalApplicationExtension.EnableStrainDirtyFilter(mechanicalApplication, api as MechanicalExtensionAPI, analysis);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the prestress environment to each analysis whose solver name before '@' is "LSDYNA"
        /// or "RestartLSDYNA", using a fresh data access per analysis. Nothing runs unless the
        /// application is a MechanicalApplication.
        /// </summary>
        protected static void SetupInitialCondition(IUserSolver solver, IMechanicalExtAPI api)
        {

            IList<IAnalysis> analyses = api.DataModel.AnalysisList;

            //add prestress step (environment) in case of PrestrSolver
            foreach (IAnalysis analysis in analyses)
            {
                var mechanicalApplication = api.Application as MechanicalApplication;
                if (mechanicalApplication != null)
                {
                    var actualSolverName = analysis.SolverName;
                    if (actualSolverName.Contains('@'))
                        actualSolverName = actualSolverName.Split(new char[] {'@'})[0];
                    if (actualSolverName == "LSDYNA" || actualSolverName == "RestartLSDYNA")
                    {
                        var access = new SimulationDataAccess(api, analysis);
                        access.AddPrestressEnvironment();
                    }

                }
            }
        }

        /// <summary>
        /// Goes two levels up from the data model's working folder and rewrites each .actres file
        /// found below that folder, so result files from all analyses under it are covered. A null
        /// at any level stops the search without an error.
        /// </summary>
        private static void InitResultFiles( IMechanicalExtAPI main)
        {
            if (main.DataModel is MechanicalDataModel dataModel)
            {
                string workingDir = dataModel.WorkingDir; // .../<RandomNr>/MECH/SolverScratch
                if (workingDir != null)
                {
                    string analysisDirectory = Path.GetDirectoryName(workingDir); //.../<RandomNr>/MECH
                    if (analysisDirectory != null)
                    {
                        string parentDir = Path.GetDirectoryName(analysisDirectory); //.../<RandomNr>
                        if (parentDir != null)
                        {
                            // The search is recursive, so .actres files in every subfolder of the
                            // parent are included.
                            var actresfiles = System.IO.Directory.GetFiles(parentDir, "*.actres", SearchOption.AllDirectories);
                            foreach (string path in actresfiles)
                            {
                                saveActResultFile(main, path);
                            }
                        }

                    }
                }
            }
        }
     
      
        private static void SetMeshPhysicPreference(IUserSolver solver, IMechanicalExtAPI main)
        {
            IList<IAnalysis> analysis = main.DataModel.AnalysisList;
            var count = analysis.Count;

            if (count > 0)
            {
                var analys = main.DataModel.AnalysisList[0];
                var access = new SimulationDataAccess(main, analys);
                try
                {
                    count = access.AnalysisCount;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
               

                if( count == 1)
                {
                    var actualSolverName = analys.SolverName;
                    if(actualSolverName.Contains('@'))
                       actualSolverName= actualSolverName.Split(new char[] { '@' })[0];

                    if (access.GetPhysicsMeshingPreference() != MeshPhysics.MESHPHYSICS_EXPLICIT && actualSolverName == "LSDYNA" && !access.BlockMeshing)
                    {
                        var meshPhysicsPreference = ((UserSolver)solver).GetAttributeValue( _meshPhysicsPreference );
                        var meshPhysicsPreferenceStr = null as string;
                        if( meshPhysicsPreference != null )
                        {
                            meshPhysicsPreferenceStr = meshPhysicsPreference.ToString();
                        }
                    }
                }
            }
        }

        private static void SetupEnvironment(IUserSolver solver, IMechanicalExtAPI main)
        {
            SetMeshPhysicPreference(solver, main);
        }

        /// <summary>
        /// Saves model dependent information to the project.
        /// </summary>
        public static void SaveModels(IMechanicalExtAPI main, string folder)
        {
            // The mesh preference is written to the solver attributes first, and then the .actres
            // files below the given folder are rewritten.
            SaveMeshPreference(main);
            SaveAllActResultFiles(main,folder);
        }

        public static void OnPostStarted(IAnalysis analysis)
        {
            var solverName = analysis.SolverName;
            if (solverName == "LSDYNA@LSDYNA" || solverName == "RestartLSDYNA@LSDYNA")
            {
                var extended = analysis as Melmedex.ACT.Automation.Mechanical.Analysis;
                var answers = extended.InternalObject.AnswerSet;
                var settings = extended.InternalObject.AnalysisSettings as IDSAnalysisSettings;
                var endTime = settings.EndTime;
                var resultFileName = settings.ResultFileName;
            }
          }
       
        public static void OnPostFinished(IMechanicalExtAPI api, IAnalysis analysis)
        {
              
        
        }

        /// <summary>
        /// Writes each analysis's mesh-physics preference as text into the "meshphysicspreference"
        /// attribute of its solver, but only for analyses whose solver name before '@' is "LSDYNA".
        /// NOT_SET is stored as "MESHPHYSICS_UNKNOWN", and any enum value not listed falls back to
        /// "MESHPHYSICS_EXPLICIT".
        /// </summary>
        private static void SaveMeshPreference(IMechanicalExtAPI main)
        {
            IList<IAnalysis> analysis = main.DataModel.AnalysisList;
            foreach (var anal in analysis)
            {
                var access = new SimulationDataAccess(main, anal);
                var actualSolverName = anal.SolverName;
                if (actualSolverName.Contains('@'))
                    actualSolverName = actualSolverName.Split(new char[] { '@' })[0];

                string physicsMeshingPreferenceString;
                switch (access.GetPhysicsMeshingPreference())
                {
                    case MeshPhysics.MESHPHYSICS_NOT_SET:
                        physicsMeshingPreferenceString = "MESHPHYSICS_UNKNOWN";
                        break;
                    case MeshPhysics.MESHPHYSICS_MECHANICAL:
                        physicsMeshingPreferenceString = "MESHPHYSICS_MECHANICAL";
                        break;
                    case MeshPhysics.MESHPHYSICS_EMAG:
                        physicsMeshingPreferenceString = "MESHPHYSICS_EMAG";
                        break;
                    case MeshPhysics.MESHPHYSICS_EXPLICIT:
                        physicsMeshingPreferenceString = "MESHPHYSICS_EXPLICIT";
                        break;
                    case MeshPhysics.MESHPHYSICS_CFD:
                        physicsMeshingPreferenceString = "MESHPHYSICS_CFD";
                        break;
                    default:
                        physicsMeshingPreferenceString = "MESHPHYSICS_EXPLICIT";
                        break;
                }

                if (actualSolverName == "LSDYNA")
                {
                    var solver = anal.Solver;
                    if (solver != null)
                    {
                        ((solver as UserSolver))
                           .SetAttributeValue( _meshPhysicsPreference, physicsMeshingPreferenceString );
                    }
                }
            }
        }

        /// <summary>
        /// Same upward walk as InitResultFiles, but it starts from the given folder.
        /// Path.GetDirectoryName returns null for a null folder, so in that case nothing is
        /// searched.
        /// </summary>
        private static void SaveAllActResultFiles(IMechanicalExtAPI main, string folder)
        {
            string workingDir = folder; // .../<RandomNr>/MECH/SolverScratch
            string analysisDirectory = Path.GetDirectoryName(workingDir); //.../<RandomNr>/MECH
            string parentDir = Path.GetDirectoryName(analysisDirectory); //.../<RandomNr>

            if (parentDir != null)
            {
                var actresfiles = System.IO.Directory.GetFiles(parentDir, "*.actres", SearchOption.AllDirectories);
                foreach (string path in actresfiles)
                {
                    saveActResultFile(main, path);
                }
            }
        }

       

        
        /// <summary>
        /// Reads an .actres file and, if its EXTENSION line names the current extension, rewrites
        /// it through writeResultFile. The rewrite uses the current reader name and the file's own
        /// folder as the only READERINFO entry. Every line that is not EXTENSION, READER,
        /// READERINFO or VERSION is parsed as an invariant-culture double. A non-numeric line
        /// throws FormatException after the finally block closes the file, and the file is then
        /// left unchanged.
        /// </summary>
        private static void saveActResultFile(IMechanicalExtAPI main, string filePath)
        {
            var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            StreamReader reader = new StreamReader(fs);
            List<double> steps = new List<double>();
            bool readertable = false;
            CultureInfo culture = CultureInfo.InvariantCulture;
            try
            {
            while (!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                if (line != null)
                {
                    if (line.StartsWith("EXTENSION"))
                    {
                        string extensions = line.Trim();
                        // Example: "EXTENSION A;B C" splits into "EXTENSION", "A", "B" and "C"
                        // once empty pieces are removed, and it matches when the current
                        // extension's Name is A, B or C.
                        List<string> extensionsList = extensions.Split(';', ' ').ToList();
                        extensionsList.RemoveAll(o => o == "");
                        if (extensionsList.Contains(main.ExtensionManager.CurrentExtension.Name))
                        {
                            readertable = true;
                        }
                    }
                    else
                    {
                        // The READER test also covers READERINFO, since that line starts with
                        // READER. Step lines "0" and "0.5" give 0.0 and 0.5, kept in file order.
                        if (!line.StartsWith("READER") && !line.StartsWith("READERINFO")  && !line.StartsWith( "VERSION" ) )
                            steps.Add(Convert.ToDouble(line,culture));
                    }
                }
            }
            }
            finally
            {
                fs.Close();
                reader.Close();
            }
            if (readertable == true)
            {
                // The folder is passed with a trailing backslash and is written verbatim as the
                // READERINFO line. Path.Combine in writeResultFile adds no second separator, so
                // the same file is overwritten.
                writeResultFile(main, steps, _readerName, (Path.GetDirectoryName(filePath) + @"\"));
            }
        }

    /// <summary>
    /// For solves that were not run locally, it clears the read-only flag on commands.xml, writes
    /// file.actres from the reader's step values, checks the solver message file, writes
    /// CAERepOutput.xml and, on success, post-processes the outputs. Separately, a "readresults"
    /// attribute equal to "yes" writes a success CAERep. Every path that completes returns true.
    /// </summary>
    private static bool OnCheckResults( IMechanicalExtAPI main, IUserSolver solver, WBLSDynaModel model )
        {
            var userSolver = solver as IMechanicalUserSolver;
          
             if (userSolver != null)
            {
                IAnalysis analysis = userSolver.Analysis;

                var access = new SimulationDataAccess(main, analysis);
                if (access.GetSolveProcessSiteType() != SolveProcessSiteType.kLocalSolution)
                {
                    string filePath = Path.Combine(analysis.WorkingDir, "commands.xml");
                    if (File.Exists(filePath))
                    {
                        FileInfo file = new FileInfo(filePath);
                        file.IsReadOnly = false;
                    }
                    var extension = solver.Extension as Extension;
                    if (extension != null)
                    {
                        // The folder attribute is optional; without it the reader gets an empty
                        // string.
                        var analysisFolder = "";
                        if (solver.Attributes.Contains("AnalysisWorkingDir"))
                        {
                            analysisFolder = solver.Attributes.GetStringValue("AnalysisWorkingDir");
                        }
                       
                        var reader = extension.GetReader(_readerName, analysis.WorkingDir, analysisFolder);
                        // Starts with a single step of 1, so the file lists at least one step even
                        // when the reader reports none.
                        List<double> steps = new List<double> { 1 };
                        var resultsteps = reader.GetStepValues().ToList();
                        if (resultsteps.Any())
                        {
                            steps.Clear();
                            steps.AddRange(resultsteps);
                        }
                        // The first entry becomes the READER line. The working folder and then the
                        // analysis folder become READERINFO lines, in that order.
                        var source = new List<string> {_readerName,analysis.WorkingDir,analysisFolder};
                        
                        string fileName  = Path.Combine(analysis.WorkingDir, "file.actres");
                        StreamWriter fileWriter = new StreamWriter(fileName, false);
                        try
                        {
                            // The header order is VERSION, EXTENSION, READER, the READERINFO
                            // lines, and then one step per line in invariant culture, so 0.25 is
                            // written as "0.25" whatever the machine's locale.
                            fileWriter.WriteLine("VERSION {0}", 2);
                            fileWriter.WriteLine("EXTENSION {0}", extension.Identifier.Serialize());
                            fileWriter.WriteLine("READER {0}", source.First());
                            foreach (string info in source.Skip(1))
                            {
                                fileWriter.WriteLine("READERINFO {0}", info);
                            }
                            foreach (var step in steps)
                            {
                                var s = (double) step;
                                fileWriter.WriteLine(s.ToString( CultureInfo.InvariantCulture));
                            }
                        }
                        finally
                        {
                            fileWriter?.Dispose();
                        }

                        {
                            // Status 1 means no error-termination marker was found in the message
                            // file. The partial code passed here is 1 either way.
                            var success = RSMRunWasSucessFull(model);
                            var sessionNumber = 1;
                            {
                                var status =  success ? 1 : 0;
                                WriteCAERepOut(status, sessionNumber, ((IMechanicalUserSolver)(solver as IMechanicalUserSolver)).Analysis.WorkingDir);
                                if (success)
                                {
                                    // For an "MPP" run the binout output is converted to ASCII
                                    // before the tracker and .gst files are written.
                                    if (model.DistributedSolution == "MPP")
                                    {
                                        ConvertBinoutToAscii();
                                    }
                                    SolverEngine.writeInProcessTrackerFiles(analysis, model, analysis.WorkingDir);
                                    SolverEngine.writeInProcessGstFile(model, analysis);
                                }
                            }   
                        }
                    }
                }

                // Setting the attribute to "no" makes this one-shot: a later check does not
                // rewrite the success file unless something sets "yes" again.
                if (userSolver.Attributes.Contains("readresults"))
                {
                    var read = userSolver.Attributes.GetValue("readresults") as string;
                    if (read == "yes")
                    {
                        WriteCAERepOut(1, 1, analysis.WorkingDir );
                        userSolver.Attributes.SetValue("readresults","no");
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a fresh CAE database, adds the PostRep and ResultRep entries, sets ReturnCode and
        /// PartialCode on the root object, and saves the result as CAERepOutput.xml in the given
        /// folder. When the database has no root object, nothing is written.
        /// </summary>
        internal static void WriteCAERepOut(int status, int partialStatus, string solverFilesDirectory)
        {
            CAEDatabase database = new CAEDatabase();
            var factory = database.getFactory();
            // retrieve the top level CAERep object
            var caerep = database.getCAERep();
            if (caerep == null)
            {
                return;
            }

            // WriteResultRep may return early on a missing object or property, but the return
            // codes are still set and the file is still saved.
            WriteResultRep(status, partialStatus, database);

            //set CAERep:ReturnCode
            ICAEPropertyValue returnCodeProp = factory.createCAEPropertyValue(status);
            caerep.setProperty("ReturnCode", returnCodeProp);

            //set CAERep:PartialCode
            ICAEPropertyValue partialCodeProp = factory.createCAEPropertyValue(partialStatus);
            caerep.setProperty("PartialCode", partialCodeProp);
            
            //save to file - default name is 'CAERepOutput.xml'
            string filePath = Path.Combine(solverFilesDirectory, "CAERepOutput.xml");

            database.save(filePath);
        }

        /// <summary>
        /// Creates a PostRep object under the root using the database's next id, then fills its
        /// ResultRep child with the result file name "file.actres" and the unit system value 0. Any
        /// lookup that returns null ends the method, and properties set before that point stay set.
        /// </summary>
        private static void WriteResultRep(int status, int partialStatus, ICAEDatabase m_db)
        {


            ICAEFactory factory = m_db.getFactory();
            uint id = m_db.NextId;
            ICAEIdentity identity = factory.createCAEIdentity("PostRep", "PostRep", id);

            // define a CAEPostRepObject in the CAERepOutput.xml file with type 'PostRep'
            ICAEObject postRepObject = factory.createCAEObject(identity);
            if (postRepObject == null)
            {
                return;
            }

            // add 'PostRep' type as child of root CAERepOutput group
            ICAEObject rootRepGroup = m_db.getCAERep();
            rootRepGroup.addChild(postRepObject);

            // add a child 'ResultRep' type
            ICAEObject resultRepObject = postRepObject.getChild("ResultRep", "ResultRep");
            if (resultRepObject == null)
            {
                return;
            }
            //set properties of 'ResultRep' child
            ICAEPropertyValue resultFileNamePropertyValue = resultRepObject.getProperty("resultFilename");
            if (resultFileNamePropertyValue == null)
            {
                return;
            }

            resultFileNamePropertyValue.Value = "file.actres";
            resultRepObject.setProperty("resultFilename", resultFileNamePropertyValue);

            // set unit system for result importer to 'nmm'
            int resultUnitSystem = 0;
            ICAEPropertyValue resultUnitProperty = resultRepObject.getProperty("rstUnitSystem");
            if (resultUnitProperty == null)
            {
                return;
            }
            resultUnitProperty.Value = resultUnitSystem;
            resultRepObject.setProperty("rstUnitSystem", resultUnitProperty);
        }

        /// <summary>
        /// Returns false only when "E r r o r   t e r m i n a t i o n" appears in the message file
        /// before "N o r m a l    t e r m i n a t i o n". A missing file, or a file with neither
        /// marker, counts as success. The message file is first copied to "solution.check" and
        /// "solve.out", relative to the process's current directory, and the scan reads the first
        /// copy.
        /// </summary>
        private static bool RSMRunWasSucessFull( WBLSDynaModel model )
        {
            bool result = true;
            var messagefilename = model.MessageFileName;
            // An "MPP" run writes a different message file, whose name the model provides.
            if (model.DistributedSolution == "MPP")
            {
                messagefilename = model.MppMessageFileName;
            }
            if (File.Exists(messagefilename))
            {
                File.Copy(messagefilename, "solution.check", true);
                File.Copy(messagefilename, "solve.out", true);
                FileStream fs = new FileStream("solution.check", FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fs);
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    if (line != null && line.Contains("E r r o r   t e r m i n a t i o n"))
                    {
                        result = false;
                        break;
                    }
                    else if (line != null && line.Contains("N o r m a l    t e r m i n a t i o n"))
                        break;
                }
                fs.Close();
            }

            return result;
        }
      
        /// <summary>
        /// Static, so a value set here applies to every controller and to every .actres file and
        /// reader list written afterwards.
        /// </summary>
        public static string ReaderName
        {
            get { return _readerName; }
            set { _readerName = value; }
        }
        #endregion

        #region Methods
      
        /// <summary>
        /// Logs through the application of the given API. Nothing is logged when the application is
        /// not a MechanicalApplication.
        /// </summary>
        static protected void WriteMechanicalErrorMessage(string errorMessage, IMechanicalExtAPI main)
        {
            var mechanicalApplication = main.Application as MechanicalApplication;
            mechanicalApplication?.LogError(errorMessage);
        }
      
        /// <summary>
        /// Resets the analysis's named log post objects: "Global Data" through its
        /// GlobalDataController, and the other six names through AsciiPostObjectController. An
        /// object whose controller is of another type is skipped by the null-conditional call.
        /// </summary>
        private static void ClearPostObjects(IAnalysis analysis)
        {
            List<string> logNames = new List<string> { "Global Data", "Bndout", "SpcForc", "RcForc",
                                                        "Nodout", "Matsum", "SwForc" };
            foreach (IUserObject userObject in analysis.UserObjects)
            {
                if (!logNames.Contains(userObject.Name)) continue;
                if (userObject.Name == "Global Data")
                {
                    GlobalDataController customResultcontroller = userObject.Controller as GlobalDataController;
                    customResultcontroller?.oncleardata(userObject);
                }
                else
                {
                    AsciiPostObjectController customResultcontroller = userObject.Controller as AsciiPostObjectController;
                    customResultcontroller?.oncleardata(userObject);
                }
            }
        }

        /// <summary>
        /// The third entry is the scratch folder when it is set and its full path differs from the
        /// analysis working folder; otherwise it is analysisFolder. Example: working folder C:\w
        /// with scratch C:\s gives {reader, C:\w, C:\s}, while a null scratch gives {reader, C:\w,
        /// analysisFolder}.
        /// </summary>
        private static List<string> GetReaderInfo(IMechanicalUserSolver solver, object reader, string scratchFolder,
            string analysisFolder)
        {
            var customanalysisfolder = analysisFolder;
            if (scratchFolder != null &&
                Path.GetFullPath(solver.Analysis.WorkingDir) != Path.GetFullPath( scratchFolder))
            {
                customanalysisfolder = scratchFolder;
            }

            return new List<string> { _readerName, solver.Analysis.WorkingDir, customanalysisfolder };
        }

        /// <summary>
        /// Finds the application through the analysis's solver and that solver's extension. If any
        /// link in that chain is missing, the warning is dropped.
        /// </summary>
        static private void WriteMechanicalWarningMessage(string warningMessage, IAnalysis analysis)
        {
            var solver = analysis.Solver;
            if (solver != null)
            {
                var ext = ((IUserObject)solver).Extension as Extension;
                if (ext != null)
                {
                    IMechanicalExtAPI main = ext.ExtensionAPI as MechanicalExtensionAPI;
                    if (main != null)
                    {
                        var app= main.Application as MechanicalApplication;
                        app?.LogWarning(warningMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup chain as the warning overload above, but it logs an error instead.
        /// </summary>
        private static void WriteMechanicalErrorMessage( string errorMessage, IAnalysis analysis )
        {
            var solver = analysis.Solver;
            if( solver != null )
            {
                var ext = ((IUserObject)solver).Extension as Extension;
                if( ext != null )
                {
                    IMechanicalExtAPI main = ext.ExtensionAPI as MechanicalExtensionAPI;
                    if( main != null )
                    {
                        var app = main.Application as MechanicalApplication;
                        app?.LogError( errorMessage );
                    }
                }
            }
        }

        /// <summary>
        /// Warning overload that takes the API directly. A null API, or an application that is not
        /// a MechanicalApplication, logs nothing.
        /// </summary>
        private static void WriteMechanicalWarningMessage(string errorMessage, IMechanicalExtAPI main)
        {
            if (main != null)
            {
                var mechanicalApplication = main.Application as MechanicalApplication;
                mechanicalApplication?.LogWarning(errorMessage);
            }
        }

       


       

        /// <summary>
        /// Turns IsValid into 1 or 0, using a fresh data access for the analysis.
        /// </summary>
        protected static int IsSolutionValid(bool firstCheck, IMechanicalExtAPI main, IAnalysis analysis)
        {
            var access = new SimulationDataAccess(main, analysis);
            if (IsValid(access, analysis, main))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// When a linked prestress analysis uses the "MELMEDEX" solver, a non-explicit mesh only
        /// warns, while material prestress mode or a missing dynamic relaxation object fails. The
        /// checks then run with short-circuit &amp;&amp;, so the first failure stops the rest, and
        /// their messages are never logged in that run.
        /// </summary>
        protected static bool IsValid(SimulationDataAccess access, IAnalysis analysis, IMechanicalExtAPI main)
        {
            var validationExtensionHelper = new AnalysisIsValidHelper();

            //check for prestress
            IAnalysis linkedanalysis = access.GetLinkedAnalysis();
            // The linked analysis's solver name is compared whole here, without the '@' split used
            // in the other helpers.
            if (linkedanalysis != null && linkedanalysis.SolverName == "MELMEDEX")
            {
                //check for non-explicit meshing
                if (access.GetPhysicsMeshingPreference() != MeshPhysics.MESHPHYSICS_EXPLICIT)
                {
                    var message = LSDynaSolverExtension.ID_WarningMeshPreferenceNotExplicit;
                    WriteMechanicalWarningMessage(message, analysis);
                }
                if (access.GetPrestressMode() == PrestressModeEnum.kMat)
                {
                    var message = LSDynaSolverExtension.ID_UnsupportedMaterialPrestressMode;
                    WriteMechanicalErrorMessage(message, main);
                    return false;
                }

                //check for dynamic relaxation
                if (!ContainsDynamicRelaxation(analysis))
                {
                    var message = LSDynaSolverExtension.ID_MandatoryDynamicRelaxationAfterPrestress;
                    WriteMechanicalErrorMessage(message, main);
                    return false;
                }
            }

            // DynamicRelaxationIsValid, RemotePointsAreValid and
            // WriteWarningForSingleVertexRemoteConnection return true on every path, so they only
            // add messages. LoadObjectsAreValid and DataModelLoadObjectsAreValid can fail without
            // logging anything, and the same holds for the invalid-state test in
            // BoundaryConditionsAreValid.
            return MaterialsAreValid(access, main) &&
                   BoundaryConditionsAreValid(access, main) &&
                   MaterialAreAppropriateForBodies(analysis) &&
                   ContactAreValid(access, main) &&
                   LoadObjectsAreValid(analysis) &&
                   DynamicRelaxationIsValid(analysis) &&
                   DataModelLoadObjectsAreValid(main, analysis.Solver) &&
                   SymmetriesAreValid(access, main) &&
                   JointsAreValid(access, main) &&
                   RemotePointsAreValid(access, main, analysis) &&
                   SpringsAreValid(access, main) &&
                   BeamConnectionsAreValid(access, main) &&
                   WriteWarningForSingleVertexRemoteConnection(access, main, analysis);
        }

        /// <summary>
        /// Every material is checked even after one fails, so each incompletely defined material
        /// gets its own error naming it. A MaterialException from any material ends the check with
        /// false at once. A NullReferenceException is written to the console, and the loop moves on
        /// to the next material.
        /// </summary>
        static bool MaterialsAreValid(SimulationDataAccess access, IMechanicalExtAPI main)
        {
            bool result = true;

            foreach (object o in access.Materials)
            {
                var mat = o as Melmedex.EngineeringData.Material.IMaterial;
                try
                {
                    IMaterialKeyWord keywordwrapper = MaterialFactory.GetMaterialInstance(mat);
                    bool MaterialisCompletelyDefined = keywordwrapper.IsCompletelyDefinedBy(mat, main);
                    result = result && MaterialisCompletelyDefined;

                    if (!MaterialisCompletelyDefined && mat != null)
                    {
                        var message = LSDynaSolverExtension.ID_UnsupportedMaterialDefinitionError;
                        var finalMessage = message + ": " + mat.NameInSource ;
                        WriteMechanicalErrorMessage(finalMessage, main);
                    }
                }
                catch (MaterialException matException)
                {
                    WriteMechanicalErrorMessage( matException.Message, main);
                    return false;
                }
                catch (NullReferenceException nre)
                {
                    Console.WriteLine(nre.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Walks every body of every part of every assembly and asks the material's keyword wrapper
        /// whether the body type fits. Once one body fails, &amp;&amp; stops calling the wrapper
        /// for later bodies. A body is skipped, leaving the result unchanged, when the solver or
        /// its extension cannot be found, and a null analysis gives true.
        /// </summary>
        static bool MaterialAreAppropriateForBodies(IAnalysis analysis)
        {
            bool MaterialAreAppropriateForBodies = true;
            if (analysis != null)
            {
                foreach (IGeoAssembly geoAssembly in analysis.GeoData.Assemblies)
                {
                    foreach (IGeoPart geoPart in geoAssembly.Parts)
                    {
                        foreach (IGeoBody geoBody in geoPart.Bodies)
                        {
                            Melmedex.EngineeringData.Material.IMaterial mat = geoBody.Material as Melmedex.EngineeringData.Material.IMaterial;

                            IMaterialKeyWord keywordwrapper = MaterialFactory.GetMaterialInstance(mat);
                            var solver = analysis.Solver as IUserObject;
                            if (solver != null)
                            {
                                var ext = solver.Extension as Extension;
                                if (ext != null)
                                {
                                    var main = ext.ExtensionAPI as IMechanicalExtAPI;
                                    MaterialAreAppropriateForBodies = MaterialAreAppropriateForBodies &&
                                                                      keywordwrapper.MaterialIsAppropriateForBodyType(
                                                                          geoBody.BodyType,
                                                                          mat, main);
                                }
                            }
                        }
                    }
                }
            }
            return MaterialAreAppropriateForBodies;
        }

        /// <summary>
        /// Fails with an error when any pressure is defined by components or by component and
        /// magnitude; this filter does not look at Suppressed. Otherwise it fails without a message
        /// when an unsuppressed boundary condition reports the state "invalid".
        /// </summary>
        static bool BoundaryConditionsAreValid(SimulationDataAccess access, IMechanicalExtAPI main)
        {

            var pressureFlags =
                access.BoundaryConditions.ToList().FindAll(
                    o => o.BoundaryLoadType == BoundaryLoadTypeEnum.BOUNDARYLOAD_PRESSURE &&
                         (o.BoundaryLoadDefinitionType ==
                          BoundaryLoadDefinitionTypeEnum.BOUNDARYLOAD_COMPONENT ||
                          o.BoundaryLoadDefinitionType ==
                          BoundaryLoadDefinitionTypeEnum.BOUNDARYLOAD_COMPONENT_MAGNITUDE));

            if (pressureFlags.Any()) //Pressure by components not allowed for LSDYNA
            {             
                string message = LSDynaSolverExtension.ID_PressureByComponentsError;
                WriteMechanicalErrorMessage(message,main);
                return false;
            }

            var invalidBoundaryDefintion =
                access.BoundaryConditions.FirstOrDefault(
                    o => o.State(main) == "invalid" && !o.Suppressed);

            return invalidBoundaryDefintion == null;
        }

        /// <summary>
        /// An unsuppressed contact region of type Rough, NoSeparation_NS, Frictionless or Rough_NS
        /// fails the check at the first one found, naming it. Body interactions are then checked
        /// regardless of suppression, and only Bonded, NoSeparation and RSurface pass.
        /// </summary>
        static bool ContactAreValid(SimulationDataAccess access, IMechanicalExtAPI main)
        {

            var contactregions =
                access.ContactRegions.ToList()
                    .FindAll(o => o.Suppressed == false);
            foreach (IDualScopedContactDataObject contactition in contactregions)
            {
                if (contactition.ContactType == ContactTypeEnum.Rough ||
                    contactition.ContactType == ContactTypeEnum.NoSeparation_NS ||
                    contactition.ContactType == ContactTypeEnum.Frictionless ||
                    contactition.ContactType == ContactTypeEnum.Rough_NS)
                {
                    var message = LSDynaSolverExtension.ID_NoSeparationRoughError + " : " +
                                  contactition.Name;
                    WriteMechanicalErrorMessage(message, main);
                    return false;
                }
            }

            var bodyinteractions = access.BodyInteractions;
            foreach (var bodyinteraction in bodyinteractions)
            {
                if (bodyinteraction.ContactType != ContactTypeEnum.Bonded &&
                    bodyinteraction.ContactType != ContactTypeEnum.NoSeparation &&
                    bodyinteraction.ContactType != ContactTypeEnum.RSurface)
                {
                    var message = LSDynaSolverExtension.ID_BondedReinforcementBodyInteractionError + " : " +
                                  bodyinteraction.Name;

                    WriteMechanicalErrorMessage(message, main);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks the analysis's own user objects other than solvers and results. Any object whose
        /// State is neither "valid" nor "suppressed" fails the analysis, unless its name is one of
        /// the log post objects. No message is logged, and an exception during the check is printed
        /// and treated as valid.
        /// </summary>
        static bool LoadObjectsAreValid(IAnalysis analysis)
        {
            if (analysis != null)
            {
                try
                {
                    var userObjects = analysis.UserObjects.ToList();
                    userObjects.RemoveAll(o => o is IUserSolver);
                    userObjects.RemoveAll(o => o is IUserResult);
                    var logNames = new List<string> { "Global Data", "Bndout", "SpcForc",
                                                        "RcForc", "Nodout", "Matsum", "SwForc" };
                    foreach (IUserObject userobject in userObjects)
                    {
                        if (userobject.State != "valid" && userobject.State != "suppressed" &&
                            !logNames.Contains(userobject.Name))
                        {
                            return false;
                        }

                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
            return true;
        }


        /// <summary>
        /// Returns the union of node ids for the given ids. For geometry ids it reads the global
        /// mesh's per-reference node map when that map holds the id, and otherwise the mesh region
        /// with that id. Mesh-node ids are taken as they are, and any other selection type gives an
        /// empty set. Example: geometry ids 5 and 7 with nodes {1,2,3} and {3,4} give {1,2,3,4}.
        /// </summary>
        static HashSet<int> GetNodesIdsFromRegionIds(IEnumerable<int> ids, IMechanicalExtAPI main, SelectionTypeEnum type)
        {

            HashSet<int> nodesIds = new HashSet<int>();

            // region refIds
            if (type == SelectionTypeEnum.GeometryEntities)
            {
                // the provided ids are geometryEntities
                foreach (var id in ids)
                {
                    var meshData = main.DataModel.MeshDataByName("Global");
                    var meshWrapper = meshData as MeshWrapper;
                    // If the global mesh data is not a MeshWrapper, no nodes are added for any
                    // geometry id.
                    if (meshWrapper != null)
                    {
                        var nodeIdsByRefId = meshWrapper.NodeIdsPerRefId;
                        if (nodeIdsByRefId != null && nodeIdsByRefId.ContainsKey(id))
                        {
                            nodesIds.UnionWith(nodeIdsByRefId[id]);
                        }
                        else
                        {
                            var meshRegion = meshData.MeshRegionById(id);
                            if (meshRegion.NodeCount > 0)
                            {
                                var meshRegionNodeIds = meshRegion.NodeIds;
                                if (meshRegionNodeIds != null)
                                {
                                    nodesIds.UnionWith(meshRegionNodeIds);
                                }
                            }
                        }
                    } 
                            
                    
                }
            }
            else if (type == SelectionTypeEnum.MeshNodes)
            {
                // the provided ids are already nodeIds
                nodesIds.UnionWith(ids);
            }


            return nodesIds;
        }

        /// <summary>
        /// Pairs each unsuppressed symmetry region with every unsuppressed velocity, displacement
        /// or acceleration condition. A pair conflicts when the coordinate system ids differ,
        /// unless the symmetry's system is global and the condition's id is 0, and the two node
        /// sets share a node. Each conflict is logged, and all remaining pairs are still checked.
        /// Example: a symmetry in system 12 and a condition in system 0 that share node 40
        /// conflict, while a global symmetry paired with the same condition does not.
        /// </summary>
        static bool SymmetriesAreValid(SimulationDataAccess access, IMechanicalExtAPI main)
        {
            bool result = true;
            var symmetries = access.Symmetries.ToList().FindAll(o => o.Suppressed == false);
            var boundaryConditions =
                access.BoundaryConditions.ToList().FindAll(
                    o => !o.Suppressed && (o.BoundaryLoadType == BoundaryLoadTypeEnum.BOUNDARYLOAD_VELOCITY ||
                                           o.BoundaryLoadType == BoundaryLoadTypeEnum.BOUNDARYLOAD_DISPLACEMENT ||
                                           o.BoundaryLoadType == BoundaryLoadTypeEnum.BOUNDARYLOAD_ACCELERATION));
            if (symmetries.Any())
            {

                foreach (ISymmetryDataObject symmetryRegion in symmetries)
                {
                    HashSet<int> symmetryNodeIds =
                        GetNodesIdsFromRegionIds(symmetryRegion.GeometrySelection.Ids, main,
                            SelectionTypeEnum.GeometryEntities);

                    foreach (var boundaryCondition in boundaryConditions)
                    {
                        HashSet<int> boundaryConditionNodeIds =
                            GetNodesIdsFromRegionIds(boundaryCondition.GeometrySelection.Ids, main,
                                boundaryCondition.GeometrySelection.SelectionType);
                        if (symmetryRegion.CoordinateSystem.Id != boundaryCondition.CoordinateSystem.Id)
                        {
                            if (!(symmetryRegion.CoordinateSystem.IsGlobal() && boundaryCondition.CoordinateSystem.Id == 0))
                            {
                                if (symmetryNodeIds.Overlaps(boundaryConditionNodeIds))
                                {
                                    var message = boundaryCondition.Name + LSDynaSolverExtension.ID_Conflicts + symmetryRegion.Name +
                                                  LSDynaSolverExtension.ID_CoordinateSystems_Error_Conflict;
                                    WriteMechanicalErrorMessage(message, main);
                                    result = false;
                                }
                            }
                        }
                    }
                }
                return result;
            }
            else
            {
                // With no symmetries, this falls back to the same unsuppressed-invalid test that
                // BoundaryConditionsAreValid makes.
                var invalidBoundaryDefintion =
                access.BoundaryConditions.FirstOrDefault(
                    o => o.State(main) == "invalid" && !o.Suppressed);

                return invalidBoundaryDefintion == null;
            }
          
        }

        /// <summary>
        /// Like LoadObjectsAreValid, but over all user objects of the data model plus each object
        /// created by the other loaded extensions. It also accepts the state "solved" and the name
        /// "TimeStepCalc". Other extensions' objects are added only when this solver's extension is
        /// found in, and removed from, the application's extension list.
        /// </summary>
        static bool DataModelLoadObjectsAreValid(IMechanicalExtAPI api, IUserSolver solver)
        {
            if (api != null)
            {
                try
                {
                    var userObjects = api.DataModel.UserObjects.ToList();

                    var ext = (solver as IUserObject).Extension as Extension;
                    if (ext != null)
                    {
                        var exts = ext.ApplicationContext.Extensions.ToList();
                        bool extremoved = exts.Remove(ext);
                        if (extremoved)
                        {
                            foreach (Extension extension in exts)
                            {
                                userObjects.AddRange(extension.AllCreatedObjects);
                            }
                        }
                    }

                    userObjects.RemoveAll(o => o is IUserSolver);
                    userObjects.RemoveAll(o => o is IUserResult);
                    var logNames = new List<string> { "Global Data", "Bndout", "SpcForc",
                                                        "RcForc", "Nodout", "Matsum", "SwForc", "TimeStepCalc" };

                    foreach (IUserObject userobject in userObjects)
                    {
                        if (userobject.State != "valid" && userobject.State != "suppressed" && !logNames.Contains(userobject.Name)
                            && userobject.State != "solved")
                        {
                            return false;
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
            return true;
        }

        /// <summary>
        /// For unsuppressed joints, a remote point on either side that holds exactly one id, and is
        /// a vertex or a mesh-node selection, must have a rigid prototype. If not, the joint fails
        /// with the reference-side or mobile-side error. Any body-to-ground joint also fails, and
        /// the first failing joint ends the check.
        /// </summary>
        static bool JointsAreValid(SimulationDataAccess access, IMechanicalExtAPI main)
        {
            List<IJointDataObject> joints = access.Joints.ToList().FindAll(o => o.Suppressed == false);

            foreach (IJointDataObject joint in joints)
            {
                ISelectionInfo reference = joint.ReferenceGeometry;
                ISelectionInfo mobile = joint.MobileGeometry;

                if (reference.GeometrySelectionType() == GeometrySelectionTypeEnum.RemotePoint)
                {
                    if (reference is RemotePoint referenceRemotePoint)
                    {
                        if (GetGeometryType(referenceRemotePoint, main) == GeoCellTypeEnum.GeoVertex ||
                            referenceRemotePoint.SelectionType == SelectionTypeEnum.MeshNodes)
                        {
                            // Any() together with Count <= 1 means exactly one id.
                            if (referenceRemotePoint.Ids.Any() && referenceRemotePoint.Ids.Count <= 1)
                            {
                                var prototypes = referenceRemotePoint.Prototypes;
                                IModelIdealization rigidbody =
                                        prototypes.FirstOrDefault(o => o.StiffnessBehavior == StiffnessTypeEnum.Rigid);

                                if (rigidbody == null)
                                {
                                    var message = LSDynaSolverExtension.ID_ReferenceVertexOrNodeJointWithoutRBody + " : " + joint.Name;
                                    WriteMechanicalErrorMessage(message, main);
                                    return false;
                                }
                               
                            }
                        }
                    }
                }

                if (mobile.GeometrySelectionType() == GeometrySelectionTypeEnum.RemotePoint)
                {
                    if (mobile is RemotePoint mobileRemotePoint)
                    {
                        if (GetGeometryType(mobileRemotePoint, main) == GeoCellTypeEnum.GeoVertex ||
                            mobileRemotePoint.SelectionType == SelectionTypeEnum.MeshNodes)
                        {
                            if (mobileRemotePoint.Ids.Any() && mobileRemotePoint.Ids.Count <= 1)
                            {
                                var prototypes = mobileRemotePoint.Prototypes;
                                IModelIdealization rigidbody =
                                        prototypes.FirstOrDefault(o => o.StiffnessBehavior == StiffnessTypeEnum.Rigid);

                                if (rigidbody == null)
                                {
                                    var message = LSDynaSolverExtension.ID_GeometryVertexOrNodeJointWithoutRBody + " : " + joint.Name;
                                    WriteMechanicalErrorMessage(message, main);
                                    return false;
                                }
                            }
                        }
                    }
                }

                if (joint.ScopingType == DualConnectionScopingType.BodyToGround)
                {
                    var message = LSDynaSolverExtension.ID_BodyToGroundConnectionsError + " : " + joint.Name;

                    WriteMechanicalErrorMessage(message, main);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Maps each geometry id to the remote points that cover it: a face brings in its edges and
        /// their vertices, an edge brings in its vertices, and a point on a single vertex adds
        /// nothing. An id covered by two or more points gives a warning naming the first two, using
        /// the scoping object's name when one is known. Example: point A on face 10 and point B on
        /// that face's edge 21, which has vertices 31 and 32, share ids 21, 31 and 32, so three
        /// warnings are logged.
        /// </summary>
        static bool RemotePointsAreValid(SimulationDataAccess access, IMechanicalExtAPI main, IAnalysis myAnalysis)
        {
            
            Dictionary<int, List<RemotePoint>> geomdict;
            Dictionary<int, string> names;
            var remotepoints = GetAnalysisRemotePoints(access, main, myAnalysis, out geomdict, out names);

            foreach (RemotePoint remotePoint in remotepoints)
            {
                if (remotePoint.SelectionType == SelectionTypeEnum.GeometryEntities)
                {
                    var geometryIds = remotePoint.Ids.ToList();
                    var edgeAndFaces = new HashSet<int>();
                    foreach (int id in geometryIds)
                    {
                        IGeoEntity entity = main.DataModel.GeoData.GeoEntityById(id);

                        // A vertex is kept when it is one of several ids, so only a remote point
                        // on exactly one vertex is left out.
                        if (!(entity.Type == GeoCellTypeEnum.GeoVertex && geometryIds.Count == 1))
                        {
                            edgeAndFaces.Add(id);

                            if (entity.Type == GeoCellTypeEnum.GeoFace )
                            {
                                var face = entity as IGeoFace;
                                if (face != null)
                                {
                                    var edges = face.Edges;
                                    var edgeIds = edges.Select(baseGeoEdge => baseGeoEdge.Id).ToList();
                                    edgeAndFaces.UnionWith(edgeIds);
                                    foreach (IBaseGeoEdge baseGeoEdge in edges)
                                    {
                                        var vertices = baseGeoEdge.Vertices;
                                        var vertexIds = vertices.Select(o => o.Id).ToList();
                                        edgeAndFaces.UnionWith(vertexIds);
                                    }
                                }
                            }
                            else if (entity.Type == GeoCellTypeEnum.GeoEdge )
                            {
                                var edge = entity as IGeoEdge;
                                if (edge != null)
                                {
                                    var vertices = edge.Vertices;
                                    var vertexIds = vertices.Select(o => o.Id).ToList();
                                    edgeAndFaces.UnionWith(vertexIds);
                                }
                            }
                        }
                    }

                    foreach (int faceid in edgeAndFaces)
                    {
                        if (geomdict.ContainsKey(faceid))
                        {
                            geomdict[faceid].Add(remotePoint);
                        }
                        else
                        {
                            geomdict[faceid] = new List<RemotePoint>() {remotePoint};
                        }
                    }
                }
            }

            // Only the first two points for each id are named, even when more share it.
            var geodictmultiplepoints = geomdict.ToList().FindAll(o => o.Value.Count >= 2);

            if (geodictmultiplepoints.Any())
            {
                foreach (KeyValuePair<int, List<RemotePoint>> keyValuePair in geodictmultiplepoints)
                {
                    RemotePoint point1 = keyValuePair.Value[0];
                    RemotePoint point2 = keyValuePair.Value[1];

                    string scopeobect1 = point1.Name;
                    string scopeobect2 = point2.Name;

                    if (names.ContainsKey(keyValuePair.Value[0].Id))
                    {
                        scopeobect1 = names[keyValuePair.Value[0].Id];
                    }
                    if (names.ContainsKey(keyValuePair.Value[1].Id))
                    {
                        scopeobect2 = names[keyValuePair.Value[1].Id];
                    }
                   
                    var message = LSDynaSolverExtension.ID_KinematicIncompability + scopeobect1 +
                                  LSDynaSolverExtension.ID_And + scopeobect2 + LSDynaSolverExtension.ID_PossibleSolverOverconstraintCheckCarefully;
                    WriteMechanicalWarningMessage(message,main);
                   
                }
                // These warnings do not fail validation; both branches return true.
                return true;
            }
            return true;
        }

        /// <summary>
        /// Returns the unsuppressed remote points of this analysis, minus those used by non-global
        /// remote displacement, velocity or acceleration conditions in other analyses. It also
        /// fills a map from scoping id to the name of the spring, beam, joint, remote condition or
        /// point mass that uses it; when two of these share an id, the last one read names it.
        /// </summary>
        static List<RemotePoint> GetAnalysisRemotePoints(SimulationDataAccess access, IMechanicalExtAPI main, IAnalysis myAnalysis, out Dictionary<int, List<RemotePoint>> geomdict, out Dictionary<int, string> names)
        {
            // Remote points used by non-global remote displacement, velocity or acceleration in
            // another analysis are dropped. Those other analyses' conditions are taken regardless
            // of suppression, and removal matches by Id.
            var remoteobjects = access.RemotePoints;

            List<RemotePoint> remotepoints =
                remoteobjects.OfType<RemotePoint>().Where(point => !point.Suppressed).ToList();

            IList<IAnalysis> analyses = main.DataModel.AnalysisList;
            foreach (IAnalysis analysis in analyses)
            {
                if (analysis.Id != myAnalysis.Id)
                {
                    var access1 = new SimulationDataAccess(main, analysis);
                    var boundaryRemoteDisplacements =
                        access1.BoundaryConditions.ToList().FindAll(
                            o =>
                                o.BoundaryLoadType == BoundaryLoadTypeEnum.BOUNDARYLOAD_REMOTE_DISPLACEMENT ||
                                o.BoundaryLoadType ==
                                BoundaryLoadTypeEnum.BOUNDARYLOAD_REMOTE_VELOCITY ||
                                o.BoundaryLoadType ==
                                BoundaryLoadTypeEnum.BOUNDARYLOAD_REMOTE_ACCELERATION);
                    if (boundaryRemoteDisplacements.Any())
                    {
                        foreach (IBoundaryLoadDataObject displacement in boundaryRemoteDisplacements)
                        {
                            var remote = displacement.GeometrySelection as RemotePoint;
                            if (remote != null && !remote.IsGlobal)
                            {
                                var remotePoint = remotepoints.Find(o => o.Id == remote.Id);
                                if (remotePoint != null)
                                    remotepoints.Remove(remotePoint);
                            }
                        }
                    }
                }
            }

            // Returned empty; RemotePointsAreValid fills it.
            geomdict = new Dictionary<int, List<RemotePoint>>();
            var springs = access.Springs.ToList();
            var beamconnections = access.BeamConnections.ToList();
            var joints = access.Joints.ToList();
            var pointmasses = access.PointMasses.ToList();
            var boundaryRemoteScoping =
                access.BoundaryConditions.ToList().FindAll(
                    o =>
                        o.BoundaryLoadType == BoundaryLoadTypeEnum.BOUNDARYLOAD_REMOTE_DISPLACEMENT ||
                        o.BoundaryLoadType ==
                        BoundaryLoadTypeEnum.BOUNDARYLOAD_REMOTE_VELOCITY ||
                        o.BoundaryLoadType ==
                        BoundaryLoadTypeEnum.BOUNDARYLOAD_REMOTE_ACCELERATION);
            // Later loops overwrite earlier names for the same id, so point masses take precedence
            // over remote conditions, which take precedence over joints, beams and springs.
            names = new Dictionary<int, string>();
            foreach (ISpringDataObject spring in springs)
            {
                names[spring.MobileGeometry.Id] = spring.Name;
                names[spring.ReferenceGeometry.Id] = spring.Name;
            }

            foreach (IDualScopedDataObject connection in beamconnections)
            {
                names[connection.MobileGeometry.Id] = connection.Name;
                names[connection.ReferenceGeometry.Id] = connection.Name;
            }

            foreach (IJointDataObject joint in joints)
            {
                names[joint.MobileGeometry.Id] = joint.Name;
                names[joint.ReferenceGeometry.Id] = joint.Name;
            }

            foreach (IBoundaryLoadDataObject displacement in boundaryRemoteScoping)
            {
                names[displacement.GeometrySelection.Id] = displacement.Name;
            }

            foreach (var pointmass in pointmasses)
            {
                names[pointmass.GeometrySelection.Id] = pointmass.Name;
            }

            return remotepoints;
        }

        /// <summary>
        /// Fails at the first unsuppressed spring scoped body to ground, naming it.
        /// </summary>
        static bool SpringsAreValid(SimulationDataAccess access, IMechanicalExtAPI main)
        {
            List<ISpringDataObject> springs = access.Springs.ToList().FindAll(o => o.Suppressed == false);
            foreach (ISpringDataObject spring in springs)
            {
                if (spring.ScopingType == DualConnectionScopingType.BodyToGround)
                {
                    var message = LSDynaSolverExtension.ID_BodyToGroundConnectionsError + " : " + spring.Name;
                    WriteMechanicalErrorMessage(message, main);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only items that are IBeamConnectionDataObject are tested; other dual-scoped items in the
        /// list pass.
        /// </summary>
        static bool BeamConnectionsAreValid(SimulationDataAccess access, IMechanicalExtAPI main)
        {
            List<IDualScopedDataObject> beams = access.BeamConnections.ToList().FindAll(o => o.Suppressed == false);
            foreach (IDualScopedDataObject beam in beams)
            {
                var beamconnection = beam as IBeamConnectionDataObject;
                if (beamconnection != null && beamconnection.ScopingType == DualConnectionScopingType.BodyToGround)
                {
                    var message = LSDynaSolverExtension.ID_BodyToGroundConnectionsError + " : " + beam.Name;

                    WriteMechanicalErrorMessage(message, main);
                    return false;
                }
            }
            return true;
        }

       /// <summary>
       /// Warns, through the analysis's solver, about each remote point scoped to exactly one
       /// geometry vertex that is not used for direct scoping and is referenced by a spring, beam,
       /// joint, remote condition or point mass. The warning names that referencing object, and the
       /// method returns true on every path.
       /// </summary>
       static bool WriteWarningForSingleVertexRemoteConnection(SimulationDataAccess access, IMechanicalExtAPI main, IAnalysis myAnalysis)
        {
            
            Dictionary<int, List<RemotePoint>> geomdict;
            Dictionary<int, string> names;
            var remotepoints = GetAnalysisRemotePoints(access, main, myAnalysis, out geomdict, out names);

            foreach (RemotePoint remotePoint in remotepoints)
            {
                if (remotePoint.SelectionType == SelectionTypeEnum.GeometryEntities)
                {
                    var geometryIds = remotePoint.Ids;
                    if (geometryIds != null && geometryIds.Any() && geometryIds.Count == 1)
                    {
                       var geotype= main.DataModel.GeoData.GeoEntityById(geometryIds.First()).Type;
                        if (geotype == GeoCellTypeEnum.GeoVertex && !remotePoint.IsUsedForDirectScoping && names.ContainsKey(remotePoint.Id)) 
                        {
                            var message = LSDynaSolverExtension.ID_VertexWithRemoteAttachment + names[remotePoint.Id] + LSDynaSolverExtension.ID_RecommendDirectAttachment;
                            WriteMechanicalWarningMessage(message,myAnalysis);
                        }
                    }
                }
            }

            return true;
        }

       /// <summary>
       /// Logs the beta-mode warning once for each assembly of dimension 2, so two 2D assemblies
       /// produce two warnings.
       /// </summary>
       protected static void Write2DAnalysisWarningIfNeeded(IMechanicalExtAPI main)
       {
           var assemblies = main.DataModel.GeoData.Assemblies;
           foreach (var assembly in assemblies)
           {
               if( assembly.Dimension == 2 )
               {
                   var message = LSDynaSolverExtension.ID_2D_MODEL_IS_BETA_MODE;
                   WriteMechanicalWarningMessage( message, main );
               }
           }
        }

       /// <summary>
       /// Gives the type of the first id of a geometry selection. Mesh selections and empty
       /// selections give the enum's default value.
       /// </summary>
       static GeoCellTypeEnum GetGeometryType(ISelectionInfo selectionInfo, IMechanicalExtAPI main)
        {
            if (selectionInfo.SelectionType == SelectionTypeEnum.GeometryEntities)
            {
                var ids = selectionInfo.Ids;
                if (ids.Count > 0)
                {
                    int id = ids[0];
                    return  main.DataModel.GeoData.GeoEntityById(id).Type ;
                   
                }
            }
            return default(GeoCellTypeEnum);
        }

        /// <summary>
        /// True when the analysis has an unsuppressed user object named "DynamicRelaxation". A null
        /// UserObjects collection gives false.
        /// </summary>
        internal static bool ContainsDynamicRelaxation(IAnalysis analysis)
        {
            var result = analysis.UserObjects?.ToList().FindAll(o => o.Name == "DynamicRelaxation" && !((IUserLoad)o).Suppressed);
            if (result != null && result.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test, but for an unsuppressed object named "Dynain".
        /// </summary>
        internal static bool ContainsExplicitImportedStresses(IAnalysis analysis)
        {
            var result = analysis.UserObjects?.ToList().FindAll(o => o.Name == "Dynain" && !((IUserLoad)o).Suppressed);
            if (result != null && result.Count > 0 )
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// True only when the first unsuppressed "DynamicRelaxation" object has "Relaxation Type"
        /// equal to "Implicit". Null references and COM errors while reading the property are
        /// printed and give false.
        /// </summary>
        static bool ContainsImplicitDynamicRelaxation(IAnalysis analysis)
        {
            try
            {
                var result = analysis.UserObjects?.ToList().FindAll(o => o.Name == "DynamicRelaxation" && !((IUserLoad)o).Suppressed);
                if (result != null && result.Count > 0)
                {
                    var userObject = result.First();
                    var relaxationType = userObject.Properties.GetByName("Relaxation Type");
                    if (relaxationType.ValueString == "Implicit")
                    {
                        return true;
                    }
                }
            }
            catch (NullReferenceException nre)
            {
                Console.WriteLine(nre);
            }
            catch (COMException comException)
            {
                Console.WriteLine(comException);
            }

            return false;  
        }

        /// <summary>
        /// Does not fail validation. With implicit dynamic relaxation and single solver precision
        /// it only logs an info message recommending double precision, and any exception is
        /// printed.
        /// </summary>
        static bool DynamicRelaxationIsValid( IAnalysis analysis )
        {

            try
            {
                if (ContainsImplicitDynamicRelaxation(analysis))
                {
                    var solver = analysis.Solver;
                    if (solver != null)
                    {
                        var extension = solver.Extension as Extension;
                        if (extension != null)
                        {
                            var main = extension.ExtensionAPI as MechanicalExtensionAPI;
                            if (main != null)
                            {
                                var app = main.Application as MechanicalApplication;

                                var solverControls = solver.Properties.GetByName("Solver Controls") as ISimPropertyGroup;
                                if (solverControls != null)
                                {
                                    var preciObject = solverControls.Properties.GetByName("Solver Precision");
                                    var preci = preciObject as ISimProperty;
                                    if (preci != null)
                                    {
                                        var prec = preci.ValueString;
                                        if (prec == LSDynaSolverExtension.ID_SolverPrecision_Single)
                                        {
                                            var message = LSDynaSolverExtension.ID_DoublePrecisionIsRecommenedForImplicit;
                                            if (app != null)
                                            {
                                                app.LogInfo(message);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                  Console.WriteLine(e);
            }

            return true;
        }

        /// <summary>
        /// The Results are saved in an actres file. The file contains a header and all result step values in seconds.
        /// </summary>
        static void writeResultFile(IMechanicalExtAPI main,
                                    IEnumerable<double> stepsList, string fileFolder, List<string> source)
        {
            try
            {
                string filePath = Path.Combine(fileFolder, "file.actres");

                try
                {
                    // An existing file is made writable first, because the StreamWriter below
                    // opens it with append false and overwrites it.
                    if (File.Exists(filePath))
                    {
                        FileInfo file = new FileInfo(filePath);
                        file.IsReadOnly = false;
                    }
                }
                catch (COMException comException)
                {
                    Console.WriteLine(comException);
                }

                StreamWriter fileWriter = new StreamWriter(filePath, false);

                fileWriter.WriteLine("VERSION {0}", 2);

                // The EXTENSION line is left out when the current extension is not an Extension,
                // and without that line saveActResultFile never matches the file.
                var ext = main.ExtensionManager.CurrentExtension as Extension;
                if (ext != null)
                {
                    fileWriter.WriteLine(string.Format("EXTENSION {0}", ext.Identifier.Serialize()));
                }
                int i = 0;
                // The first source entry becomes READER and each later one READERINFO. For {"R",
                // "C:\f\"} this writes "READER R" and then "READERINFO C:\f\".
                foreach (string s in source)
                {
                    if (i == 0)
                        fileWriter.WriteLine(string.Format("READER {0}", s));
                    else
                        fileWriter.WriteLine(string.Format("READERINFO {0}", s));
                    i++;
                }

                // Steps are written in invariant culture, which matches the parser in
                // saveActResultFile.
                foreach (double step in stepsList)
                {
                    var s = (double)step;
                    fileWriter.WriteLine(string.Format("{0}", s.ToString(CultureInfo.InvariantCulture)));
                }

                fileWriter.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Used when rewriting a file: the reader name and the folder become the two header
        /// entries, and the file is written into that same folder.
        /// </summary>
        static void writeResultFile(IMechanicalExtAPI main,
                                    IEnumerable<double> stepsList,string readerName, string fileFolder)
        {
           var source = new List<string> {readerName,fileFolder};
           writeResultFile(main,stepsList,fileFolder, source);
        }

        /// <summary>
        /// Same backup-or-delete rule as CleanBeforeSolve, applied to any folder, and in both cases
        /// followed by resetting the analysis's post objects.
        /// </summary>
        internal static void ClearGenerateData(IAnalysis analysis, string solverFilesDirectory)
        {
            SolverBackupHelper solverBackupHelper = new SolverBackupHelper(analysis);

            if (solverBackupHelper.BackupDirectoryIsNullOrEmpty())
            {
                solverBackupHelper.Backup();
            }
            else
            {
                var inputFiles = GetInputFiles(solverFilesDirectory);
                var outputFiles = GetOutputFiles(solverFilesDirectory);
                var acpFiles = GetACPFiles( solverFilesDirectory );

                foreach (string input in inputFiles)
                {
                    File.Delete(input);
                }
                foreach (string output in outputFiles)
                {
                    File.Delete(output);
                }
            }

            ClearPostObjects(analysis);
        }
        /// <summary>
        /// Top-level files ending in .k, .dat, .definition or .xml. The .xml pattern includes
        /// commands.xml, so clean-up deletes that file too.
        /// </summary>
        internal static List<string> GetInputFiles(string solverfolder)
        {
            var fileList = new List<string>();
            var initialstatefiles = Directory.GetFiles(solverfolder, "*.k", SearchOption.TopDirectoryOnly);
            var dynainfiles = Directory.GetFiles(solverfolder, "*.dat", SearchOption.TopDirectoryOnly);
            var definitionfiles = Directory.GetFiles(solverfolder, "*.definition", SearchOption.TopDirectoryOnly);
            var commandLines = Directory.GetFiles(solverfolder, "*.xml", SearchOption.TopDirectoryOnly);

            fileList.AddRange(initialstatefiles);
            fileList.AddRange(dynainfiles);
            fileList.AddRange(definitionfiles);
            fileList.AddRange(commandLines);

            return fileList;
        }

        /// <summary>
        /// Collects top-level solver outputs by name prefix or extension, while "ldcrvv" and
        /// "dynain" match only files with exactly those names. The patterns "mes*" and "*tmp" catch
        /// any top-level file that starts with "mes" or ends in "tmp".
        /// </summary>
        internal static List<string> GetOutputFiles(string solverfolder)
        {
            var fileList = new List<string>();
            var d3plots = Directory.GetFiles(solverfolder, "d3plot*", SearchOption.TopDirectoryOnly);
            var rst = Directory.GetFiles(solverfolder, "*.rst", SearchOption.TopDirectoryOnly);
            var his = Directory.GetFiles(solverfolder, "*.his", SearchOption.TopDirectoryOnly);
            var d3dump = Directory.GetFiles(solverfolder, "d3dump*", SearchOption.TopDirectoryOnly);
            var intfor = Directory.GetFiles(solverfolder, "*.intfor*", SearchOption.TopDirectoryOnly);
            var messagefiles = Directory.GetFiles(solverfolder, "mes*", SearchOption.TopDirectoryOnly);
            var d3full = Directory.GetFiles(solverfolder, "d3full*", SearchOption.TopDirectoryOnly);
            var binout = Directory.GetFiles(solverfolder, "binout*", SearchOption.TopDirectoryOnly);
            var d3hsp = Directory.GetFiles(solverfolder, "d3hsp*", SearchOption.TopDirectoryOnly);
            var outf = Directory.GetFiles(solverfolder, "*.out", SearchOption.TopDirectoryOnly);
            var checkf = Directory.GetFiles(solverfolder, "*.check", SearchOption.TopDirectoryOnly);
            var d3kil = Directory.GetFiles(solverfolder, "d3kil*", SearchOption.TopDirectoryOnly);
            var definition = Directory.GetFiles(solverfolder, "*.definition", SearchOption.TopDirectoryOnly);
            var glstat = Directory.GetFiles(solverfolder, "glstat*", SearchOption.TopDirectoryOnly);
            var bndout = Directory.GetFiles(solverfolder, "bndout*", SearchOption.TopDirectoryOnly);
            var rcforc = Directory.GetFiles(solverfolder, "rcforc*", SearchOption.TopDirectoryOnly);
            var nodout = Directory.GetFiles(solverfolder, "nodout*", SearchOption.TopDirectoryOnly);
            var matsum = Directory.GetFiles(solverfolder, "matsum*", SearchOption.TopDirectoryOnly);
            var spcforc = Directory.GetFiles(solverfolder, "spcforc*", SearchOption.TopDirectoryOnly);
            var elout = Directory.GetFiles(solverfolder, "elout*", SearchOption.TopDirectoryOnly);
            var actunits = Directory.GetFiles(solverfolder, "*actunits", SearchOption.TopDirectoryOnly);
            var tmp = Directory.GetFiles(solverfolder, "*tmp", SearchOption.TopDirectoryOnly);

            var nlh = Directory.GetFiles(solverfolder, "*.nlh", SearchOption.TopDirectoryOnly);
            var gst = Directory.GetFiles(solverfolder, "*.gst", SearchOption.TopDirectoryOnly);
            var bin = Directory.GetFiles(solverfolder, "*.bin", SearchOption.TopDirectoryOnly);

            var InProcesstrackermappings = Directory.GetFiles(solverfolder, "*.mapping", SearchOption.TopDirectoryOnly);
            var InProcessInsightfiles = Directory.GetFiles(solverfolder, "*.lsda", SearchOption.TopDirectoryOnly);

            //Ldcrv file, when Table Animation is used
            var ldcrvVFile = Directory.GetFiles(solverfolder, "ldcrvv", SearchOption.TopDirectoryOnly);

            //Special Dynain file, when Table Animation is used
            var dynain = Directory.GetFiles(solverfolder, "dynain", SearchOption.TopDirectoryOnly);

            fileList.AddRange(d3plots);
            fileList.AddRange(d3dump);
            fileList.AddRange(intfor);
            fileList.AddRange(actunits);
            fileList.AddRange(messagefiles);
            fileList.AddRange(d3full);
            fileList.AddRange(binout);
            fileList.AddRange(glstat);
            fileList.AddRange(bndout);
            fileList.AddRange(rcforc);
            fileList.AddRange(nodout);
            fileList.AddRange(matsum);
            fileList.AddRange(spcforc);
            fileList.AddRange(elout);
            fileList.AddRange(d3hsp);
            fileList.AddRange(outf);
            fileList.AddRange(checkf);
            fileList.AddRange(tmp);
            fileList.AddRange(rst);
            fileList.AddRange(his);
            fileList.AddRange(d3kil);
            fileList.AddRange(definition);
            fileList.AddRange(nlh);
            fileList.AddRange(gst);
            fileList.AddRange(bin);
            fileList.AddRange(InProcesstrackermappings);
            fileList.AddRange(InProcessInsightfiles);
            fileList.AddRange(ldcrvVFile);
            fileList.AddRange(dynain);
            

            return fileList;
        }


        /// <summary>
        /// Searches subfolders as well, unlike the two lists above.
        /// </summary>
        internal static List<string> GetACPFiles(string solverfolder)
        {
            var fileList = new List<string>();
            var h5Files = Directory.GetFiles(solverfolder, "*.h5", SearchOption.AllDirectories);         
            fileList.AddRange(h5Files);

            return fileList;
        }

        static bool IsAnalysisSolving(IAnalysis analysis, IMechanicalExtAPI api)
        {
            return SimulationDataAccess.IsAnalysisSolving(analysis, api);
        }

        
        static void StartFindAnswersWhileSolving(IUserSolver solver)
        {
            IMechanicalUserSolver mechanicalUserSolver = solver as IMechanicalUserSolver;

            if (mechanicalUserSolver != null)
            {
                Extension extension = ((IUserObject)solver).Extension as Extension;

                if (extension != null)
                {
                    extension.Interface.OnPostStartedCallback.Invoke(mechanicalUserSolver.Analysis);
                }
            }
        }

        static void FinishFindAnswersWhileSolving(IUserSolver solver)
        {
            IMechanicalUserSolver mechanicalUserSolver = solver as IMechanicalUserSolver;

            if (mechanicalUserSolver != null)
            {
                Extension extension = ((IUserObject)solver).Extension as Extension;

                if (extension != null)
                {
                    extension.Interface.OnPostFinishedCallback.Invoke(mechanicalUserSolver.Analysis);
                }
            }
        }

        public MeshMessenger GetMeshMessenger()
        {
            return _meshmessenger;
        }
        /// <summary>
        /// Runs the command without a window and with both streams redirected. It reads standard
        /// output and then standard error to the end before waiting for the process to exit.
        /// </summary>
        static void StartProc( string command, string cmdargs)
        {
            Process p = new Process()
            {
            StartInfo =
                {
                    FileName = command, 
                    RedirectStandardOutput = true, 
                    RedirectStandardError = true, 
                    Arguments = cmdargs, 
                    UseShellExecute = false
                }
            };
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            StreamReader err = p.StandardOutput;
            string error = err.ReadToEnd();
            string str = p.StandardError.ReadToEnd();

            p.WaitForExit();
            int exitCode = p.ExitCode;

        }
        /// <summary>
        /// Builds the path from the install-root variable name. With a name X the template gives
        /// "%X%\MELMEDEX\bin\%MELMEDEX_SYSDIR%\", and both variables are expanded before "l2a.exe" is
        /// added. The argument "binout0000" is relative to the process's current directory.
        /// </summary>
        public static void ConvertBinoutToAscii()
        {
            string awpRootEnvironmentVariableName =  ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName;

            const string sysargsTemplate = "%{0}%\\MELMEDEX\\bin\\%MELMEDEX_SYSDIR%\\";
            var cmdargs = string.Format(sysargsTemplate, awpRootEnvironmentVariableName);
            var command = Environment.ExpandEnvironmentVariables(cmdargs);
            command = command + "l2a.exe";
            // On Unix the template's backslashes become the platform's directory separator.
            if (PlatformID.Unix == Environment.OSVersion.Platform)
                command = command.Replace('\\', Path.DirectorySeparatorChar);
            StartProc(command, "binout0000");
        }
        #endregion

        #region Fields

        /// <summary>
        /// Null until onsolve has run.
        /// </summary>
        protected internal string ScratchDirectory
        {
             get { return scratchdirectory; }
        }
        /// <summary>
        /// Solver attribute key under which SaveMeshPreference stores the mesh-physics text.
        /// </summary>
        static string _meshPhysicsPreference = "meshphysicspreference";
        /// <summary>
        /// Default script class name written as the READER entry; it can be changed through
        /// ReaderName.
        /// </summary>
        private static string _readerName = "DynaReaderWrapperClass";

        #endregion
    }
}
