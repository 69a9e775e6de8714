/*
 * Pairs a file name with an id, which the one-argument constructor leaves empty.
 */
namespace Melmedex.ACT.WorkBench.Schematic
{
    public class File
    {
        public File(string name) : this(name, "") { }

        public File(string name, string id)
        {
            Name = name;
            Id = id;
        }

        public string Name { get; set; }

        public string Id { get; set; }
    }

}
