// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        /// <summary>The data object container the add-in holding the key added.</summary>
        public DataObjectContainer GetContainerObject(DataContainerReference container, ContainerKey key)
        {
            return GetContainerObject(container, key.ToString()) as DataObjectContainer;
        }

    }
}
