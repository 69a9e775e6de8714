// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        private readonly string _profileId = Guid.NewGuid().ToString("N");

        public string ProfileId { get { return _profileId; } }
    }
}
