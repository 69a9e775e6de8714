// Stand-in of the host's interop type (not in the code base); written from its callers. The GUI (031) names it
// Melmedex.EngineeringData.Core.EnumState; the state checks (025, 039) see it through that namespace. A state the
// checks find nothing wrong with is the one the GUI calls complete and up to date.
namespace Melmedex.EngineeringData.Core
{
    public enum EnumState { OK, Intact, Warning, UpdateRequired, Complete = OK, CS_UPTODATE = OK }
}
