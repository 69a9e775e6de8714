// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;

namespace Melmedex.Addins.Infrastructure.Events
{
    public partial class FrameworkEventArgs : EventArgs
    {
        public FrameworkEventArgs(IFullContext context, StandardEvent eventInformation)
        {
            Context = context;
            EventInformation = eventInformation;
        }

        public IFullContext Context { get; private set; }
        public StandardEvent EventInformation { get; private set; }
    }
}
