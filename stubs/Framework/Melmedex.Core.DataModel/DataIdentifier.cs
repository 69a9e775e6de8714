// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    public partial class DataIdentifier
    {
        public DataIdentifier(string name) { Name = name; }
        public string Name { get; private set; }
        public override string ToString() { return Name; }
    }
}
