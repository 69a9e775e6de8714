/*
 * Holds the state of the FE model cell: input mesh references, the FEM and RSX file paths and file
 * references, a hash, the available geometries, the unit system choice, the geometry analysis
 * type, and maps of composite and engineering data references. The constructor fills these from
 * defaults and the analysis-type preference, sets up the unit system option list, and then
 * subscribes to PropertiesModified. When UnitSystem is edited after UsedUnitSystem holds a value,
 * the handler asks the user on the UI; if the user accepts, the container is killed and both this
 * object and the internal model drop their generated data. Reset returns the whole object to
 * defaults, while ResetDueToPropertyChange clears only the FEM and RSX files and the geometries.
 * UpdateUnitLists reloads the defined unit systems and falls back to "NMM_STANDARD" when the
 * current one no longer exists.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence;
using Melmedex.Core.Locale;
using Melmedex.Utilities.Collections;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.FEModeler.Core.Commands;
using Melviren.FEModeler.RemoteItf;
using Melmedex.Addins.Infrastructure.StaticHelpers;


namespace Melmedex.FEModeler.Core.DataModel
{
    /// <summary>
    /// Class defining basic properties and methods for the FE MODEL cell
    /// </summary>
    [DataEntityAttribute("FEMModel", MemberApplicabilityHandler = typeof(ModelObjectMemberApplicabilityHandler),
      Exposure = ExposureLevel.Enduser)]
    public class ModelObject : DataObject, IFEMDataObject
    {
        #region local data
        // input meshes object list
        private List<DataReference> m_InputMeshes;

        // FEM file path
        private string femFilePath;

        // FEM file reference
        private DataReference femFile;

        // RSX file path
        private string rsxFilePath;

        // RSX file reference
        private DataReference rsxFile;

        // FEM file hash
        private string femHash;

        // geometries names as they are given in the geometry tree
        private List<FEModelerGeometry> availableGeometries;

        // UnitSystem
        private string[] m_UnitSystem;

        // UsedUnitSystem
        private string m_UsedUnitSystem;

        // GeometryAnalysisType
        private GeometryAnalysisType m_GeometryImportAnalysisType;

        // Composite data references
        private Dictionary<DataContainerReference, List<DataReference>> m_CompsiteDataReferences;

        // Engineering data references
        private Dictionary<DataContainerReference, List<DataReference>> m_EngineeringDataReferences;
        #endregion

        #region Spec
        /// <summary>
        /// The setter replaces the whole list, which ClearUserInputMeshes and
        /// GetUpstreamInputMeshesFromKey then walk.
        /// </summary>
        [Spec(Access = SpecAccess.Read)]
        public List<DataReference> InputMeshes
        {
            get { return m_InputMeshes; }
            set { m_InputMeshes = value; }
        }

        [Spec(Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal)]
        public string FEMFilePath
        {
            get { return femFilePath; }
            set { femFilePath = value; }
        }

        [Spec(Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal)]
        public DataReference FEMFile
        {
            get { return femFile; }
            set { femFile = value; }
        }

        [Spec(Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal)]
        public string RSXFilePath
        {
            get { return rsxFilePath; }
            set { rsxFilePath = value; }
        }

        [Spec(Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal)]
        public DataReference RSXFile
        {
            get { return rsxFile; }
            set { rsxFile = value; }
        }

        /// <summary>
        /// The constructor and Reset each assign a new GUID string here, so the hash changes every
        /// time the model is reset.
        /// </summary>
        [Spec(Access = SpecAccess.Read, Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal)]
        public string FEMHash
        {
            get { return femHash; }
            set { femHash = value; }
        }

        [Spec(Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal)]
        public List<FEModelerGeometry> AvailableGeometries
        {
            get { return this.availableGeometries; }
            set { this.availableGeometries = value; }
        }

        /// <summary>
        /// Stored as an array, but every read and write in this class uses only element 0.
        /// SetUnitSystemToProjectDefault creates the one-element array, and UpdateUnitLists
        /// supplies the options.
        /// </summary>
        [Spec(Label = "Unit System",
                Group = "Importation",
                IsMultiSelect = false,
                Usage = SpecUsage.Output,
                Exposure = ExposureLevel.Enduser
                )]
        public string[] UnitSystem
        {
            get { return m_UnitSystem; }
            set { m_UnitSystem = value; }
        }

        /// <summary>
        /// Null means no unit system has been committed yet. While it is null, editing UnitSystem
        /// raises no question in the properties handler. Reset sets it back to null.
        /// </summary>
        [Spec(Default = null,
                Usage = SpecUsage.Output,
                Exposure = ExposureLevel.Internal
                )]
        public string UsedUnitSystem
        {
            get { return m_UsedUnitSystem; }
            set { m_UsedUnitSystem = value; }
        }

        /// <summary>
        /// The constructor and Reset overwrite the declared default with the value from the
        /// "GeometryImportAnalysisType" preference.
        /// </summary>
        [Spec(Default = GeometryAnalysisType.Type3D, Label = "Analysis Type", Group = "Advanced Geometry Options", OptionLabels = new string[] { "3D", "2D" },
            Usage = SpecUsage.Output, Exposure = ExposureLevel.Enduser)]
        public GeometryAnalysisType GeometryImportAnalysisType
        {
            get { return m_GeometryImportAnalysisType; }
            set { m_GeometryImportAnalysisType = value; }
        }

        /// <summary>
        /// The property name and the field name differ; both refer to the same dictionary, keyed by
        /// container reference.
        /// </summary>
        [Spec(Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal)]
        public Dictionary<DataContainerReference, List<DataReference>> CompositeDataFiles
        {
            get { return m_CompsiteDataReferences; }
            set { m_CompsiteDataReferences = value; }
        }

        [Spec(Usage = SpecUsage.Output, Exposure = ExposureLevel.Internal)]
        public Dictionary<DataContainerReference, List<DataReference>> EngineeringDataFiles
        {
            get { return m_EngineeringDataReferences; }
            set { m_EngineeringDataReferences = value; }
        }
        #endregion

        #region constructor
        /// <summary>
        ///  Constructor for the model object
        /// </summary>
        public ModelObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
            // set up local member data variables
            m_InputMeshes = new List<DataReference>();

            this.availableGeometries = new List<FEModelerGeometry>();
            femHash = System.Guid.NewGuid().ToString();

            m_UnitSystem = null;
            m_UsedUnitSystem = null;

            // Only the first element of the preference result is checked, and the comparison is
            // done on its upper-case form. So "2d" or "2D" selects Type2D, and any other value
            // selects Type3D.
            string[] preferenceResult = (string[])GetPreferenceValueQuery.InvokeAndWait(Addin.Context, "GeometryImportAnalysisType");
            if (preferenceResult[0].ToUpper().CompareTo("2D") == 0)
            {
                m_GeometryImportAnalysisType = GeometryAnalysisType.Type2D;
            }
            else // default
            {
                m_GeometryImportAnalysisType = GeometryAnalysisType.Type3D;
            }

            m_CompsiteDataReferences = new Dictionary<DataContainerReference, List<DataReference>>();
            m_EngineeringDataReferences = new Dictionary<DataContainerReference, List<DataReference>>();

            // This must run before UpdateUnitLists, because m_UnitSystem is null at this point and
            // UpdateUnitLists reads m_UnitSystem[0].
            SetUnitSystemToProjectDefault(Addin.Context);
            UpdateUnitLists();

            PropertiesModified += ModelObject_PropertiesModified;
        }
        #endregion

        #region methods
        /// <summary>
        /// Binds each input mesh reference and keeps only the UpstreamInputMeshObject instances
        /// whose ConnectionKey equals connectionKey. A reference that binds to null or to another
        /// mesh type fails the is check and is skipped. If nothing matches, the returned set is
        /// empty.
        /// </summary>
        public Set<UpstreamInputMeshObject> GetUpstreamInputMeshesFromKey(IQueryContext context, Guid connectionKey)
        {
            Set<UpstreamInputMeshObject> upstreamMeshes = new Set<UpstreamInputMeshObject>();

            foreach (DataReference inputMeshRef in this.InputMeshes)
            {
                InputMeshObject inputMesh = DataModelHelper.TryBind<InputMeshObject>(context, inputMeshRef);

                if (inputMesh is UpstreamInputMeshObject)
                {
                    UpstreamInputMeshObject upstreamMesh = inputMesh as UpstreamInputMeshObject;

                    if (upstreamMesh.ConnectionKey == connectionKey)
                    {
                        upstreamMeshes.Add(upstreamMesh);
                    }
                }
            }

            return upstreamMeshes;
        }


        private void ModelObject_PropertiesModified(DataObject obj, string[] propNames, string[] memberPaths, Dictionary<string, SpecUsage> propChangeUsages,
                                                    Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified)
        {
            foreach (string propName in propNames)
            {
                // Example: UsedUnitSystem is "NMM_STANDARD" and the user selects another name, so
                // the question is asked. If the user selects "NMM_STANDARD" again, nothing
                // happens.
                if (propName == "UnitSystem" && m_UsedUnitSystem != null && m_UnitSystem[0] != m_UsedUnitSystem)
                {
                    // The question is wrapped in a ThreadStart run on a new thread, and that
                    // thread hands it to UIManager.InvokeAsync. The handler therefore returns
                    // without waiting for the user's answer.
                    var askQuestionForUnitSystemChange = new ThreadStart(delegate
                    {
                        UIManager.Instance.InvokeAsync("AskQuestionForUnitSystemChange", new Operation(delegate
                        {
                            DialogResult r = Melmedex.UI.Toolkit.MessageBox.Show(((FrameWindow)UIManager.Instance.MainWindow).Window,
                            Message.Format("This change will require all data to be reset. Any user created items (Components, Geometries, etc.) will be lost. Do you wish to proceed?"),
                            Message.Format("MELMEDEX Workbench"), MessageBoxType.Question, MessageBoxButtons.YesNo);

                            // On No, element 0 goes back to the committed unit system and nothing
                            // is reset.
                            if (r == DialogResult.No)
                            {
                                m_UnitSystem[0] = m_UsedUnitSystem;
                                return;
                            }

                            // On Yes, the steps run in this order: kill the container through
                            // ExitInvoker, clear this object's files and geometries, then bind the
                            // internal model for the same container and reset it too.
                            ExitInvoker.InvokeAndWait(Addin.Context, obj.Container.ContainerReference, ExitCommand.ExitOptions.Kill);
                            this.ResetDueToPropertyChange(Addin.Context);
                            DataReference modelRef = Addin.GetFEMInternalModel(Addin.Context, this.Container.ContainerReference);
                            InternalModelObject im = Addin.Context.Project.Bind<InternalModelObject>(modelRef);
                            im.ResetDueToPropertyChange();
                        }));
                    });
                    System.Threading.Thread Thr = new System.Threading.Thread(askQuestionForUnitSystemChange);
                    Thr.Start();
                    // The loop stops after the first matching name, so one notification never
                    // starts more than one question.
                    break;
                }
            }
        }


        /// <summary>
        /// Only delegates to the base class; no extra keys are added to dataPairs.
        /// </summary>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Only delegates to the base class; no augmented keys are read here.
        /// </summary>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Called prior to deletion of the dependent model cell. No cleanup is performed.
        /// </summary>
        /// <param name="context">Context in which this method is invoked</param>
        public void Clean(IProtectedContext context)
        {
        }

        /// <summary>
        /// Performs no action.
        /// </summary>
        public void Delete(IFullContext context)
        {
        }

        /// <summary>
        /// Called when a project is resumed. No post resume step is performed.
        /// </summary>
        /// <param name="context">Persistence context</param>
        public void PerformPostResumeStep(PersistenceContext context)
        {
        }

        /// <summary>
        /// This method resets all the parameters of this object to clear FE file to string.empty. It sets the input meshes object to default state
        /// </summary>
        ///
        /// <param name="context">Object providing context in which this command is being invoked</param>
        public void Reset(IProtectedContext context)
        {
            // Only references of type "FEMUserInputMesh" are removed; all other input meshes stay
            // in the list.
            ClearUserInputMeshes();

            femFilePath = string.Empty;

            // Each file is first disassociated from this container, then unregistered, then its
            // reference is set to null so a later reset skips it. Reset sets the paths to
            // string.Empty, while ResetDueToPropertyChange sets them to null.
            if (null != femFile)
            {
                Melmedex.Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, femFile,
                                                                                                        this.Container.ContainerReference);

                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, femFile, true, true);
                femFile = null;
            }

            rsxFilePath = string.Empty;
            if (null != rsxFile)
            {
                Melmedex.Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, rsxFile,
                                                                                                        this.Container.ContainerReference);
                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, rsxFile, true, true);
                rsxFile = null;
            }

            // Restores "NMM_STANDARD" and clears UsedUnitSystem, so the next UnitSystem edit does
            // not raise the reset question.
            SetUnitSystemToProjectDefault(context);
            m_UsedUnitSystem = null;

            // Uses the same preference rule as the constructor, but queries through the caller's
            // context instead of Addin.Context.
            string[] preferenceResult = (string[])GetPreferenceValueQuery.InvokeAndWait(context, "GeometryImportAnalysisType");
            if (preferenceResult[0].ToUpper().CompareTo("2D") == 0)
            {
                m_GeometryImportAnalysisType = GeometryAnalysisType.Type2D;
            }
            else // default
            {
                m_GeometryImportAnalysisType = GeometryAnalysisType.Type3D;
            }

            // A new hash marks the model contents as changed after the reset.
            femHash = System.Guid.NewGuid().ToString();

            availableGeometries.Clear();
        }

        /// <summary>
        /// Clears user-created input meshes (those with type FEMUserInputMesh)
        /// </summary>
        private void ClearUserInputMeshes()
        {
            // remove the user created meshes
            this.m_InputMeshes.RemoveAll(delegate (DataReference inputMesh) { return inputMesh.Type == "FEMUserInputMesh"; });
        }

        /// <summary>
        /// This method clears the FE and RSX files and the available geometries. It is called when a property change
        /// requires the model data to be reset.
        /// </summary>
        /// <param name="context">Object providing context in which this command is being invoked</param>
        internal void ResetDueToPropertyChange(IProtectedContext context)
        {
            // reset the FE file path.
            this.femFilePath = null;

            // Unlike Reset, this leaves the input meshes, unit system, analysis type and hash
            // unchanged. It clears only the FEM and RSX files and the available geometries.
            if (femFile != null)
            {
                Melmedex.Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, femFile,
                                                                                                        this.Container.ContainerReference);

                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, femFile, true, true);
                femFile = null;
            }

            this.rsxFilePath = null;

            if (null != rsxFile)
            {
                Melmedex.Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, rsxFile,
                                                                                                        this.Container.ContainerReference);
                Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, rsxFile, true, true);
                rsxFile = null;
            }

            availableGeometries.Clear();
        }

        internal void SetUnitSystemToProjectDefault(IProtectedContext context)
        {
            // Changes the Default of the UnitSystem member in this object's TypeSpec and replaces
            // m_UnitSystem with a new one-element array. Any reference to the old array no longer
            // sees changes.
            Melmedex.Core.DataSpecs.OptionSpec tSpec = ((DataSpec)((Melmedex.Core.DataModel.DataObjects.PropertyObject)this).TypeSpec).GetMember("UnitSystem") as OptionSpec;
            ((DataSpec)tSpec).Default = "NMM_STANDARD";
            m_UnitSystem = new string[] { "NMM_STANDARD" };
        }

        internal void UpdateUnitLists()
        {
            List<string> names, labels;
            // Fills names and labels with the defined unit systems. They are assigned as Options
            // and OptionLabels, and each label is paired with the name at the same index.
            Melmedex.Units.Core.Utils.UnitSystemUtils.GetDefinedUnitSystemNames(out names, out labels);

            Melmedex.Core.DataSpecs.OptionSpec tSpec = ((DataSpec)((Melmedex.Core.DataModel.DataObjects.PropertyObject)this).TypeSpec).GetMember("UnitSystem") as OptionSpec;
            tSpec.Options = names.ToArray();
            tSpec.OptionLabels = labels.ToArray();

            // Example: element 0 is "X" and "X" is missing from names. It is saved for the
            // warning, element 0 becomes "NMM_STANDARD", the container is killed, this object and
            // the internal model are reset, and the warning names "X". Element 0 is changed in
            // place and UsedUnitSystem is left as it was.
            if (!names.Contains((string)m_UnitSystem[0]))
            {
                // UnitSystem name has been deleted, we need to reset properties and set it back to default
                string UnitSystemToDelete = m_UnitSystem[0];

                m_UnitSystem[0] = "NMM_STANDARD";
                ExitInvoker.InvokeAndWait(Addin.Context, Container.ContainerReference, ExitCommand.ExitOptions.Kill);
                this.ResetDueToPropertyChange(Addin.Context);

                DataReference modelRef = Addin.GetFEMInternalModel(Addin.Context, this.Container.ContainerReference);
                InternalModelObject im = Addin.Context.Project.Bind<InternalModelObject>(modelRef);
                im.ResetDueToPropertyChange();

                // The warning is published only after both resets have finished.
                ErrorHelper.PublishWarningMessage(Message.Format("The Unit System '{0}' has been deleted. As this unit system was the one used by the FE Modeler Model cell, the Unit System property has been reset to its default value. You will have to import the input meshes again.",
                                                                 UnitSystemToDelete));
            }
        }
        #endregion
    }
}
