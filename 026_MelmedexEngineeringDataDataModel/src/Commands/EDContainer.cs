// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>An Engineering Data container: the data objects of its materials and the library that holds them.</summary>
    public partial class EDContainer : DataObjectContainer
    {
        public EDContainer(string type) : base(type)
        {
            Library = new Melmedex.EngineeringData.Library();
        }

        public ILibrary Library { get; private set; }
    }
}
