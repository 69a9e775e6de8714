// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031),
// which tell the Engineering Data entities by these type names.
namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The entity type of a material.</summary>
    public static class MaterialType
    {
        public const string MATERIAL = DataModel.MaterialDataObject.EntityType;
    }

    /// <summary>The entity type of a load.</summary>
    public static class LoadType
    {
        public const string LOAD = "Load";
    }

    /// <summary>The entity type of a beam section.</summary>
    public static class BeamSectionType
    {
        public const string BEAM_SECTION = "BeamSection";
    }
}
