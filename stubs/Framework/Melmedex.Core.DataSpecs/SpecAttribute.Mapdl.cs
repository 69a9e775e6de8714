// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        public string Label { get; set; }
        public object Default { get; set; }
        public string Group { get; set; }
        public object Min { get; set; }
        public string[] OptionLabels { get; set; }
    }
}
