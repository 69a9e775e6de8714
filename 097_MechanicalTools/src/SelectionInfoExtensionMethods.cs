/*
 * Classifies a selection by its runtime type as a remote point, a named selection or a geometry
 * selection. Anything that is neither a remote point nor a named selection counts as a geometry
 * selection.
 */
using Melmedex.ACT.Interfaces.Common;

namespace MechanicalTools
{
    public static class SelectionInfoExtensionMethods
    {
        public static GeometrySelectionTypeEnum GeometrySelectionType(this ISelectionInfo info)
        {
            if (info is RemotePoint)
                return GeometrySelectionTypeEnum.RemotePoint;
            if (info is Melmedex.ACT.Mechanical.NamedSelection)
                return GeometrySelectionTypeEnum.NamedSelection;
            if (info is IRemotePoint)
                return GeometrySelectionTypeEnum.RemotePoint;

            return GeometrySelectionTypeEnum.GeometrySelection;
        }

    }

}
