// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    public partial interface IProtectedContext
    {
        IScopedRecording DisableRecording();
    }
}
