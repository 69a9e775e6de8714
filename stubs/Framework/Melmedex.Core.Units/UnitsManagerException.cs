// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Units
{
    public partial class UnitsManagerException : Exception
    {
        public UnitsManagerException(string message) : base(message) { }
    }
}
