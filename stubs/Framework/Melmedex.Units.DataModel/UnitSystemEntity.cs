// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
namespace Melmedex.Units.DataModel
{
    /// <summary>The unit system entity a container uses.</summary>
    public partial interface UnitSystemEntity
    {
        string UnitSystemName { get; }
    }
}
