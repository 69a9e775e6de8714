/*
 * Declares an internal data entity that groups three mapping settings: a control and a weighing,
 * each with a declared default, and a profile marked read-only in its spec but settable from code.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    /// <summary>
    /// Entity to create mapping control schema. 
    /// </summary>
    [DataEntity("MappingSettings", Exposure = ExposureLevel.Internal)]
    public class MappingSettingsEntity : DataObject
    {
        /// <summary>
        /// Backing store for Profile; with no Spec default declared, it starts at the CLR default
        /// for its type.
        /// </summary>
        MappingProfile mappingProfile;

        public MappingSettingsEntity(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        [Spec(Label = "Mapping Control", Group = "Mapping Settings", Default = MappingControl.ProgramControlled)]
        public MappingControl Control
        {
            get;
            set;
        }
        /// <summary>
        /// ReadOnly limits spec access only; the C# setter stays public, so code can still assign
        /// the profile.
        /// </summary>
        [Spec(Label = "Mapping Profile", Group = "Mapping Settings", Access = SpecAccess.ReadOnly)]
        public MappingProfile Profile
        {
            get { return mappingProfile; }
            set { mappingProfile = value; }
        }
        [Spec(Label = "Weighing", Group = "Mapping Settings", Default = MappingWeighing.RadialBasisFunction)]
        public MappingWeighing Weighing
        {
            get;
            set;
        }
    }
}
