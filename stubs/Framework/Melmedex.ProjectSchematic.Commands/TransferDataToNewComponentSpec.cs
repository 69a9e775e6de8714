// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>A cell whose data a new system's cell (of the given template cell) takes as input.</summary>
    public partial class TransferDataToNewComponentSpec
    {
        public TransferDataToNewComponentSpec(DataReference sourceComponent, DataReference targetComponentTemplate)
        {
            SourceComponent = sourceComponent;
            TargetComponentTemplate = targetComponentTemplate;
        }

        public DataReference SourceComponent { get; private set; }
        public DataReference TargetComponentTemplate { get; private set; }
    }
}
