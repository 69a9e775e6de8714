/*
 * Defines the model-level data entity. It holds a caption, a source file path, references to
 * model, mesh and EDA files, ids, a per-instance hash and several modification flags. The
 * constructor seeds GeometryHash from ModelHash. The two persistence overrides work as a pair:
 * AugmentPersistedData writes a subset of fields into a key/value bag, and
 * ProcessAugmentedPersistedData reads the same keys back, so a key renamed in one must change in
 * the other.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;

using static Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper;

#endregion

namespace Melmedex.Meshing.Core.DataModel
{
    [DataEntity("MechanicalModel", Exposure = ExposureLevel.Dormant, DeprecatedAlias = "SimulationModel")]
    public class ModelLevelDataObject : DataObject
    {
        [Spec(Label = "ID_Spec_Model_Caption", Default = "Model")]
        public string Caption = "Model";
        public string FilePath = "";
        [Spec(Usage = SpecUsage.System, Exposure = ExposureLevel.Locked, Default = null)]
        public DataReference File = null;
        [Spec(Usage = SpecUsage.System, Exposure = ExposureLevel.Locked, Default = null)]
        public DataReference MeshFile = null;
        [Spec(Usage = SpecUsage.System, Exposure = ExposureLevel.Locked, Default = null)]
        public DataReference EdaFile = null;
        [Spec(Default = -1)]
        public int ModelId = -1;
        [Spec(Default = -1)]
        public int PrototypeId = -1;
        [Spec(Exposure = ExposureLevel.Locked, Default = "")]
        public string ModelHash = System.Guid.NewGuid().ToString();
        [Spec(Exposure = ExposureLevel.Locked, Usage = SpecUsage.System, Default = false)]
        public bool IsResetNotRequired = false;
        public bool AttentionRequired = false;
        public bool ParameterValueModified = false;
        public bool IsModifiedDueToModelAssemblyPropertyChange = false;
        public bool IsModifiedDueToDesignPointZeroOnlyDataChange = false;
        public GeometryAttachType AttachType = GeometryAttachType.Unknown;
        public bool UpdateCADFilePathForProjectOpen = false;
        [Spec(Exposure = ExposureLevel.Locked, Usage = SpecUsage.System, Default = "")]
        public string GeometryHash;

        public ModelLevelDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
            // Field initializers run before this body, so ModelHash already holds its GUID and
            // GeometryHash starts out equal to it.
            GeometryHash = ModelHash;
        }

        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The data reference is stored as the project's persistent id string. An empty string
            // stands for no file, so the File key is written in both cases.
            if (File != null)
            {
                var refID = context.Project.GetPersistentId(File);
                dataPairs.Add(nameof(File), refID.Id);
            }
            else
            {
                dataPairs.Add(nameof(File), "");
            }

            dataPairs.Add(nameof(FilePath), FilePath);
            dataPairs.Add(nameof(AttentionRequired), AttentionRequired);
            dataPairs.Add(nameof(ParameterValueModified),ParameterValueModified);
            dataPairs.Add(nameof(IsModifiedDueToModelAssemblyPropertyChange), IsModifiedDueToModelAssemblyPropertyChange);
            // The enum is stored as its integer value and turned back into GeometryAttachType on
            // load.
            dataPairs.Add(nameof(AttachType), (int)AttachType);
            base.AugmentPersistedData(dataPairs, context);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // File, FilePath and AttentionRequired are read by direct indexing and cast, so saved
            // data is expected to contain these keys. An empty id leaves File as it was, which is
            // null on a fresh object.
            var fileId = (string)dataPairs[nameof(File)];
            if (!string.IsNullOrEmpty(fileId))
            {
                var id = new PersistentDataId(fileId);
                File = context.Project.GetPersistedDataReference(id);
            }

            FilePath = (string)dataPairs[nameof(FilePath)];
            AttentionRequired = (bool)dataPairs[nameof(AttentionRequired)];
            // These fields are read through ResumeProperty with an explicit default: false for the
            // flags and Unknown for AttachType.
            ParameterValueModified = ResumeProperty(dataPairs, nameof(ParameterValueModified), false);
            IsModifiedDueToModelAssemblyPropertyChange = ResumeProperty(dataPairs, nameof(IsModifiedDueToModelAssemblyPropertyChange), false);
            AttachType = ResumeProperty(dataPairs, nameof(AttachType), GeometryAttachType.Unknown);
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }
    }
}
