// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class EnumSpec<T>
    {
        /// <summary>The members offered (their names); null offers every member of T.</summary>
        public string[] Options { get; set; }

        /// <summary>The labels shown for the options, in the same order.</summary>
        public string[] OptionLabels { get; set; }
    }
}
