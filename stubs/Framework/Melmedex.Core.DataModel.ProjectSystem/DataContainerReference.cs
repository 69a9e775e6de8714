// Stand-in of the host framework: names one data container of the project.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class DataContainerReference
    {
        public DataContainerReference(string name) { Name = name; }

        public string Name { get; }

        public override string ToString() { return Name; }
    }
}
