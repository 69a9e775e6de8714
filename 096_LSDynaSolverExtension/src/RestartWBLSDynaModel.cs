/*
 * Builds the LS-DYNA restart input file for an analysis that continues an earlier LS-DYNA run. The
 * constructor finds the original analysis among the linked analyses and wraps it in a second
 * model, whose settings supply precision, memory, processor, mass-scaling and unit-system values;
 * it also reads the chosen restart type. WriteRestartInputFile copies the previous run's output
 * files, picks the newest dump and full-deck names and derives the message names, then writes the
 * keyword sections selected by restart type. The XML command file and section entries are produced
 * through a RestartSolverEngine built over this model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core;
using Melmedex.Core.Units;
using LSDynaSolverExtension.KeyWords.Contact;
using Melmedex.EngineeringData.Material;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Mechanical;
using LSDynaSolverExtension.KeyWords.Change;
using LSDynaSolverExtension.KeyWords.Delete;
using LSDynaSolverExtension.KeyWords.Deformable;
using MechanicalTools;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Class RestartWBLSDynaModel.
    /// Handles reading Workbench data objects and converting them into a restart KeyWord file.
    /// </summary>
    public class RestartWBLSDynaModel : WBLSDynaModel
    {
        /// <summary>
        /// Default file names, kept until SetDumpAndMessageFile finds files from the previous run
        /// and replaces them.
        /// </summary>
        private string _dumpfile = "d3dump01";
        private string _messag = "messag01";
        private string _d3Full = "d3full01";

        private const string RestartinputFileName = "restart_input.k";
        private readonly IAnalysis _firstAnalysis;
        private readonly IAnalysis _lastAnalysis;
        private readonly WBLSDynaModel _firstmodel;

        /// <summary>
        /// Settings not held by the restart analysis are read from the original LS-DYNA model. When
        /// no original was found, precision falls back to the program-controlled value, the
        /// solution to SMP, memory to 0 and processors to 1.
        /// </summary>
        internal override string SolverPrecision => _firstmodel?.SolverPrecision ??
                                                    ID_ProgramControlled;

        /// <summary>
        /// Input file name
        /// </summary>
        internal string RestartInputFileName => RestartinputFileName;

        internal override string DistributedSolution => _firstmodel == null?"SMP":_firstmodel.DistributedSolution;

        internal override long MemoryAllocatedByUser => _firstmodel?.MemoryAllocatedByUser ?? 0;

        internal override long Memory2AllocatedByUser => _firstmodel.Memory2AllocatedByUser;
        internal override long BinaryFileSizeFactor => _firstmodel.BinaryFileSizeFactor;

        internal override long NumberOfProcessors => _firstmodel?.NumberOfProcessors ?? 1;

        /// <summary>
        /// Message file name
        /// </summary>
        internal override string MessageFileName
        {
            get { return _messag; }
            set { _messag = value; }
        }

        /// <summary>
        /// End time of the original run, or 0 when there is no original model.
        /// </summary>
        internal double PreviousEndTime => _firstmodel?.Endtime ?? 0;

        /// <summary>
        /// An empty string here makes both CopyPreviousFiles and SetDumpAndMessageFile do nothing.
        /// </summary>
        internal string LastAnalysisWorkingDir => _lastAnalysis?.WorkingDir ?? string.Empty;

        public string DumpFile
        {
            get { return _dumpfile; }
            set { _dumpfile = value; }
        }

        public string D3Full
        {
            get { return _d3Full; }
            set { _d3Full = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RestartWBLSDynaModel" /> class.
        /// </summary>
        /// <param name="analysis">The analysis.</param>
        /// <param name="solver">The solver.</param>
        /// <param name="accessPolicy">The access policy.</param>
        public RestartWBLSDynaModel(IAnalysis analysis, IUserSolver solver, ISimulationDataAccess accessPolicy)
            : base(analysis, solver, accessPolicy)
        {
            // The original run is the first analysis whose solver name is LSDYNA@LSDYNA, while the
            // working directory for previous files comes from the list's first entry; First()
            // throws when no analysis is linked.
            List<IAnalysis> analyses = Access.GetLinkedAnalysisList();
            _firstAnalysis = analyses.Find(o => o.SolverName == "LSDYNA@LSDYNA");
            _lastAnalysis = analyses.First();
            if (_firstAnalysis != null)
            {
                // A separate model over the original analysis, so that its solver settings can be
                // read through the same properties a normal run uses.
                _firstmodel = new WBLSDynaModel(_firstAnalysis, _firstAnalysis.Solver, accessPolicy);
            }

            // Only the three known values assign RestartType; any other value leaves it untouched
            // here.
            var restarttype = solver.Properties.GetByName("Restart Type");
            if (restarttype.ValueString == ID_Simple_Restart)
            {
                RestartType = RestartTypeEnum.SimpleRestart;
            }
            else
            {
                if (restarttype.ValueString == ID_SmallRestart)
                {
                    RestartType = RestartTypeEnum.SmallRestart;
                }
                else
                {
                    if (restarttype.ValueString == ID_FullRestart)
                    {
                        RestartType = RestartTypeEnum.FullRestart;
                    }
                }
            }
        }

        /// <summary>
        /// Get the analysis identifier from the results folder
        /// </summary>
        /// <returns></returns>
        public string GetAnalysisIdentifier()
        {
            // Counts the linked analyses solved by the LS-DYNA or restart solver and formats the
            // count with at least two digits: three such analyses give 03, twelve give 12, and
            // none give 01.
            List<IAnalysis> analyses = Access.GetLinkedAnalysisList();
            analyses.RemoveAll(o => o.SolverName != "LSDYNA@LSDYNA" && o.SolverName != "RestartLSDYNA@LSDYNA");
            if (analyses.Any())
            {
                int result = analyses.Count;
                return result < 10 ? string.Format("0{0}", result) : result.ToString();
            }
            return "01";
        }

        /// <summary>
        /// Copy old files into new analysis folder
        /// </summary>
        void CopyPreviousFiles()
        {
            // Each output file of the previous run is copied under its own name into this
            // analysis's working directory, overwriting any file already there.
            if (!string.IsNullOrEmpty(LastAnalysisWorkingDir))
            {
                string previousAnalysisWorkingDir = LastAnalysisWorkingDir;
                List<string> files = SolverController.GetOutputFiles(previousAnalysisWorkingDir);
                if (files.Count > 0)
                {
                    foreach (string s in files)
                    {
                        FileInfo file = new FileInfo(s);
                        File.Copy(s, Path.Combine(_analysis.WorkingDir, file.Name), true);
                    }
                }
            }
        }

        /// <summary>
        /// Get the dump and message file from the previous analysis
        /// </summary>
        void SetDumpAndMessageFile()
        {
            if (!string.IsNullOrEmpty(LastAnalysisWorkingDir))
            {
                string previousAnalysisWorkingDir = LastAnalysisWorkingDir;
                // Only the top level of the previous working directory is searched.
                List<string> d3dumpfiles =
                Directory.GetFiles(previousAnalysisWorkingDir, "d3dump*", SearchOption.TopDirectoryOnly).ToList();
                List<string> d3fullfiles =
                Directory.GetFiles(previousAnalysisWorkingDir, "d3full*", SearchOption.TopDirectoryOnly).ToList();
                List<string> messagfiles =
                Directory.GetFiles(previousAnalysisWorkingDir, "messag*", SearchOption.TopDirectoryOnly).ToList();
                if (d3dumpfiles.Any())
                {
                    // A natural sort orders numeric suffixes by value, so d3dump10 comes after
                    // d3dump9 and Last() picks the newest dump.
                    d3dumpfiles.Sort(new NaturalStringComparer());
                    FileInfo res = new FileInfo(d3dumpfiles.Last());
                    // Any extension is dropped, so d3dump02.001 becomes d3dump02.
                    DumpFile = res.Name.Contains(".") ? Path.GetFileNameWithoutExtension(res.Name) : res.Name;
                    // Message names follow the analysis count, not the dump number, and are only
                    // set when a dump exists. With identifier 03 they become messag03 and, outside
                    // full restarts, mes030000.
                    string id = GetAnalysisIdentifier();
                    MessageFileName = "messag" + id;
                    if (RestartType != RestartTypeEnum.FullRestart)
                    {
                        MppMessageFileName = "mes" + id + "0000";
                    }
                }

                if (d3fullfiles.Any())
                {
                    d3fullfiles.Sort(new NaturalStringComparer());
                    FileInfo res = new FileInfo(d3fullfiles.Last());
                    // Unlike the dump name, the full-deck name keeps its extension.
                    D3Full = res.Name;
                }
            }
        }

        /// <summary>
        /// Write the restart keyword file.
        /// </summary>
        public void WriteRestartInputFile()
        {
            // Only I/O, keyword-format and contact exceptions are caught; any other exception
            // reaches the caller. A contact error also calls CleanExit after it is reported.
            try
            {
                CopyPreviousFiles();
                SetDumpAndMessageFile();
                // The writer is also disposed here, so an exception raised while writing does not
                // leave it open.
                using (var file = new StreamWriter(Path.Combine(SolverFilesDirectory, RestartInputFileName)))
                {
                    WriteRestartInputFile(file);
                }
            }
            catch (IOException ex)
            {
                // I/O failures are logged to the console and reported in the Mechanical error
                // messages.
                Console.WriteLine(ex);
                WriteMechanicalErrorMessage(ex.Message);
            }
            catch (KeyWordFormatException ex)
            {
                WriteMechanicalErrorMessage(ex.Message);
            }
            catch (ContactException ex)
            {
                WriteMechanicalErrorMessage(ex.Message);
                CleanExit();
            }
        }

        /// <summary>
        /// Write the restart LS-DYNA input file from a text file.
        /// </summary>
        /// <param name="file">Writer for inout file..</param>
        public void WriteRestartInputFile(StreamWriter file)
        {
            // The culture is set before writing and reset at the end so numbers are formatted the
            // same way whatever the host locale; an exception still resets it.
            SetCulture();
            try
            {

            // On any site other than the local machine, the working directory is stored as a
            // solver attribute and the XML command file is generated before the keywords are
            // written.
            SolveProcessSiteType spst = Access.GetSolveProcessSiteType();
            if (spst != SolveProcessSiteType.LocalMachine)
            {
                UserSolver userSolver = Solver as UserSolver;
                if (userSolver != null)
                {
                    userSolver.Attributes.SetValue("AnalysisWorkingDir", _analysis.WorkingDir);
                }
                GenerateXmlCommandFile();
            }
            // With no restart type, nothing is written and the file is only closed.
            if (RestartType != RestartTypeEnum.None)
            {
                // Header, control, time-history, database and springback sections are written for
                // every restart type, and WriteEnd closes every deck that is written.
                WriteHeader(file);
                WriteControlSettings(file);
                WriteTimeHistoriesFileRestart(file);
                WriteDatabaseSettings(file);
                WriteInterfaceSpringBack(file);
                // A small restart adds components, stiffness switches, velocity changes and
                // deletions. A full restart instead adds stress initialisation, the whole model,
                // velocity changes, includes and command snippets. A simple restart writes only
                // the common sections.
                if (RestartType == RestartTypeEnum.SmallRestart)
                {
                    WriteComponents(file);
                    WriteStiffnessSwitches(file);
                    WriteChangeVelocities(file);
                    WriteChangeRigidBodyVelocities(file);
                    WriteDeleteContacts(file);
                    WriteDeleteBodies(file);
                    WriteDeleteElements(file);
                }
                if (RestartType == RestartTypeEnum.FullRestart)
                {
                    WriteStressInitialization(file);
                    WriteModel(file);
                    WriteChangeVelocities(file);
                    WriteChangeRigidBodyVelocities(file);
                    WriteIncludes(file);
                    WriteCommandSnippets(file);
                }
                WriteEnd(file);
            }
            file.Close();
            }
            finally
            {
                ResetCulture();
            }
        }

        /// <summary>
        /// The xml command file is generated and copied into the solver files directory.
        /// This file is passed to LS-DYNA using the update option in the command line.
        /// </summary>
        protected override void GenerateXmlCommandFile()
        {
            // Passes a RestartSolverEngine over this analysis and model to the shared command-file
            // overload.
            var storage  = new RestartSolverEngine(_analysis, this);
            GenerateXmlCommandFile(storage);
        }

        private void WriteControlSettings(StreamWriter file)
        {
            WriteControlTermination(file);
            WriteControlTimeStep(file);

            // Contact, energy, accuracy, viscosity, solid, shell, output, parallel and solution
            // controls are skipped for small restarts, so only simple and full restarts write
            // them. Termination, time step, damping, thermal and dynamic relaxation are written
            // for all restart types.
            if ((RestartType != RestartTypeEnum.SmallRestart)&&(RestartType != RestartTypeEnum.None))
            {
                 writeControlContact(file);
                 writeControlEnergy(file);
                 WriteControlAccuracy(file);
                 WriteControlBulkViscosity(file);
                 WriteControlSolid(file);
                 WriteControlShell(file);
                 WriteControlOutput(file);
                 WriteControlParallel(file);
                 // Without an original analysis no solver settings are read, and the solution
                 // type follows the model alone.
                 WriteControlSolution(file, _firstAnalysis != null ? _firstAnalysis.Solver : null);
            }
            WriteControlDamping(file);
         

            // Thermal
            if (IsThermalModel)
            {
                WriteControlThermalSteps(file);
                WriteControlThermalSolver(file);
                WriteControlNonlinearThermal(file);
            }
            WriteControlDynamicRelaxation(file);
        }

        private void WriteStressInitialization(StreamWriter file)
        {
            // Written only in full restarts, ahead of the model.
            var stress = new global::LSDynaSolverExtension.KeyWords.Stress.StressInitialization();
            file.Write(stress);
        }

        private void WriteStiffnessSwitches(StreamWriter file)
        {
            // Only the first target component of each switch is used, and its LS-DYNA part is
            // looked up from the Workbench id.
            foreach (IUserLoad RBtoFBSwitch in Stiffnessswitches)
            {
                if (RBtoFBSwitch.Suppressed)
                    continue;
                SelectionType selectionType;
                int[] targets = GetComponentIds(RBtoFBSwitch, out selectionType);
                if (targets.Any())
                {
                    int component = targets.First();
                    LsDynaPart part = GetLsdynaPartByWbId(component);
                    Int64 partid = part.ID;
                    ISimProperty nameprop = RBtoFBSwitch.Properties.GetByName("Current Stiffness");
                    if (nameprop != null)
                    {
                        RigidToDeformableD2R newobj;
                        RigidToDeformableR2D newobj2;
                        // The current stiffness picks the card: Rigid writes RigidToDeformableD2R
                        // and Flexible writes RigidToDeformableR2D. Any other value, or a missing
                        // property, writes nothing.
                        if (nameprop.ValueString == ID_Rigid)
                        {
                            newobj = new RigidToDeformableD2R { pid = partid };
                            file.Write(newobj);
                        }
                        else
                        {
                            if (nameprop.ValueString == ID_Flexible)
                            {
                                newobj2 = new RigidToDeformableR2D { pid = partid };
                                file.Write(newobj2);
                            }
                        }
                    }
                }
            }
        }

        private void WriteChangeVelocities(StreamWriter file)
        {
            foreach (IUserLoad changevel in ChangeVelocities)
            {
                if (changevel.Suppressed)
                    continue;
                ISimPropertyGroup scopeprop = changevel.Properties.GetByName("Scope") as ISimPropertyGroup;
                if (scopeprop != null)
                {
                    // For a geometry selection, the nodal component is written to the file first,
                    // and the id it returns becomes the node set of the velocity card.
                    if (scopeprop.ValueString == ID_GeometrySelection)
                    {
                        ChangeVelocity Velocity = CreateChangeVelocity(changevel);
                        int targets;
                        WriteSingleComponentForDataObject(scopeprop, file, ComponentType.NodalComponent,
                        out targets);
                        Velocity.nsid = targets;
                        string Option = "VELOCITY";
                        ISimProperty behaviorprop = scopeprop.Properties.GetByName("Behavior");

                        // The option becomes VELOCITY_ONLY only when the Behavior property exists
                        // and says that only the selected nodes are affected; otherwise plain
                        // VELOCITY is used.
                        if ((behaviorprop != null) && (behaviorprop.ValueString == ID_OnlySelectedNodesAreAffected ))
                        {
                            Option = "VELOCITY_ONLY";
                        }

                        Velocity.MainOption = Option;
                        file.Write(Velocity);
                    }
                    else
                    {
                        // Any other scope writes a bare zero-velocity card with no values; an
                        // object without a Scope group writes nothing.
                        file.WriteLine(@"*CHANGE_VELOCITY_ZERO");
                    }
                }
            }
        }

        private void WriteChangeRigidBodyVelocities(StreamWriter file)
        {
            // Suppressed objects are skipped, as in the other loops that write changes.
            foreach (IUserLoad changevel in ChangeRigidBodiesVelocities)
            {
                if (changevel.Suppressed)
                    continue;
                SelectionType selectionType;
                var targets = GetComponentIds(changevel, out selectionType);
                // One card per target part, each a new object so that no part id carries over
                // between cards.
                foreach (int target in targets)
                {
                    Int64 partId = GetLsdynaPartByWbId(target).ID;
                    ChangeVelocityRigidBody Velocity = CreateChangeVelocityRigidBody(changevel);
                    Velocity.pid = partId;
                    file.Write(Velocity);
                }
            }
        }

        private ChangeVelocity CreateChangeVelocity(IUserLoad obj)
        {
            // Components are looked up inside the Scope group; the rigid-body variant below reads
            // the same property names without it.
            double vx = GetValue(obj,  "Scope", "X Component", "Velocity");
            double vy = GetValue(obj,  "Scope", "Y Component", "Velocity");
            double vz = GetValue(obj,  "Scope", "Z Component", "Velocity");
            double vxr = GetValue(obj,  "Scope", "Rotation X", "Angular Velocity");
            double vyr = GetValue(obj,  "Scope", "Rotation Y", "Angular Velocity");
            double vzr = GetValue(obj,  "Scope", "Rotation Z", "Angular Velocity");

            var velocity = new ChangeVelocity
            {
                vx = vx,
                vy = vy,
                vz = vz,
                vxr = vxr,
                vyr = vyr,
                vzr = vzr
            };

            return velocity;
        }

        private ChangeVelocityRigidBody CreateChangeVelocityRigidBody(IUserLoad obj)
        {
            double vx = GetValue(obj, "X Component", "Velocity");
            double vy = GetValue(obj, "Y Component", "Velocity");
            double vz = GetValue(obj, "Z Component", "Velocity");
            double vxr = GetValue(obj, "Rotation X", "Angular Velocity");
            double vyr = GetValue(obj, "Rotation Y", "Angular Velocity");
            double vzr = GetValue(obj, "Rotation Z", "Angular Velocity");

            var velocity = new ChangeVelocityRigidBody
            {
                vx = vx,
                vy = vy,
                vz = vz,
                vxr = vxr,
                vyr = vyr,
                vzr = vzr
            };

            return velocity;
        }

        private void WriteDeleteBodies(StreamWriter file)
        {
            foreach (IUserLoad loadDataObject in DeleteBodies)
            {
                if (loadDataObject.Suppressed)
                    continue;
                SelectionType selectionType;
                int[] targets = GetComponentIds(loadDataObject, out selectionType);
                // Each targeted body gives its own DeletePart card, keyed by the LS-DYNA part id.
                foreach (int target in targets)
                {
                    Int64 partId = GetLsdynaPartByWbId(target).ID;
                    var delete = new DeletePart {id1 = partId};
                    file.Write(delete);
                }
            }
        }

        private void WriteDeleteContacts(StreamWriter file)
        {
            foreach (IUserLoad deletecontact in DeleteContacts)
            {
                if (deletecontact.Suppressed)
                    continue;
                string name = deletecontact.Properties.GetByName("Contact").ValueString;
                // The contact's numeric id is recovered from the decorated name held in the
                // Contact property.
                int id = GetIdFromDecoratedName(name);
                var delete = new DeleteContact {id1 = id};
                file.Write(delete);
            }
        }

        private void WriteDeleteElements(StreamWriter file)
        {
            foreach (IUserLoad loadDataObject in DeleteElements)
            {
                if (loadDataObject.Suppressed)
                    continue;
                int elementsId;
                // The element component is written first; its id is the element set that every
                // delete card of this object refers to.
                WriteSingleComponentForDataObject(loadDataObject, file, ComponentType.ElementComponent,
                out elementsId);
                // The named selection is read to learn which element kinds it holds.
                ISelectionInfo selections = loadDataObject.Properties.GetByName("NamedSelection").Value as ISelectionInfo;

                // The checks are independent, so a selection mixing shells, beams and solids gives
                // up to three cards on the same set, and a selection of none of these kinds gives
                // no card.
                if (ComponentContainsShellElements(selections))
                {
                    var delete = new DeleteElement {MainOption = "SHELL", esid = elementsId};
                    file.Write(delete);
                }
                if (ComponentContainsBeamElements(selections))
                {
                    var delete = new DeleteElement {MainOption = "BEAM", esid = elementsId};
                    file.Write(delete);
                }
                if (ComponentContainsSolidElements(selections))
                {
                    var delete = new DeleteElement {MainOption = "SOLID", esid = elementsId};
                    file.Write(delete);
                }
            }
        }

        /// <summary>
        /// Mass scaling is ignored in small and full restarts when the first analysis has no automatic mass scaling
        /// </summary>
        /// <returns></returns>
        protected override bool CanWriteMassScaling()
        {
            // Returns false only for small or full restarts whose original analysis has Step
            // Controls with Automatic Mass Scaling set to the no-value entry; that case also posts
            // the ignored-mass-scaling message. Simple restarts and missing settings return true.
            if ((RestartType == RestartTypeEnum.SmallRestart) || (RestartType == RestartTypeEnum.FullRestart))
            {
                if (_firstAnalysis != null)
                {
                    IUserSolver solver = _firstAnalysis.Solver;
                    if (solver != null)
                    {
                        ISimPropertyGroup prop = solver.Properties.GetByName("Step Controls") as ISimPropertyGroup;

                        if (prop != null)
                        {
                            ISimProperty controlledmasscaling = prop.Properties.GetByName("Automatic Mass Scaling");
                            if (controlledmasscaling.ValueString == ID_NoPropertyValue)
                            {
                                string text = ID_Ignored_MassScaling;
                                WBLSDynaModel.WriteMechanicalErrorMessage(text, _analysis);
                                
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Takes the unit system from the first analysis
        /// </summary>
        protected override void SetSolverUnitsystem()
        {
            // The unit system is taken from the Solver Controls of the original LS-DYNA analysis.
            List<IAnalysis> analyses = Access.GetLinkedAnalysisList();
            IAnalysis analysis = analyses.Find(o => o.SolverName == "LSDYNA@LSDYNA");

            if (analysis != null)
            {
                IUserSolver solver = analysis.Solver;
                if (solver != null)
                {
                    ISimPropertyGroup prop = solver.Properties.GetByName("Solver Controls") as ISimPropertyGroup;
                    if (prop != null)
                    {
                        string unitsystem = prop.Properties.GetByName("Unit System").ValueString;

                        // Unit names without a case here leave UnitSystem unchanged; for example,
                        // nmm maps to DS_SOLV_NMM.
                        switch (unitsystem)
                        {
                            case "nmm":
                                UnitSystem = "DS_SOLV_NMM";
                                break;
                            case "µmks":
                                UnitSystem = "DS_SOLV_UMKS";
                                break;
                            case "Bft":
                                UnitSystem = "DS_SOLV_BFT";
                                break;
                            case "Bin":
                                UnitSystem = "DS_SOLV_BIN";
                                break;
                            case "cgs":
                                UnitSystem = "DS_SOLV_CGS";
                                break;
                            case "mks":
                                UnitSystem = "DS_SOLV_MKS";
                                break;
                        }
                    }
                    // The resulting unit system is applied even when Solver Controls is missing,
                    // as long as the original solver exists; without an original analysis nothing
                    // is set.
                    UnitsManager.SetUserUnitSystem(UnitSystem);
                    Access.SetAnalysisSettingsUnitSystem(UnitSystem);
                }
            }
        }

        /// <summary>
        /// Write the section entries
        /// </summary>
        /// <param name="file">The file.</param>
        protected override void WriteSecInputFileImpl(StreamWriter file)
        {
            // Section entries come from a restart engine built over this model, as in
            // GenerateXmlCommandFile.
            var storage  = new RestartSolverEngine(_analysis, this);
            WriteSecEntries(file, storage);
        }
    }
}
