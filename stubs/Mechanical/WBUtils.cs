// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
namespace Melmedex.Common.Interop.WBUtils
{
    public partial interface IWBUnitSystem
    {
        dynamic ConvertTo(object a0, object a1, object a2);
        dynamic Type { get; set; }
    }
}
