// Stand-in of the host framework (see README): plain working replacement, written from the EngineeringData callers.
using System;

namespace Melmedex.Core.Units
{
    /// <summary>A unit that is unknown, or cannot be converted to the one asked for.</summary>
    [Serializable]
    public partial class UnitsManagerException : ArgumentException
    {
        public UnitsManagerException(string message) : base(message) { }
    }
}
