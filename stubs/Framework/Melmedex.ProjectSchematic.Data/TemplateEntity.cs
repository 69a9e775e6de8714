// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.ProjectSchematic.Data
{
    /// <summary>A system template as the schematic lists it (named as the template) in its static container.</summary>
    [DataEntity("Template")]
    public partial class TemplateEntity : DataObject
    {
        public TemplateEntity(string name, DataObjectContainer container) : base(name, container) { }
    }
}
