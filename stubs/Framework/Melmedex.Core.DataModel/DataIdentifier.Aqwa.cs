// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    /// <summary>Identifiers are equal where they name the same object: by their container's name and their name.</summary>
    public partial class DataIdentifier
    {
        public override bool Equals(object obj)
        {
            DataIdentifier other = obj as DataIdentifier;
            return other != null && other.Name == Name && other.ContainerName == ContainerName;
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }

        public static bool operator ==(DataIdentifier a, DataIdentifier b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(DataIdentifier a, DataIdentifier b)
        {
            return !(a == b);
        }
    }
}
