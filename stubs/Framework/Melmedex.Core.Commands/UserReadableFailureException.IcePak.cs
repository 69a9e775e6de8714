// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Messaging;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {


    }
}
