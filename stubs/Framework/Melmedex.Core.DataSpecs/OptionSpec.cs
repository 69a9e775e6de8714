// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>A member holding one of a list of options (its value is a one-element array).</summary>
    public partial class OptionSpec : DataSpec
    {
        public OptionSpec() : base(typeof(string[])) { }
        public string[] Options { get; set; }
        public string[] OptionLabels { get; set; }
    }
}
