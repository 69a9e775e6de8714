// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class OptionSpec
    {
        /// <summary>More than one option may be chosen.</summary>
        public bool IsMultiSelect { get; set; }
    }

    /// <summary>The spec of a colour (red, green, blue) a cell edits.</summary>
    public partial class RgbColorSpec : DataSpec
    {
        public RgbColorSpec() : base(typeof(Melmedex.Utilities.Color)) { }
    }
}
