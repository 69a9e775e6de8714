// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Views;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>The selection of a view, read as the add-ins read it.</summary>
    public static class ViewSelectionExtensions
    {
        /// <summary>The selected container of that type, or null.</summary>
        public static DataContainerReference GetSelectedContainerByEntityType(this View view, IReadDataModel project, string containerType)
        {
            return UIHelpers.GetSelectedContainerByEntityType(view, project, containerType);
        }
    }
}
