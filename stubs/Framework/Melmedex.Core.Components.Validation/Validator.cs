// Stand-in of the host framework's licence validator (see README): no licence server is here, so
// it grants no capability.
namespace Melmedex.Core.Components.Validation
{
    public static partial class Validator
    {
        public static bool Check(int capability)
        {
            return false;
        }
    }
}
