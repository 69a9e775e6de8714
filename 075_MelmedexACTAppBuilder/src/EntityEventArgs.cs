/*
 * Event data that hands a single IDEEntity to event handlers.
 */
using System;

namespace Melmedex.ACT.AppBuilder
{
    public class EntityEventArgs : EventArgs
    {
        public IDEEntity Entity { get; set; }
    }
}
