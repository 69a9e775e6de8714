// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>A property of the spec (QuantityName, Usage, ...); null where it has none.</summary>
        public object GetProperty(string name)
        {
            object value;
            return Properties.TryGetValue(name, out value) ? value : null;
        }
    }
}
