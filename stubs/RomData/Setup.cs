// Stand-in of the ROM data library Melmedex.Rom.Data (see README), written from part 017's calls: a ROM setup
// is read from its fields file in the form stubs/RomApi reads (fields.txt: one field a line, tab-separated: id,
// caption, quantity, unit, mesh support size, snapshot file, then the captions of its components).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Rom.Data
{
    /// <summary>The name of a setup's item.</summary>
    public class Identifier
    {
        public Identifier(string id) { Id = id; }

        public string Id { get; private set; }
    }

    /// <summary>A component of a result field.</summary>
    public class Component
    {
        public Component(string id) { Identifier = new Identifier(id); }

        public Identifier Identifier { get; private set; }
    }

    /// <summary>A result field of the ROM and its components.</summary>
    public class Result
    {
        public Result(string id, IEnumerable<string> components)
        {
            Identifier = new Identifier(id);
            Components = components.Select(c => new Component(c)).ToList();
        }

        public Identifier Identifier { get; private set; }

        public List<Component> Components { get; private set; }
    }

    /// <summary>The setup of a ROM: its result fields.</summary>
    public class Setup
    {
        public Setup() { Results = new List<Result>(); }

        public List<Result> Results { get; private set; }

        /// <summary>Reads the fields of the setup file; a line of fewer than seven cells names no field.</summary>
        public void LoadSetupConfiguration(string path)
        {
            Results.Clear();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] cells = line.Split('\t');
                if (cells.Length > 6) Results.Add(new Result(cells[0], cells.Skip(6)));
            }
        }
    }
}
