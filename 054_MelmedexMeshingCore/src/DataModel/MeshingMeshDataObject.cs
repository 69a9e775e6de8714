using System;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using System.Collections.Generic;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Persistence;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Locale;
using Melmedex.Meshing.Core.Commands;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Object representing the Meshing Mesh data that can be sent by the Project Schematic.
    /// </summary>
    [DataEntity("MeshingMesh", Exposure = ExposureLevel.Internal, DeprecatedAlias = "SimulationMesh")]
    public class MeshingMeshDataObject : GeneratedMeshDataObject, IResettable
    {
        /// <summary>
        /// Initialize this object.
        /// </summary>
        public MeshingMeshDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // MeshId of -1 and ImportedMeshFile of null mean "no mesh yet". Reset restores the
            // same values, and the Spec default for MeshId is also -1.
            Caption = "Mesh";
            MeshId = -1;
            ImportedMeshFile = null;
            AttentionRequired = false;
        }

        #region Resetable
        /// <summary>
        /// This reset also clears ImportedMeshFileType to Unknown, which the constructor leaves at
        /// the enum's default value. Caption is not touched.
        /// </summary>
        void IResettable.Reset()
        {
            MeshId = -1;
            ImportedMeshFile = null;
            ImportedMeshFileType = Commands.MeshFileType.Unknown;
            AttentionRequired = false;
        }
        #endregion

        #region Persistence Implementation

        /// <summary>
        /// Called when this object is about to be persisted.  Augment the data to be persisted.
        /// </summary>
        /// <param name="dataPairs">The pairs of key and value to be persisted.  This can be appended to.</param>
        /// <param name="context">The command context</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // AttentionRequired Indicator. 
            dataPairs.Add("AttentionRequired", AttentionRequired);

            // ImportedMeshFile data reference
            if (ImportedMeshFile != null)
            {
                // A live reference is stored as its persistent id string.
                // ProcessAugmentedPersistedData turns that string back into a reference. When no
                // file is set, the key is left out entirely.
                string sRef = context.Project.GetPersistentId(ImportedMeshFile).ToString();
                dataPairs.Add("ImportedMeshFile", sRef);
            }

            // ImportedMeshFileType
            dataPairs.Add("ImportedMeshFileType", (int)ImportedMeshFileType);

            // The base adds the "transferDataMap" entry after the entries above, into the same
            // dictionary.
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Continue loading persisted data.  Note: Call base class first.
        /// </summary>
        /// <param name="dataPairs">The dictionary of key value pairs that were persisted.</param>
        /// <param name="context">Context for command execution.</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs,
            IProtectedContext context)
        {
            // AttentionRequired indicator.
            AttentionRequired = (bool)dataPairs["AttentionRequired"];

            // ImportedMeshFile data reference
            try
            {
                // The key is absent when no file was imported, which leaves ImportedMeshFile null.
                // An id with no matching data is reported to the user instead of stopping the
                // load.
                if (dataPairs.ContainsKey("ImportedMeshFile"))
                {
                    string sRef = dataPairs["ImportedMeshFile"] as string;
                    ImportedMeshFile = context.Project.GetPersistedDataReference(
                        new PersistentDataId(sRef));
                }
            }
            catch (PersistentDataNotFoundException)
            {
                // After this error ImportedMeshFile keeps whatever value it had before loading.
                ErrorHelper.PublishErrorMessage(Message.Format(
                    "Unable to load the persisted Import Mesh file."));
            }

            // ImportedMeshFileType
            if (dataPairs.ContainsKey("ImportedMeshFileType"))
            {
                // The value was stored as an int. Files that lack this key keep the current
                // ImportedMeshFileType.
                ImportedMeshFileType = (MeshFileType)dataPairs["ImportedMeshFileType"];
            }

            // The base is called last here, even though the doc comment says to call it first.
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }
        #endregion Persistence Implementation

        /// <summary>
        /// The Default here matches the "Mesh" value the constructor sets.
        /// </summary>
        [Spec(Label = "ID_Spec_Mesh_Caption", Default = "Mesh")]
        public string Caption;

        /// <summary>
        /// The Default of -1 matches both the constructor and Reset.
        /// </summary>
        [Spec(Default = -1)]
        public int MeshId;

        public DataReference ImportedMeshFile;

        public MeshFileType ImportedMeshFileType;

        public bool AttentionRequired;
    }

}
