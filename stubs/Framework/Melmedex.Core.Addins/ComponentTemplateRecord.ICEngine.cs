// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        public bool IsDeletable { get; private set; }

        public ComponentTemplateRecord SetIsDeletable(bool value) { IsDeletable = value; return this; }
    }
}
