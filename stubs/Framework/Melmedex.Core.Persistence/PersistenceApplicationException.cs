// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Persistence
{
    public partial class PersistenceApplicationException : Exception
    {
        public PersistenceApplicationException(string message, Exception inner) : base(message, inner) { }
    }
}
