// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    /// <summary>A system template as the project lists it, by name, in its static "Schematic" container.</summary>
    [DataEntity("Template")]
    public partial class TemplateEntity : DataObject
    {
        public TemplateEntity(string name, DataObjectContainer container) : base(name, container) { }
    }
}
