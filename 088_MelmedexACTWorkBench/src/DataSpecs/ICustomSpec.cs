/*
 * Declares one method through which an implementer is bound to a SimProperty.
 */
using Melmedex.ACT.Core.SimData;
namespace Melmedex.ACT.WorkBench.DataSpecs
{
    public interface ICustomSpec
    {
        void BindToProperty(SimProperty property);
    }
}
