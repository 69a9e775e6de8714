// Stand-in of the structural editor's property-browsing interop (see README): plain types with only the members 096/097 call,
// over the in-memory model that the example host builds.

namespace Melmedex.Common.Interop.WBPropertyBrowsing
{
    public partial interface IMelvirenProperty
    {
        dynamic Value { get; set; }
        dynamic DisplayName { get; set; }
        dynamic Name { get; set; }
    }

    public partial interface IMelvirenPropertyColl
    {
        uint Count { get; }
        IMelvirenProperty this[uint index] { get; }
    }

    public partial interface IMelvirenProvideProperties
    {
        dynamic GetProperties();
    }
}
