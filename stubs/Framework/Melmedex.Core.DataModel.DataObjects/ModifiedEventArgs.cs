// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class ModifiedEventArgs : EventArgs
    {
        public ModifiedEventArgs(SpecUsage usage) { Usage = usage; }
        public SpecUsage Usage { get; private set; }
    }
}
