/*
 * Draws a translucent square plane in the graphics scene for loads named "Rigid Wall" or "Sliding
 * Plane" when shown, and removes it when hidden. The plane is centred on the chosen coordinate
 * system's origin and spanned by its X and Y axes. Its half-width comes from the analysis bounding
 * box. The two triangle shells that make up the plane are tracked in _shown, so hide removes
 * exactly what show added. CoordinateSystemController redraws the plane when the coordinate system
 * is validated, and SlidingPlaneTypeController fills the two sliding-plane type choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.Graphics.Entities;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;
using Melmedex.Core.Units;
using MechanicalTools;
using Math = System.Math;

namespace LSDynaSolverExtension
{
    public class RigidWallSlidingPlaneController
    {
        readonly Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI _extApi;
        readonly Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserObject _entity;


        public RigidWallSlidingPlaneController(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserObject entity)
		{
			_extApi = api;
			_entity = entity;
		}


	    /// <summary>
	    /// Whether the object may be added under parent is decided by InterfaceController.CanAdd.
	    /// </summary>
	    public bool candd(Melmedex.ACT.Interfaces.DataModel.IDataModelObject parent, string objectName)
        {
            return InterfaceController.CanAdd(parent, objectName);
        }

        public void onshow(Melmedex.ACT.Interfaces.UserObject.IUserObject entity)
        {
            // The cast yields null if the object is not an IMechanicalUserLoad.
            ShowRigidWall(entity as Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad, _extApi);
        }

        public void onhide(Melmedex.ACT.Interfaces.UserObject.IUserObject entity)
        {
            HideRigidWall(_extApi);
        }


        /// <summary>
        /// Clears the list first, then offers the two choices in this order.
        /// </summary>
        static void SetSlidingPLaneTypes(Melmedex.ACT.Interfaces.UserObject.IUserLoad loadObj, Melmedex.ACT.Interfaces.UserObject.ISimProperty loadProperty)
        {
            SimPropertyExtension.ClearOptions(loadProperty);
            SimPropertyExtension.AddOption(loadProperty, LSDynaSolverExtension.ID_NodeMovesOnNormalPlane);
            SimPropertyExtension.AddOption(loadProperty, LSDynaSolverExtension.ID_NodeMovesOnlyInVectorDirection);
        }

        IGraphicsEntity _graphicsentity;
        /// <summary>
        /// ShowRigidWall appends to this list, so showing twice without hiding in between leaves
        /// two pairs of shells in the scene.
        /// </summary>
        readonly List<IGraphicsEntity> _shown = new List<IGraphicsEntity>();

        /// <summary>
        /// The half-width is the largest absolute value among the first three bounding-box entries,
        /// converted to the graphics unit. For example, -3, 2 and 5 give 5, which makes a square
        /// wall 10 wide.
        /// </summary>
        void ShowRigidWall(IMechanicalUserLoad load, IMechanicalExtAPI main)
        {
            IGraphicsEntity leftentity = null;
            IGraphicsEntity rightentity = null;
            
            var graphics = main.Graphics;
            
            var scene = graphics.Scene;

            SimulationDataAccess dataAccess = new SimulationDataAccess(main, load.Analysis);
            var boundingBox = dataAccess.BoundingBox;
            var unit = graphics.Unit;
            double xMin = boundingBox[0].GetConvertedValue(unit);
            double xMax = boundingBox[1].GetConvertedValue(unit);
            double yMax = boundingBox[2].GetConvertedValue(unit);
            double maxSize = Math.Max(Math.Abs(xMin), Math.Abs(xMax));
            maxSize = Math.Max(Math.Abs(maxSize), Math.Abs(yMax));
            // Loads with any other name draw nothing.
            if (load.Name == "Rigid Wall" || load.Name == "Sliding Plane")
            {
                var prop = load.Properties.GetByName("Coordinate System");
                if (prop != null)
                {
                    var cs = prop.Value as Melmedex.ACT.Interfaces.Analysis.ICoordinateSystem;
                    // Without a coordinate system value nothing is drawn and _shown is unchanged.
                    if (cs != null)
                    {
                        var x = cs.XAxis.ToArray();
                        var y = cs.YAxis.ToArray();
                        var z = cs.ZAxis.ToArray();
                        var origin = cs.Origin.ToArray();

                        var xVector = new Melmedex.Math.Vector3f(x);
                        var yVector = new Melmedex.Math.Vector3f(y);

                        var orig = new Melmedex.Math.Vector3f(origin);

                        // The origin is taken in the analysis' consistent length unit and
                        // converted to the graphics unit, so it matches the size taken from the
                        // bounding box. The axis vectors are directions and are not converted.
                        var unitOfLength = load.Analysis.CurrentConsistentUnitFromQuantityName("Length");

                        var quantityX = new Quantity(orig[0], unitOfLength);
                        var quantityY = new Quantity(orig[1], unitOfLength);
                        var quantityZ = new Quantity(orig[2], unitOfLength);

                        var originPoint = new Melmedex.Math.Vector3f(
                            (float)quantityX.GetConvertedValue(unit),
                            (float)quantityY.GetConvertedValue(unit),
                            (float)quantityZ.GetConvertedValue(unit));

                        // Rigid Wall piece
                        var point1 = originPoint + (float) maxSize*(xVector + yVector);
                        // With origin 0, half-width 5 and unit X and Y axes, point1 to point4 are
                        // (5,5), (-5,5), (-5,-5) and (5,-5): the corners in order around the
                        // square.
                        var point2 = originPoint + (float) maxSize*(-xVector + yVector);
                        var point3 = originPoint + (float) maxSize*(-xVector - yVector);
                        var point4 = originPoint + (float) maxSize*(xVector - yVector);
                        // The square is split along the point1–point3 diagonal into two triangles.
                        var firstTrianglePoints = new List<Melmedex.Math.Vector3f> {point1, point2, point3};
                        var secondTrianglePoints = new List<Melmedex.Math.Vector3f> {point1, point4, point3};

                        // Each triangle is flattened to nine doubles, one x, y, z triple per
                        // vertex.
                        var firstTriangleCoordinates = new List<double>();
                        var secondTriangleCoordinates = new List<double>();
                        var normals = new List<double>();
                        foreach (var p in firstTrianglePoints)
                        {
                            firstTriangleCoordinates.Add(p[0]);
                            firstTriangleCoordinates.Add(p[1]);
                            firstTriangleCoordinates.Add(p[2]);
                        }
                        foreach (var p in secondTrianglePoints)
                        {
                            secondTriangleCoordinates.Add(p[0]);
                            secondTriangleCoordinates.Add(p[1]);
                            secondTriangleCoordinates.Add(p[2]);
                        }
                        // The coordinate system's Z axis is used as the normal of all three
                        // vertices, and both shells share this list.
                        normals.AddRange(z);
                        normals.AddRange(z);
                        normals.AddRange(z);
                        // The index list 0, 1, 2 makes each shell a single triangle over its three
                        // vertices.
                        leftentity = scene.Factory3D.CreateShell(
                            firstTriangleCoordinates,
                            normals,
                            new List<int> { 0, 1, 2 });
                        rightentity = scene.Factory3D.CreateShell(
                            secondTriangleCoordinates,
                            normals,
                            new List<int> { 0, 1, 2 });
                        leftentity.Translucency = 0.8;
                        rightentity.Translucency = 0.8;
                        // These shells are recorded so HideRigidWall can remove them.
                        _shown.Add(leftentity);
                        _shown.Add(rightentity);
                    }
                }
            }
        }

        void HideRigidWall(IMechanicalExtAPI main)
        {
            // Only the two plane shells drawn by ShowRigidWall are removed.
            foreach (var shown in _shown)
                _extApi.Graphics.Scene.Remove(shown);
            // After clearing, a second hide finds nothing and does nothing.
            _shown.Clear();
        }

        /// <summary>
        /// Redraws the plane when its coordinate-system property is validated; the selection
        /// behaviour comes from SelectCoordinateSystem.
        /// </summary>
        public class CoordinateSystemController : SelectCoordinateSystem
        {
            private readonly Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI _api;
            private readonly Melmedex.ACT.Interfaces.UserObject.IUserLoad _load;
            private readonly ISimProperty _property;
            public CoordinateSystemController(
                Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, 
                Melmedex.ACT.Interfaces.UserObject.IUserLoad load, 
                Melmedex.ACT.Interfaces.UserObject.ISimProperty property) : base(api, load, property)
            {
                _api = api;
                _load = load;
                _property = property;
            }


            /// <summary>
            /// The plane is hidden before it is shown, so the old shells are removed before new
            /// ones are drawn. The show runs even if the plane was not shown before. Nothing
            /// happens if the object's controller is not a RigidWallSlidingPlaneController.
            /// </summary>
            public void onvalidate(Melmedex.ACT.Interfaces.UserObject.IUserObject entity, Melmedex.ACT.Interfaces.UserObject.ISimProperty prop)
            {
                var controller = entity.Controller as RigidWallSlidingPlaneController;
                if (controller != null)
                {
                    controller.HideRigidWall(_api);
                    controller.ShowRigidWall(entity as IMechanicalUserLoad, _api);
                }
            }
        }

        /// <summary>
        /// Refills the sliding-plane type choices each time the property is activated.
        /// </summary>
        public class SlidingPlaneTypeController : LoadPropertySimpleControllerObjBase
        {
            public SlidingPlaneTypeController(
                Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, 
                Melmedex.ACT.Interfaces.UserObject.IUserLoad load, 
                Melmedex.ACT.Interfaces.UserObject.ISimProperty property) : base(api, load, property)
            {
            }


            public override void onactivate(Melmedex.ACT.Interfaces.UserObject.IUserObject entity, Melmedex.ACT.Interfaces.UserObject.ISimProperty prop)
            {
                SetSlidingPLaneTypes(entity as Melmedex.ACT.Interfaces.UserObject.IUserLoad, prop);
            }
        }
    }
}
