using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Preference.Queries;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Class for adding model properties objects.
    /// </summary>
    [DataEntity("MeshProperties", ContainerTypes = "Melmedex.Meshing.Core.Addin:SimulationModel",
        Exposure = ExposureLevel.None, Usage = SpecUsage.System)]
    public sealed class MeshProperties : DataObject, IResettable
    {
        /// <summary>
        /// Name of the preference for saving mesh data in a separate file
        /// </summary>
        private const string SaveMeshFileInSeparateFilePreference = "Meshing_SaveMeshDataInSeparateFile";

        /// <summary>
        /// Initialize this object.
        /// </summary>
        /// <param name="name">Name of this object</param>
        /// <param name="container">Owning container.</param>
        public MeshProperties(string name, DataObjectContainer container)
            : base(name, container)
        {
            // The starting value comes from the user preference, not from the Spec Default of
            // false, so a new model follows the preference.
            SetProperty("saveMeshFileInSeparateFile", GetSaveMeshFileInSeparateFilePreferenceValue());
        }      

        /// <summary>
        /// The save mesh file in seperate file property
        /// </summary>
        [Spec(Label = "Save Mesh Data In Separate File",
            Group = "Mesh",
            IsParameterizable = false,
            Default = false,
            Exposure = ExposureLevel.None)]
        public bool saveMeshFileInSeparateFile;

        /// <summary>
        /// Reset this object.
        /// </summary>
        public void Reset()
        {
               // A reset reads the preference again, so it takes whatever the preference is now
               // and not the value from when the object was built.
               SetProperty("saveMeshFileInSeparateFile", GetSaveMeshFileInSeparateFilePreferenceValue());
        }

        /// <summary>
        /// Fetches the preference value for saving mesh file data in separate data file
        /// This property is added to model level 
        /// The preference is used during initialization of the model level property
        /// </summary>
        public static bool GetSaveMeshFileInSeparateFilePreferenceValue()
        {
           // This blocks until the query finishes. The preference is looked up by the name held in
           // SaveMeshFileInSeparateFilePreference.
           var savedMeshInSeparateFile = 
                GetPreferenceValueQuery.InvokeAndWait(CurrentContext.AsQueryContext, SaveMeshFileInSeparateFilePreference);
            // A direct cast, so a null or non-bool preference value throws here.
            return (bool)savedMeshInSeparateFile;
        }
    }
}
