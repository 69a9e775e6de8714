// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>An Engineering Data container is to be edited (an operation such as "Edit" on it): the GUI add-in
    /// opens its workspace.</summary>
    public delegate void EditEngineeringDataHandler(DataContainerReference container, string operation);

    /// <summary>The command that opens the Engineering Data workspace on a container; the GUI add-in listens.</summary>
    public static partial class ActivateEDWorkspace
    {
        public static event EditEngineeringDataHandler EditEngineeringData;
    }

    /// <summary>The names of the Engineering Data workspace's views.</summary>
    public static class MaterialBrowserTag
    {
        public static class View
        {
            /// <summary>The outline of materials (the workspace's data view).</summary>
            public const string DataView = "Data";
        }
    }
}
