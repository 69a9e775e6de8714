// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class PersistentDataId
    {
        /// <summary>The id as text, from which a new PersistentDataId(text) finds the object again (017 keeps it so).</summary>
        public override string ToString()
        {
            return Id;
        }
    }
}
