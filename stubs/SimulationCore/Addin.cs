// Stand-in of the simulation add-in (part 063, not built) for the add-ins that call it: only the
// templates registry of its systems (SystemHandler), in which add-ins register system templates.
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;

namespace Melmedex.Simulation.Core
{
    public static class Addin
    {
        public static TemplatesData SystemHandler { get; } = new TemplatesData();
    }
}
