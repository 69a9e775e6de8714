// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class OptionSpec : DataSpec
    {
    }

    public partial class DataSpec
    {
        protected DataSpec()
        {
            Properties = new System.Collections.Generic.Dictionary<string, object>();
        }
    }
}
