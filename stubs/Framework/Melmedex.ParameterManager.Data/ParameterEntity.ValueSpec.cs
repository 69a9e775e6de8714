// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    public partial class ParameterEntity
    {
        /// <summary>The spec of the parameter's value: that of the entity property it stands for (text where it has none).</summary>
        [Spec]
        public DataSpec ValueSpec
        {
            get
            {
                if (Entity != null)
                {
                    var data = Melmedex.Core.Framework.Session.Current.Project.GetDataObject(Entity);
                    DataSpec member = data.TypeSpec.MemberSpecOf(Property);
                    if (member != null) return member;
                }
                return new StringSpec();
            }
        }
    }
}
