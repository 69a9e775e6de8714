// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>A system moved in the schematic.</summary>
    public class SystemMovedEventArgs : EventArgs
    {
        public SystemMovedEventArgs(DataReference system, object dataModel)
        {
            System = system;
            DataModel = dataModel;
        }

        public DataReference System { get; private set; }
        public object DataModel { get; private set; }
    }
}
