// Stand-in of the structural editor's automation object model (see README): plain types with only the members 096/097 call,
// over the in-memory model that the example host builds.

namespace Melmedex.ACT.Automation.Mechanical
{
}
