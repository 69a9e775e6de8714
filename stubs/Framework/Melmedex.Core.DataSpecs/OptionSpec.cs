// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of a property chosen from options: the options, their labels and the default choice.</summary>
    public partial class OptionSpec
    {
        public string Label { get; set; }
        public string[] Options { get; set; }
        public string[] OptionLabels { get; set; }
        public string[] Default { get; set; }
    }

    /// <summary>The spec of one member of an entity type as the views show it.</summary>
    public partial class DataSpec
    {
        public DataSpec(string name) { Name = name; }

        public string Name { get; private set; }
        public string Label { get; set; }
        public ExposureLevel Exposure { get; set; }
    }
}
