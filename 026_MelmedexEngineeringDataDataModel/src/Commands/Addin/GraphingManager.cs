// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.EngineeringData.Commands
{
    public partial class Addin
    {
        /// <summary>The add-in's side of graphing: the container that holds the generated chart data.</summary>
        public static class GraphingManager
        {
            /// <summary>The type and id of the static container of the generated chart data (the one 041's graphing locks take).</summary>
            public const string ContainerID = "ignore:Engineering Data Generated Chart Data Container";

            public static DataObjectContainer GraphContainer
            {
                get
                {
                    var project = CurrentContext.AsQueryContext.Project;
                    return (DataObjectContainer)project.GetContainerObject(project.GetStaticContainer(ContainerID), "graphing");
                }
            }
        }
    }
}
