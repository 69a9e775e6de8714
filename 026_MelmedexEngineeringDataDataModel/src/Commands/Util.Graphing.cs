// Missing from the first commit (the EngineeringData command assembly): written from the calls of the chart generators (030, 029, 023).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;
using Melmedex.Core.Events;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.Graphics.Commands;
using Melmedex.Units.Queries;

namespace Melmedex.EngineeringData.Commands
{
    public static partial class Util
    {
        /// <summary>The material that holds a property or property data (a material its own).</summary>
        public static DataReference GetOwnerMaterial(IQueryContext context, DataReference propertyOrData)
        {
            if (propertyOrData != null && propertyOrData.Type == "Material") return propertyOrData;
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

        /// <summary>The source keys of a table: one for each temperature it holds (keyed by the temperature variable), else one for the whole table.</summary>
        public static List<SourceKey> GetAllSourceKeys(IMaterialPropertyData data)
        {
            DataReference reference = DataModel.Addin.GetPropertyDataDataReference(data);
            List<SourceKey> keys = new List<SourceKey>();
            IDataVariable temperature = data.GetVariableByType("Temperature");
            List<double> seen = new List<double>();
            for (int i = 0; temperature != null && i < temperature.DatumColl.Count; i++)
            {
                IDatum datum = temperature.DatumColl.Get(i);
                if (seen.Contains(datum.Value))
                    continue;
                seen.Add(datum.Value);
                keys.Add(new SourceKey(reference, true, new Dictionary<DataReference, Quantity> { { DataModel.Addin.GetVariableDataReference(temperature), new Quantity(datum.Value, datum.Unit) } }));
            }
            if (keys.Count == 0)
                keys.Add(new SourceKey(reference, true));
            return keys;
        }

        /// <summary>Whether the property or property data is suppressed (with its property, where includeOwner).</summary>
        public static bool IsEntitySuppressed(IQueryContext context, DataReference entity, bool includeOwner)
        {
            IVariableTable table = context.Project.TryBind<IVariableTable>(entity);
            IMaterialProperty property = table == null ? context.Project.TryBind<IMaterialProperty>(entity) : null;
            if ((table != null && table.Suppressed) || (property != null && property.Suppressed))
                return true;
            DataReference owner = table != null && includeOwner ? DataModel.Addin.GetParentRelation(entity) : null;
            return owner != null && IsEntitySuppressed(context, owner, false);
        }
    }
}
