// Missing from the first commit (the EngineeringData command assembly): look-ups written from the calls of the GUI
// add-in (031): which containers are Engineering Data ones, which is the project's, and what is suppressed.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    public static partial class Util
    {
        /// <summary>The Engineering Data container a reference points at (an error if it is none).</summary>
        public static EDContainer GetEDContainer(IQueryContext context, DataContainerReference container)
        {
            return GetEDContainer(context, container, true);
        }

        /// <summary>The Engineering Data container a reference points at, or null.</summary>
        public static EDContainer GetEDContainer(Project project, DataContainerReference container)
        {
            return GetEDContainer(project, container, false);
        }

        /// <summary>Whether the container is an Engineering Data container (the project's, a library, ...).</summary>
        public static bool IsEDContainer(IQueryContext context, DataContainerReference container)
        {
            return container != null && GetEDContainer(context, container, false) != null;
        }

        /// <summary>Whether the container is the Engineering Data of the project (not a library).</summary>
        public static bool IsProjectEDContainer(IQueryContext context, DataContainerReference container)
        {
            // The other Engineering Data containers (libraries, favourites, generated chart data, curve fits) have
            // "ignore:" types.
            return IsEDContainer(context, container) && !container.Type.StartsWith("ignore:");
        }

        /// <summary>Whether the container is one the user sees: the project's Engineering Data or a library (not the
        /// containers of generated chart data, curve fits or favourite items).</summary>
        public static bool IsVisibleEDContainer(IQueryContext context, DataContainerReference container)
        {
            return IsEDContainer(context, container)
                && (!container.Type.StartsWith("ignore:") || container.Type == EDContainerInfo.LibraryContainerType);
        }

        /// <summary>Whether the entity, or a material or property it belongs to, is suppressed: its data are then not
        /// edited.</summary>
        public static bool IsEntitySuppressedForEditing(IQueryContext context, DataReference entity)
        {
            for (DataReference current = entity; current != null; current = DataModel.Addin.GetParentRelation(current))
            {
                DataObject data = context.Project.GetDataObject(current);
                var material = data as MaterialDataObject;
                if (material != null && material.Suppressed) return true;
                var property = data as MaterialPropertyDataObject;
                if (property != null && property.Suppressed) return true;
            }
            return false;
        }

        /// <summary>Whether the property data the key names carries a qualifier of that name.</summary>
        public static bool PropertyDataHasQualifier(MaterialPropertyKey key, string qualifierName)
        {
            return !string.IsNullOrEmpty(key.QualifierColl)
                && QualifierCollHelper.CreateQualifierColl(key.QualifierColl).GetByName(qualifierName) != null;
        }

        public static bool PropertyDataHasQualifier(IMaterialPropertyData propertyData, string qualifierName)
        {
            return propertyData.QualifierColl != null && propertyData.QualifierColl.GetByName(qualifierName) != null;
        }
    }
}
