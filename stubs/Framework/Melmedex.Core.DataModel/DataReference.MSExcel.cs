// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        /// <summary>Two references are equal when they name the same entity of the same container.</summary>
        public static bool operator ==(DataReference left, DataReference right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(DataReference left, DataReference right) { return !(left == right); }
    }
}
