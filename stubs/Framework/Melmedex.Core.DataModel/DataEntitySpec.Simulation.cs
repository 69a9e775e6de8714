// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class DataEntitySpec
    {
        /// <summary>An older type name the entities of the spec were saved under.</summary>
        public string DeprecatedAlias { get; set; }

        public bool HasMember(string name)
        {
            return Members.ContainsKey(name);
        }
    }
}
