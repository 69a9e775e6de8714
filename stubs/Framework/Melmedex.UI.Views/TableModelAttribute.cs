// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.UI.Views
{
    /// <summary>Marks a class as a table model the host may create for a table view.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class TableModelAttribute : Attribute
    {
    }
}
