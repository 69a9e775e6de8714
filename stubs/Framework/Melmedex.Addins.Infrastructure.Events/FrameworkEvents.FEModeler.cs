// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class FrameworkEvents
    {
        public event EventHandler<FrameworkEventArgs> ContainerDeleted;
        public event EventHandler<FrameworkEventArgs> UnitSystemListChanged;

        public void OnContainerDeleted(FrameworkEventArgs e)
        {
            var handler = ContainerDeleted;
            if (handler != null) handler(this, e);
        }

        /// <summary>Raised when data entities are created, and once when the project is loaded.</summary>
        public void OnEntitiesCreated(FrameworkEventArgs e)
        {
            var handler = EntitiesCreated;
            if (handler != null) handler(this, e);
        }

        public void OnUnitSystemListChanged(FrameworkEventArgs e)
        {
            var handler = UnitSystemListChanged;
            if (handler != null) handler(this, e);
        }
    }
}
