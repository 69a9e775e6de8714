// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    /// <summary>Marks a member that holds a file a design point has its own copy of; the stand-in has no design points.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public partial class DesignPointFileAttribute : Attribute
    {
        public bool DesignPointMap { get; set; }
    }
}
