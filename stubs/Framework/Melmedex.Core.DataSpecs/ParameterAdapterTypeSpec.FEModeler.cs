// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class ParameterAdapterTypeSpec
    {
        /// <summary>A further property of the parameters made from this spec.</summary>
        public void DefineAdapterProperty(string name, DataSpec spec)
        {
            AddMember(name, spec);
        }
    }
}
