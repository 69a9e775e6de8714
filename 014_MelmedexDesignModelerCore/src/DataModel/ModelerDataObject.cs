/*
 * Declares the "Modeler" data entity, a GeometryDataObject whose specs add an attach type, a
 * caption and an internal geometry hash. Its constructor turns on the inherited modeler mode and
 * seeds all three fields.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignModeler.Core.DataModel
{
    /// <summary>
    /// Modeler Data Object
    /// </summary>
    [DataEntity("Modeler",
        MemberApplicabilityHandler = typeof(GeometryDataObjectMemberApplicabilityHandler),
        IsParameterizable = false, Exposure = ExposureLevel.User,
        JournalVariableName = "geometryProperties")]
    public class ModelerDataObject : GeometryDataObject
    {

        /// <summary>
        /// Attach Type
        /// </summary>
        [Spec(Default = 2)]
        public int AttachType;

        /// <summary>
        /// Caption
        /// </summary>
        [Spec(Label = "ID_Spec_Model_Caption", Default = "Modeler")]
        public string Caption;

        /// <summary>
        /// Geometry Hash
        /// </summary>
        [Spec(Default = "", Exposure = ExposureLevel.Internal, Usage = SpecUsage.Mandatory)]
        public string GeometryHash;

        /// <summary>
        /// Modeler Data Object Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="container"></param>
        public ModelerDataObject(string name, DataObjectContainer container) : base(name, container)
        {
            IsModelerModeEnabled = true;
            // Seeds the hash with the object's inherited Guid instead of the empty spec default,
            // so a new object starts with a non-empty hash.
            GeometryHash = Guid;
            Caption = "Modeler";
            // Zero here differs from the spec's Default of 2.
            AttachType = 0;
        }
    }
}
