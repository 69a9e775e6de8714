// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    /// <summary>Marks a file reference field that is kept per design point.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public partial class DesignPointFileAttribute : Attribute
    {
        public bool DesignPointMap { get; set; }
    }
}
