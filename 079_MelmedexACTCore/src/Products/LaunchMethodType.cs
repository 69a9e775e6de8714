/*
 * Lists the ways a product is launched: locally or through RSM.
 */
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.Products
{
    public enum LaunchMethodType
    {
        [UInt64Value(0)]
        [Caption(Name = "Local")]
        Local,
        [UInt64Value(1)]
        [Caption(Name = "RSM")]
        RSM,
    };
}
