// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>The key an add-in gives its containers; it stands for the add-in wherever a reason is asked.</summary>
    public partial class ContainerKey
    {
        private readonly string _id = Guid.NewGuid().ToString("N");

        public override string ToString()
        {
            return "key:" + _id;
        }
    }
}
