// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    public static partial class FormatUtilities
    {
        /// <summary>The name under which the user sees a cell's container.</summary>
        public static string FormatComponentDisplayName(this DataContainerReference container)
        {
            return container == null ? "" : container.BaseName;
        }
    }
}
