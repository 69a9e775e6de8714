// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class EnumSpec<T>
    {
        /// <summary>The members offered (their names); null offers every member of T.</summary>
        public string[] Options { get; set; }
    }
}
