/*
 * Declares the user-supplied input mesh entity: an InputMeshObject registered as FEMUserInputMesh,
 * whose visible members come from UserInputMeshObjectMemberApplicabilityHandler.
 */
using Melmedex.Common.Interop;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Utilities;

namespace Melmedex.FEModeler.Core.DataModel
{
    [DataEntity("FEMUserInputMesh", Exposure = ExposureLevel.AllInternal,
                 MemberApplicabilityHandler = typeof(UserInputMeshObjectMemberApplicabilityHandler))]
    /// <summary>
    ///  Wrapper class for inputmesh objects
    /// </summary>
    public class UserInputMeshObject : InputMeshObject
    {
        /// <summary>
        /// Adds no state of its own; all construction is left to InputMeshObject.
        /// </summary>
        public UserInputMeshObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {

        }


    }


}
