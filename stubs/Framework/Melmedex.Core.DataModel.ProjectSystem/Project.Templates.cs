// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The system templates as entities (see GetAllVisibleTemplatesQuery).</summary>
        public DataObjectContainer TemplateEntities { get; set; } = new DataObjectContainer("SystemTemplates");
    }
}
