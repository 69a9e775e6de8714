// Stand-in of the host framework: names one data entity inside a data container.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel
{
    public partial class DataReference
    {
        public DataReference(DataContainerReference container, string name)
        {
            Container = container;
            Name = name;
        }

        public DataContainerReference Container { get; }

        public string Name { get; }

        public override string ToString() { return Container + "/" + Name; }
    }
}
