using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;
using System.Collections.Generic;


namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Simulation mesh data object.
    /// </summary>
    [DataEntity("MechanicalMesh", Exposure = ExposureLevel.Hidden, DeprecatedAlias = "SimulationMesh")]
    public class SimulationMeshDataObject : GeneratedMeshDataObject, Melmedex.Addins.Infrastructure.Interfaces.IResettable
    {
        [Spec(Label = "ID_Spec_Mesh_Caption", Default = "Mesh")]
        public string Caption;

        /// <summary>
        /// -1 means there is no mesh id; the spec default and the constructor agree on it.
        /// </summary>
        [Spec(Default = -1)]
        public int MeshId;

        public bool AttentionRequired;

        /// <summary>
        /// Constructor for SimulationObject.
        /// </summary>
        /// <param name="name">Name of the data object.</param>
        /// <param name="owningContainer">Container that owns this object.</param>
        public SimulationMeshDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
            Caption = "Mesh";
            MeshId = -1;
            AttentionRequired = false;
        }

        /// <summary>
        /// Explicit re-implementation replaces the empty base Reset when called through
        /// IResettable.
        /// </summary>
        void Addins.Infrastructure.Interfaces.IResettable.Reset()
        {
            // Mesh Id is used to identify the result when transferring retained mesh, set it to -1 as "No Mesh id" to remove the obsolete transferred mesh result.
            MeshId = -1;
            AttentionRequired = false;
        }

        /// <summary>
        /// Serializes contents of this object.
        /// </summary>
        /// <param name="dataPairs"></param>
        /// <param name="context"></param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The flag is written under this key, which must match the one the deserializer reads.
            dataPairs.Add("AttentionRequired", AttentionRequired);
            base.AugmentPersistedData(dataPairs, context);
        }

        /// <summary>
        /// Deserializes contents of this object.
        /// </summary>
        /// <param name="dataPairs"></param>
        /// <param name="context"></param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // The unboxing cast throws if the key is missing or not a bool.
            AttentionRequired = (bool)dataPairs["AttentionRequired"];
            base.ProcessAugmentedPersistedData(dataPairs, context);
        }
    }

    /// <summary>
	/// Mechanical Mesh properties data object.
	/// </summary>
    [DataEntity("SimulationMeshProperties", ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationModel", Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Project)]
    public sealed class SimulationMeshProperties : DataObject, Addins.Infrastructure.Interfaces.IResettable
    {
        private const string SaveMeshFileInSeparateFilePreference = "Mechanical_SaveMeshDataInSeparateFile";

        [Spec(Label = "Save Mesh Data In Separate File", Group="Mesh", IsParameterizable=false, Default = false, Exposure = ExposureLevel.Hidden)]
        public bool saveMeshFileInSeparateFile;

        /// <summary>
        /// Mechanical Mesh Properties data constructor.
        /// </summary>
        /// <param name="name">Name of the data object.</param>
        /// <param name="container">Container that owns this object.</param>
        public SimulationMeshProperties(string name, DataObjectContainer container)
          : base(name, container)
        {
            // The initial value comes from the user preference, not from the Spec default of
            // false; Reset reapplies the same preference.
            this.SetProperty("saveMeshFileInSeparateFile", GetSaveMeshFileInSeparateFilePreferenceValue());
        }

        /// <summary>
        /// Reset the properties.
        /// </summary>
        public void Reset()
        {
            this.SetProperty("saveMeshFileInSeparateFile", GetSaveMeshFileInSeparateFilePreferenceValue());
        }

        /// <summary>
        /// Returns a boolean value indicating whether the mesh file should be saved in a separate file path rather & name than saving it within the Simulation directory inside a workbench project.
        /// </summary>
        public static bool GetSaveMeshFileInSeparateFilePreferenceValue()
        {
            // The cast assumes the preference value is a bool; other types throw
            // InvalidCastException.
            return (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsQueryContext, SaveMeshFileInSeparateFilePreference);
        }
    }
}
