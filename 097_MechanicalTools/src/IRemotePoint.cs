using System;
using System.Collections.Generic;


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
    /// Read-only view of a remote point. Ids follow SelectionType: geometry selections use cell
    /// ids, named selections use item ids. Any value written through SetProperty takes effect only
    /// after Apply, and names are set through SetProperty too.
    /// </summary>
    public interface IRemotePoint
    {

        #region Public properties        

        /// <summary>
        /// IMPORTANT: Supported GetProperty("Ids")!   
        /// Not recommended SetProperty("Ids")!   
        /// 
        /// Call Apply() after SetProperty()!    
        /// 
        /// Depending on SelctionType :    
        /// SelectionTypeEnum.GeometrySelection ids are based on 'CellId'.    
        /// SelectionTypeEnum.NamedSelection ids are based on 'valview_all_data' Item ID.    
        ///     
        /// </summary>
        System.Collections.Generic.IList<int> Ids { get; }
       
        /// <summary>
        /// Selection type of remostepoint.
        /// </summary>
        SelectionTypeEnum SelectionType { get; }

        /// <summary>
        /// If true scoping succeeded.
        /// </summary>
        bool IsValid { get; }


        #region Definition section

        /// <summary>
        /// Object name. Please use SetProperty for setting name. Dynamic provier does not directly support setting names.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Remote point location X value.
        /// </summary>
        Quantity LocationX { get; }

        /// <summary>
        /// Remote point location Y value.
        /// </summary>
        Quantity LocationY { get; }

        /// <summary>
        /// Remote point location Z value.
        /// </summary>
        Quantity LocationZ { get; }

        /// <summary>
        /// If true Remote point X direction is inactive.
        /// </summary>
        bool DOFXInactive { get; }

        /// <summary>
        /// If true Remote point Y direction is inactive.
        /// </summary>
        bool DOFYInactive { get; }

        /// <summary>
        /// If true Remote point Z direction is inactive.
        /// </summary>
        bool DOFZInactive { get; }

        /// <summary>
        /// If true Remote point rotation X direction is inactive.
        /// </summary>
        bool DOFRotXInactive { get; }

        /// <summary>
        /// If true Remote point rotation Y direction is inactive.
        /// </summary>
        bool DOFRotYInactive { get; }

        /// <summary>
        /// If true Remote point rotation Z direction is inactive.
        /// </summary>
        bool DOFRotZInactive { get; }
        /// <summary>
        /// If Suppressed, then no Remote Point will be created.
        /// If not Supressed, then the Remote Point will be created for this object.
        /// </summary>
        bool Suppressed { get; }
        /// <summary>
        /// Node Id of a Remote Point.
        /// </summary>
        int NodeId { get; }

        /// <summary>
        /// Local frame that LocationX, LocationY and LocationZ and the six inactive DOF flags are
        /// read in.
        /// </summary>
        Melmedex.ACT.Interfaces.Analysis.ICoordinateSystem CoordinateSystem { get; }
        /// <summary>
        /// Idealizations tied to this remote point. The list is mutable, so callers that keep it
        /// see later changes.
        /// </summary>
        List<IModelIdealization> Prototypes { get; }

        /// <summary>
        /// IsGlobal
        /// </summary>
        bool IsGlobal { get; }

        /// <summary>
        /// IsUsedForDirectScoping == !IsGlobal
        /// </summary>
        bool IsUsedForDirectScoping { get; }

        /// <summary>
        /// Remotepoint pinball radius, works similarly to pinball contact.
        /// </summary>
        Quantity PinballRadius { get; }

        #endregion Definition section
     
        #endregion
    }
}
