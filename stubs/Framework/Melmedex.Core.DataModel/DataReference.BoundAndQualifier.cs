// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        /// <summary>Whether the reference resolves to a data object of the session's project (as IsAlive).</summary>
        public bool IsBound
        {
            get { return IsAlive; }
        }

        /// <summary>What tells the object apart from the others of its base name (its identifier's).</summary>
        public string NameQualifier
        {
            get { return DataIdentifier.NameQualifier; }
        }
    }
}
