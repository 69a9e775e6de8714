// Stand-in of the host framework (see README): the parts of an entity's name, written from part 017's calls.
namespace Melmedex.Core.DataModel
{
    public partial class DataIdentifier
    {
        /// <summary>The name the entity was given; its container adds ":2", ":3", ... when the name is taken.</summary>
        public string BaseName { get { int i = Name.IndexOf(':'); return i < 0 ? Name : Name.Substring(0, i); } }
    }
}
