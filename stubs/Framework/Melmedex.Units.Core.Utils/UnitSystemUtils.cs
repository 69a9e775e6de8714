// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Units;

namespace Melmedex.Units.Core.Utils
{
    public static partial class UnitSystemUtils
    {
        /// <summary>The names of the defined unit systems, and their labels (the names here).</summary>
        public static void GetDefinedUnitSystemNames(out List<string> names, out List<string> labels)
        {
            names = UnitsManager.GetUnitSystemNames().ToList();
            labels = new List<string>(names);
        }
    }
}
