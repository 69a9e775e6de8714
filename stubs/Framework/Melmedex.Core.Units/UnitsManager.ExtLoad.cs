// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        /// <summary>The unit system the user works in: the stand-in's user works in SI.</summary>
        public static string GetUserUnitSystem() { return "SI"; }
    }
}
