// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Graphics.Commands;
using Melmedex.Units.Queries;

namespace Melmedex.EngineeringData.Commands
{
    public static partial class Util
    {
        /// <summary>The material that holds a property, or the property of a property data.</summary>
        public static DataReference GetOwnerMaterial(IQueryContext context, DataReference propertyOrData)
        {
            DataReference owner = DataModel.Addin.GetParentRelation(propertyOrData);
            return owner != null && owner.Type != "Material" ? DataModel.Addin.GetParentRelation(owner) : owner;
        }

        /// <summary>Whether the event is a data event of an Engineering Data container (its "Container" data).</summary>
        public static bool IsStandardEventForEDContainer(this IEvent eventInfo, out StandardDataEvent dataEvent, bool includeLibraries)
        {
            dataEvent = eventInfo as StandardDataEvent;
            DataContainerReference container = dataEvent == null ? null : dataEvent.GetData("Container") as DataContainerReference;
            return container != null && CurrentContext.AsQueryContext.Project.GetContainerObject(container, "event") is EDContainer;
        }

        /// <summary>Whether the event is a data event of the charts' container.</summary>
        public static bool IsStandardEventForGraphicsContainer(IEvent eventInfo, out StandardDataEvent dataEvent)
        {
            dataEvent = eventInfo as StandardDataEvent;
            DataContainerReference container = dataEvent == null ? null : dataEvent.GetData("Container") as DataContainerReference;
            return container != null && container.Type == CreateXYChart.ContainerID;
        }

        /// <summary>The name of the project's unit system, the one values are shown in.</summary>
        public static string GetDisplayUnitSystem(IQueryContext context)
        {
            return ContainerUnitSystem.Of(context.Project, context.Project.GetStaticContainer("UnitSystems")).UnitSystemName;
        }
    }
}
