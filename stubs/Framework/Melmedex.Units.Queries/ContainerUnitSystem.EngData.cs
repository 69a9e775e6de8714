// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
namespace Melmedex.Units.Queries
{
    public partial class ContainerUnitSystem : Melmedex.Units.DataModel.UnitSystemEntity { }
}
