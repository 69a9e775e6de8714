// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031)
// and of the chart generators (030). The first commit names it as a class (`Commands.Addin.ContainerType`, the container
// type "Melmedex.EngineeringData.Commands.Addin:Engineering Data") and names its graphing pieces under it
// (`Commands.Addin.GraphingManager`, `Commands.Addin.Graphing`): they are its nested classes here.
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>The Engineering Data command add-in's names: the type of the project's Engineering Data container.</summary>
    public partial class Addin
    {
        /// <summary>The container type of an Engineering Data cell's container.</summary>
        public const string ContainerType = EDContainerInfo.ProjectContainerType;

        public const string EngineeringDataContainerType = ContainerType;

        /// <summary>The source type of the workspace tab that edits an Engineering Data container (the tab's type is
        /// its container's type).</summary>
        public const string EngineeringDataBackEndId = ContainerType;
    }
}
