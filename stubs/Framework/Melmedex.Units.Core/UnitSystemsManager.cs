// Stand-in of the host framework's user unit systems (see README), written from its callers: user unit
// systems registered with CreateUnitSystem are listed by GetUnitSystemNames.
using System.Collections.Generic;

namespace Melmedex.Units.Core
{
    public static partial class UnitSystemsManager
    {
        private static readonly List<string> _userSystems = new List<string>();

        public static void GetUnitSystemNames(ref List<string> userUnitSystemNames, ref List<string> otherNames)
        {
            lock (_userSystems)
                userUnitSystemNames = new List<string>(_userSystems);
            otherNames = otherNames ?? new List<string>();
        }

        public static void CreateUnitSystem(string name)
        {
            lock (_userSystems)
                if (!_userSystems.Contains(name))
                    _userSystems.Add(name);
        }
    }
}
