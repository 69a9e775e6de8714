// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    /// <summary>A data object's entity type and name within its container.</summary>
    public partial class TypeNamePair
    {
        public TypeNamePair(string type, string name)
        {
            Type = type;
            Name = name;
        }

        public string Type { get; private set; }
        public string Name { get; private set; }
    }
}
