// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        /// <summary>What the container added to the entity's base name (":2"), empty for the first entity of that name.</summary>
        public string NameQualifier { get { int i = Name.IndexOf(':'); return i < 0 ? "" : Name.Substring(i); } }
    }
}
