// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melviren.ProjectSchematic
{
    /// <summary>A file a schematic workflow's task reads or writes: its name and identifier.</summary>
    public partial class File
    {
        public File(string name, string id)
        {
            Name = name;
            Id = id;
        }

        public string Name { get; private set; }
        public string Id { get; private set; }
    }
}
