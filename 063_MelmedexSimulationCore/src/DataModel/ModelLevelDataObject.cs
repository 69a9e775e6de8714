using System.Collections.Generic;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;

using Melmedex.Core.Units;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// The DataEntity that ties between us and geometry.
    /// </summary>
    [DataEntity("MechanicalModel", Exposure = ExposureLevel.Standard, DeprecatedAlias = "SimulationModel")]
    public class ModelLevelDataObject : DataObject
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ModelLevelDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
            Caption = "Model";
            FilePath = "";
            File = null;
            this.MeshFile = null;
            this.ModelId = -1;
            this.PrototypeId = -1;

            // A fresh GUID per instance, so two new models never share a hash; GeometryHash is
            // seeded from it further down.
            this.ModelHash = System.Guid.NewGuid().ToString(); 
            this.IsResetNotRequired = false;
            this.AttentionRequired = false;
            this.ParameterValueModified = false;
            this.IsModifiedDueToModelAssemblyPropertyChange = false;
            this.IsModifiedDueToExternalModelPropertyChange = false;
            this.AttachType = GeometryAttachType.Unknown;
            this.IsModifiedDueToDesignPointZeroOnlyDataChange = false;
            this.AllowMeshing = true;

            // Sets the value only while creating the dataobject
            this.AcpRenumberingInformation = new Dictionary<string, List<DataReference>>();
            // Starts equal to ModelHash, so a new model's geometry hash and model hash match until
            // one of them is changed elsewhere.
            this.GeometryHash = ModelHash;
            this.ModelConversionAssociativityMap = new Dictionary<string, string>();

            
        }

        #region Data
        /// <summary>
        /// A UI-friendly caption for this item.
        /// This is _not_ the engine-internal string key for us.
        /// </summary>
        [Spec(Label = "ID_Spec_Model_Caption", Default = "Model")]
        public string Caption;

        /// <summary>
        /// The path on disk to the currently attached RWB engine or Exchange manager (ACP) file.
        /// </summary>
        public string FilePath;


        /// <summary>
        /// A reference to the concrete geometric data source.  Typically,
        /// this means an (Engine Geometry) 44 DataObject instance.
        /// </summary>
        [Spec(Default = null, Usage = SpecUsage.Internal)]
        public DataReference File;

        /// <summary>
        /// A reference to the generated mesh.  Typically,
        /// this means an (Solver Geometry) 133 DataObject instance.
        /// </summary>
        [Spec(Default = null, Usage = SpecUsage.Internal)]
        public DataReference MeshFile;

        /// <summary>
        /// A reference to the EDA file.
        /// </summary>
        [Spec(Default = null, Usage = SpecUsage.Internal)]
        public DataReference EdaFile;

        /// <summary>
        /// Store the local ACP renumbering info for settings upgrade/downgrade
        /// </summary>
        [Spec(Default = null, Usage = SpecUsage.Internal)]
        public Dictionary<string, List<DataReference>> AcpRenumberingInformation;

        /// <summary>
        /// Store the upstream model renaming info with {modelname, propname(filesettingmapname)} for persistence in the model geometry
        /// </summary>
        [Spec(Default = null, Usage = SpecUsage.Internal)]
        public Dictionary<string, string> ModelConversionAssociativityMap;

        /// <summary>
        /// The engine's persistent key into its database for this entity.
        /// </summary>
        [Spec(Default = -1)]
        public int ModelId;

        /// <summary>
        /// The engine's persistent key into its database for this entity's prototype source.
        /// </summary>
        [Spec(Default = -1)]
        public int PrototypeId;

        /// <summary>
        /// The UnitSystem in which this model prototype is defined (custom code only)
        /// </summary>
        [Spec(Default = "", Exposure = ExposureLevel.Hidden)]
        public string PrototypeUnitSystem;

        /// <summary>
        /// Seeded with a new GUID in the constructor; the empty Default applies only where the spec
        /// default is used.
        /// </summary>
        [Spec(Default = "", Exposure = ExposureLevel.Hidden)]
        public string ModelHash;

        [Spec(Default = "", Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public string GeometryHash;

        /// <summary>
        /// Used for reset flow.
        /// On Reset All we shouldn't ask for new CAD connection and just reset the Model and features.
        /// </summary>
        [Spec(Default = false, Usage = SpecUsage.Internal)]
        public bool IsResetNotRequired;

        /// <summary>
        /// Used to reflect the Caeda button which is inverse of this.
        /// When disabled then the UI should not priovide an option to mesh is not a valid and supported scenario.
        /// </summary>
        [Spec(Default = false, Usage = SpecUsage.Internal)]
        public bool AllowMeshing;

        /// <summary>
        /// For each NDD DiscreteData dataobject store the BodyDataContainer containing its data,
        /// plus map the list of files (delete, add and unchanged) to be transferred.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> TransferFiles;

        /// <summary>
        /// For each NDD DiscreteData dataobject store the DataContainerReference,
        /// to map to the at correct PMDB DataContainer when transferring data
        /// </summary>
        [Spec(Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Internal)]
        public Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>>
            UnconsumedUpstreamDataForModelAssembly;

        #region Parameter ATD Data
        /// <summary>
        /// Whether the Parameterization Properties (tagged with IsParameterizable = true) need to be refreshed
        /// for when Parameter Manager is opened.
        /// </summary>
        public bool AttentionRequired = false;

        /// <summary>
        /// Saved and restored with the other parameter flags; false when missing from older saved
        /// data.
        /// </summary>
        public bool ParameterValueModified = false;

        /// <summary>
        /// Used to cache the property change event and trigger for parameter DOM update
        /// </summary>
        public bool IsModifiedDueToModelAssemblyPropertyChange = false;

        /// <summary>
        /// Restored with a false fallback, so project data saved without this key loads as
        /// unmodified.
        /// </summary>
        public bool IsModifiedDueToExternalModelPropertyChange = false;

        /// <summary>
        /// Not part of AugmentPersistedData, so this flag is not kept across a save and reload.
        /// </summary>
        public bool IsModifiedDueToDesignPointZeroOnlyDataChange = false;
        #endregion

        /// <summary>
        /// Specifies where the CAD is located: local or another project.
        /// </summary>
        public GeometryAttachType AttachType = GeometryAttachType.Unknown;

        /// <summary>
        /// Geometry FilePath will be updated on project open (called from project -> register ATD in Addins.Common).
        /// This is to avoid an issue where the UploadFile in MC which registers similarly would open project in order for UploadFile
        /// to save the file to project directory and re-connect it.
        /// By doing this on ATD register, just after project opens we can avoid UploadFile opening project, as there is no project in which to
        /// save file to project directory and reconnect so the MC UploadFile persists the locally stored remote filepath on call to OpenGeometry
        /// i.e. at Model Attach/MC reattach.
        /// </summary>
        public bool UpdateCADFilePathForProjectOpen = false;

        /// <summary>
        /// Checker for Enhanced Model Coupled Update flow. This will be set to true if 
        /// - The Enhanced Model Coupled Update Mode is <c>ON</c> and
        /// - Enhanced Transfer is enabled &amp; supports Model Coupled update
        /// Check <see cref="SimulationModelIntegration.IsEnhancedModelCoupledTransferSupportedUnder()"/>
        /// </summary>
        public bool IsProcessingEnhancedModelCoupledUpdate = false;

        #endregion

        #region Serialization and convert



        /// <summary>
        /// Augment the information that will be used for persisting this entity's data to disk.
        /// After this, the Dictionary will be serialized into, likely, XML-like data.
        /// </summary>
        /// <param name="dataPairs">The dictionary of persisted data to augment.</param>
        /// <param name="context">The current IProtectedContext.</param>
        public override void AugmentPersistedData(
            IDictionary<string, object> dataPairs,
            IProtectedContext context)
        {

                // A missing geometry is written as an empty string, not left out, because the
                // restore side reads the "File" key with no fallback.
                if (File != null)
                {
                    // The reference is saved as its project persistent id, since a live
                    // DataReference cannot be written to disk as is.
                    PersistentDataId dataId = context.Project.GetPersistentId(File);
                dataPairs.Add("File", dataId.Id);
                }
                else
                {
                // An empty id tells ProcessAugmentedPersistedData to leave File as it is.
                dataPairs.Add("File", "");
                }       

            dataPairs.Add("FilePath", FilePath);
            dataPairs.Add("AttentionRequired", AttentionRequired);
            dataPairs.Add("IsModifiedDueToModelAssemblyPropertyChange", IsModifiedDueToModelAssemblyPropertyChange);
            dataPairs.Add("IsModifiedDueToExternalModelPropertyChange", IsModifiedDueToExternalModelPropertyChange);
            dataPairs.Add("ParameterValueModified", ParameterValueModified);
            // Stored as an int so the enum goes through the dictionary serializer; ResumeProperty
            // reads it back with Unknown as the fallback.
            dataPairs.Add("AttachType", (int)AttachType);
           

            // The base call comes after this class's keys are added, so they are part of the data
            // the base persists.
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Restores this entity's data from the persisted data pairs.
        /// </summary>
        /// <param name="dataPairs">The dictionary of persisted data to augment.</param>
        /// <param name="context">The current IProtectedContext.</param>
        public override void ProcessAugmentedPersistedData(
            ReadOnlyDictionary<string, object> dataPairs,
            IProtectedContext context)
        {
            // "File", "FilePath" and "AttentionRequired" are read with plain indexers and casts,
            // so persisted data that lacks any of them throws here.
            string fileId = (string)dataPairs["File"];
            // An empty id means no geometry was attached at save time; File then keeps the null
            // set by the constructor.
            if (!string.IsNullOrEmpty(fileId))
            {
                PersistentDataId dataId = new PersistentDataId(fileId);
                File = context.Project.GetPersistedDataReference(dataId);
            }
            FilePath = (string)dataPairs["FilePath"];
            AttentionRequired = (bool)dataPairs["AttentionRequired"];

            // These flags are read through ResumeProperty with a false default, so data saved
            // without them still loads.
            ParameterValueModified = DataModelHelper.ResumeProperty<bool>(dataPairs, "ParameterValueModified", false);
            IsModifiedDueToModelAssemblyPropertyChange = DataModelHelper.ResumeProperty<bool>(dataPairs, "IsModifiedDueToModelAssemblyPropertyChange", false);
            IsModifiedDueToExternalModelPropertyChange = DataModelHelper.ResumeProperty<bool>(dataPairs, "IsModifiedDueToExternalModelPropertyChange", false);
            // Unknown is the fallback when AttachType was not saved, the same value the
            // constructor sets.
            AttachType = DataModelHelper.ResumeProperty<GeometryAttachType>(dataPairs, "AttachType", GeometryAttachType.Unknown);

            // The base restore runs last, after this class's own keys have been read back.
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }

        #endregion
    }
}
