// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Runtime.Serialization;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {
        protected UserReadableFailureException()
        {
        }

        protected UserReadableFailureException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
