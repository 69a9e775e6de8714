// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class DataIdentifier
    {
        public static DataIdentifier Parse(string text) { return new DataIdentifier(text); }
    }
}
