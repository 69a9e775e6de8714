// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>A transfer from a component a new system makes to an existing component (the other way round from TransferDataToNewComponentSpec).</summary>
    public class TransferDataFromNewComponentSpec
    {
        public TransferDataFromNewComponentSpec(DataReference sourceComponentTemplate, DataReference targetComponent)
        {
            SourceComponentTemplate = sourceComponentTemplate;
            TargetComponent = targetComponent;
        }

        public DataReference SourceComponentTemplate { get; private set; }
        public DataReference TargetComponent { get; private set; }
    }
}
