using Melmedex.ACT.Core.Math;


using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;

using Melmedex.ACT.Core;

using Melmedex.ACT.Common;


using Melmedex.Core.Units;

namespace MechanicalTools
{
    /// <summary>
    /// Interface for all simulation data object that only need
    /// one scoping. Beam connection is an exception to this. Boundary
    /// conditions extend this interface.
    /// </summary>
    public interface ISingleScopedDataObject : IDataObject
    {
        /// <summary>
        /// Geometry selection. Contains information about chosen geometry.
        /// </summary>
        ISelectionInfo GeometrySelection { get; }


        /// <summary>
        /// GeometrySelection entity type is corresponding CellType.
        /// 
        /// if (item === 'Vertices' && geotype === 'point') return 0;    //GEO_VERTEX
        /// if (item === 'Edges' && geotype === 'line') return 1;        //GEO_EDGE
        /// if (item === 'Faces' && geotype === 'face') return 2;        //GEO_FACE
        /// if (item === 'Bodies' && geotype === 'solid') return 3;      //GEO_SOLID
        /// VALVIEW_ALL_DATA = 4;   //GEO_ALL_DATA
        /// if (item === 'Locations') return 5;  //GEO_COORDSYS
        /// </summary>
        GeoCellTypeEnum GeometryType { get; }

        /// <summary>
        /// Coordinate System. Defines the local coordinate system for the data object.
        /// </summary>
        ICoordinateSystem CoordinateSystem { get; }

        /// <summary>
        /// Suppressed property. If suppressed then boundary condition
        /// is not active.
        /// </summary>
        bool Suppressed { get; }        
    }
}
