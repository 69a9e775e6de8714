// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class MigrationException : Exception
    {
        public MigrationException(string message) : base(message) { }
    }
}
