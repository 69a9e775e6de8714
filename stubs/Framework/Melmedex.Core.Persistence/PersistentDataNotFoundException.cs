// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Persistence
{
    /// <summary>Persisted data that a reader asked for and that the project does not hold.</summary>
    public partial class PersistentDataNotFoundException : Exception
    {
        public PersistentDataNotFoundException(string message) : base(message)
        {
        }
    }
}
