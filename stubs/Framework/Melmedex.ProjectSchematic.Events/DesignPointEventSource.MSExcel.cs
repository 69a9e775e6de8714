// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class DesignPointEventSource
    {
        public event EventHandler<DesignPointChangedEventArgs> DesignPointChanged;

        /// <summary>Tells the listeners that the current design point changes.</summary>
        public void OnDesignPointChanged(DesignPointChangedEventArgs e)
        {
            DesignPointChanged?.Invoke(this, e);
        }
    }
}
