// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        public bool HasUnit { get { return !string.IsNullOrEmpty(Unit); } }
    }
}
