using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Math;

using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 1591
namespace LSDynaSolverExtension
{
    static public class Vector3DExtensions
    {
        static public double DotProduct(this Vector3D myvector, Vector3D vector)
        {
            return myvector.X * vector.X + myvector.Y * vector.Y + myvector.Z * vector.Z;
        }

        public static double[] XYZ(this Vector3D vector3D)
        {
            return new[] { vector3D.X, vector3D.Y, vector3D.Z };
        }
        /// <summary>
        /// Builds a 4x4 transform from the system's axes. Elements 12 to 14 hold the translation,
        /// which is the layout Matrix4D uses for the origin here.
        /// </summary>
        static public Matrix4D CreateSystem(this ICoordinateSystem system)
        {
            var xAxis = new Vector3D(system.XAxis.ToArray());
            var yAxis = new Vector3D(system.YAxis.ToArray());
            var zAxis = new Vector3D(system.ZAxis.ToArray());

            var orientationMatrix = Matrix4D.CreateSystem(xAxis, yAxis, zAxis);

            //add origin
            var orig = system.Origin.ToList();
            orientationMatrix[12] = orig[0];
            orientationMatrix[13] = orig[1];
            orientationMatrix[14] = orig[2];

            return orientationMatrix;

        }
    }
    /// <summary>
    ///     3-D plane equation representation: A*x + B*y + C*z = D
    /// </summary>
    public struct Plane3D : ICloneable
    {
        #region declarations

        private const float Tolerance = 1e-6f;

        /// <summary>
        ///     Normal to the plane.
        /// </summary>
        public Vector3D Normal;

        /// <summary>
        ///     The constant that satisfies the plane equation.
        ///     Distance to the plane from coordinate origin.
        /// </summary>
        public double D;

        #endregion declarations

        #region Constructors

        /// <summary>
        ///     Creates the structure.
        /// </summary>
        /// <param name="normal">A normal to the plane.</param>
        /// <param name="d">
        ///     Distance to the plane from coordinate origin.
        /// </param>
        public Plane3D(Vector3D normal, float d)
        {
            Normal = normal;
            // normalize the normal
            // (in order to get a correct distance to the plane's origin):
            Normal.Normalize();
            D = d;
        }

        /// <summary>
        ///     Creates the structure.
        /// </summary>
        /// <param name="a">A coefficient of the plane equation.</param>
        /// <param name="b">B coefficient of the plane equation.</param>
        /// <param name="c">C coefficient of the plane equation.</param>
        /// <param name="d">D coefficient of the plane equation.</param>
        public Plane3D(float a, float b, float c, float d)
        {
            Normal.X = a;
            Normal.Y = b;
            Normal.Z = c;
            // normalize the normal
            // (in order to get a correct distance to the plane's origin):
            Normal.Normalize();
            D = d;
        }

        /// <summary>
        ///     Creates the structure.
        /// </summary>
        /// <param name="normal">A normal to the plane.</param>
        /// <param name="point">A point on the plane.</param>
        public Plane3D(Vector3D normal, Vector3D point)
        {
            Normal = normal;
            // normalize the normal
            // (in order to get a correct distance to the plane's origin):
            Normal.Normalize();
            // D is derived after normalizing, so it is the signed offset of the plane along the
            // unit normal.
            D = Normal.DotProduct(point);
        }

        /// <summary>
        ///     Creates the structure.
        /// </summary>
        /// <param name="point1">A 3D point on the plane.</param>
        /// <param name="point2">Another 3D point on the plane.</param>
        /// <param name="point3">One more 3D point on the plane.</param>
        public Plane3D(Vector3D point1, Vector3D point2, Vector3D point3)
        {
            // compute the normal as a cross-product:
            Normal = Vector3D.Cross(point3 - point2, point1 - point2);
            // normalize the normal
            // (in order to get a correct distance to the plane's origin):
            Normal.Normalize();
            D = Normal.DotProduct(point2);
        }

        /// <summary>
        ///     Creates the structure as a copy of another instance.
        /// </summary>
        /// <param name="plane3">An instance to make a copy from.</param>
        public Plane3D(Plane3D plane3)
        {
            Normal.X = plane3.A;
            Normal.Y = plane3.B;
            Normal.Z = plane3.C;
            D = plane3.D;
        }

        #endregion Constructors

        #region ICloneable interface implementation

        /// <summary>
        ///     Clones this structure.
        /// </summary>
        /// <returns>A new instance with the same data.</returns>
        object ICloneable.Clone()
        {
            return new Plane3D(this);
        }

        #endregion ICloneable interface implementation

        #region plane parameter access

        /// <summary>
        ///     Gets or sets the normal X coordinate.
        /// </summary>
        public double A
        {
            get { return Normal.X; }
            set { Normal.X = value; }
        }

        /// <summary>
        ///     Gets or sets the normal Y coordinate.
        /// </summary>
        public double B
        {
            get { return Normal.Y; }
            set { Normal.Y = value; }
        }

        /// <summary>
        ///     Gets or sets the normal Z coordinate.
        /// </summary>
        public double C
        {
            get { return Normal.Z; }
            set { Normal.Z = value; }
        }

        #endregion plane parameter access

        #region methods of mine

        /// <summary>
        ///     Gets the distance from the specified point to this plane.
        /// </summary>
        /// <param name="point">A point in 3-D space.</param>
        public double GetDistanceTo(Vector3D point)
        {
            // This is a signed distance and is only a true length when Normal has unit length. It
            // is positive on the side the normal points to. The copy constructor and the A/B/C
            // setters do not normalize.
            return Normal.DotProduct(point) - D;
        }

        /// <summary>
        ///     Orthogonally projects the specified point on this plane.
        /// </summary>
        /// <param name="point">A point in 3-D space.</param>
        public Vector3D ProjectTo(Vector3D point)
        {
            // Moves the point along the normal by the negated signed distance. As in
            // GetDistanceTo, this assumes a unit normal.
            return point + (D - Normal.DotProduct(point)) * Normal;
        }

        /// <summary>
        ///     Intersects a segment with this plane.
        /// </summary>
        /// <param name="intersectionPoint">
        ///     Out parameter, a point of intersection, if any is detected.
        /// </param>
        /// <param name="point1">The segment's 1st end.</param>
        /// <param name="point2">The segment's 2nd end.</param>
        /// <returns>
        ///     A value that means how the intersection was considered:
        ///     0 - as a good intersection (an intersection point is meaningful);
        ///     1 - as a bad intersection (the segment lies in the plane, or it is degenerated to
        ///     a point).
        /// </returns>
        public int IntersectWith(out Vector3D intersectionPoint, Vector3D point1, Vector3D point2)
        {
            var v12 = point2 - point1;
            var dot1 = Normal.DotProduct(v12);
            // A placeholder value so the out parameter is always assigned. Callers must ignore it
            // when the result is 1.
            intersectionPoint = new Vector3D(0.0, 0.0, 1.0);
            // Only an exact zero counts as parallel. Nearly parallel edges give a very large t.
            if (dot1 != 0.0f)
            {
                // t is the fraction along point1 to point2, and it is not clamped to [0, 1]. For
                // example, with normal (0,0,1) and D = 1, the points (0,0,0) and (0,0,4) give t =
                // 0.25 and the point (0,0,1).
                var t = (D - Normal.DotProduct(point1)) / dot1;
                intersectionPoint = point1 + t * v12;
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Clips the polygon in place against this plane, keeping the side the normal points to.
        /// Points within Tolerance of the plane count as on it and are kept. Each edge runs from
        /// the previous vertex point0 to point1, starting with the closing edge from the last
        /// vertex, so a crossing edge emits its intersection point and an inside vertex emits
        /// itself. Fewer than three results empty the list. An empty list throws, because
        /// poly[Count - 1] is read first.
        /// </summary>
        public void ClipPolygon(ref List<Vector3D> poly)
        {
            // Each edge adds at most two points, so twice the input count is enough capacity.
            var newPoly = new List<Vector3D>(2 * poly.Count);
            var ind0 = poly.Count - 1;

            var point0 = poly[ind0];
            var dist0 = GetDistanceTo(point0);
            for (var ind1 = 0; ind1 <= ind0; ++ind1)
            {
                var point1 = poly[ind1];
                var dist1 = GetDistanceTo(point1);
                // Previous vertex is strictly inside. An inside or on-plane current vertex is kept
                // as is, and an outside one is replaced by the crossing point.
                if (dist0 > Tolerance)
                {
                    if (dist1 >= -Tolerance)
                    {
                        newPoly.Add(point1);
                    }
                    else
                    {
                        Vector3D intPoint;
                        if (IntersectWith(out intPoint, point0, point1) == 0)
                        {
                            newPoly.Add(intPoint);
                        }
                        else
                        {
                            // IntersectWith only fails when the edge is parallel to the plane.
                            // Then the signed distances would be equal, which cannot happen with
                            // opposite signs, so this branch keeps a vertex rather than dropping
                            // it.
                            newPoly.Add(point1);
                        }
                    }
                }
                else if (dist0 < -Tolerance)
                {
                    if (dist1 > Tolerance)
                    {
                        Vector3D intPoint;
                        if (IntersectWith(out intPoint, point0, point1) == 0)
                        {
                            newPoly.Add(intPoint);
                        }
                        else
                        {
                            newPoly.Add(point0);
                        }
                        newPoly.Add(point1);
                    }
                    else if (dist1 >= -Tolerance)
                    {
                        newPoly.Add(point1);
                    }
                }
                else
                {
                    if (dist1 >= -Tolerance)
                    {
                        newPoly.Add(point1);
                    }
                }

                // Carry the current vertex and its distance forward so each distance is computed
                // once per vertex.
                point0 = point1;
                dist0 = dist1;
            }

            // Two or fewer points make a degenerate polygon. For example, a triangle touching the
            // plane at one vertex yields one point, so the list is emptied instead.
            if (newPoly.Count > 2)
            {
                poly.Clear();
                poly.AddRange(newPoly);
            }
            else
            {
                // special case to avoid adding polygons with zero area
                poly.Clear();
            }
        }

        #endregion methods of mine

        #region Utility methods

        /// <summary>
        ///     Gets a human-readable representation of the instance.
        /// </summary>
        public override string ToString()
        {
            return "[ Plane equation: " + Normal + " * Pt = " + D + " ]";
        }

        #endregion Utility methods
    }
    public class NamedSelectionManager
    {
        // name of Callback to set for enabling "add" on Load
        private const string CallbackNameCanAdd = "CanAddNamedSelectionManager";

        // Initialize the class
        public static void Init()
        {
        }

        // Set the delegate for extension before the loads are added
        // to tree and make "Add" active
        static NamedSelectionManager()
        {
            // create the object
            ApplicationAPI application = MechanicalAPI.Instance.ApplicationAPI;
            var callback = new NamedSelectionManagerCanAdd(application);

            Func<IDataModelObject, string, bool> d = callback.Delegate;

            // The callback is registered only when the "LSDYNA" extension is loaded as a
            // Mechanical extension. Otherwise nothing is set and the script cannot find
            // CallbackNameCanAdd.
            ExtensionAPI extApi = application.ExtensionAPIs.FirstOrDefault(o => o.Extension.Name == ExtensionName);
            var mechanicalExtensionAPI = extApi as MechanicalExtensionAPI;
            if (mechanicalExtensionAPI != null)
            {
                extApi.Extension.ScriptScope.SetVariable(CallbackNameCanAdd, d);
            }
        }

        // Extension name: This name is introduced by the xml configuration file for the GUI and the parsing file
        private const string ExtensionName = "LSDYNA";

        // mechanical api to access different functions
        private readonly IMechanicalExtAPI _api;

        // the current load object
        private readonly IUserObject _load;

        // associated entity in SimulationData
        private SimEntity _entity;

        public NamedSelectionManager(IMechanicalExtAPI api, IUserObject load)
        {
            _api = api;
            _load = load;
        }


        // a custom action for adding the new user load
        public class MyClickAction : OnClickAction
        {
            private NamedSelectionManager _parent; // my own class

            // this callback is called when we click the button

            public MyClickAction(ApplicationAPI application, NamedSelectionManager parent, Action<IUserObject> actionOnObject) : base(application)
            {
                _parent = parent;
                IsValid = true;
                // Disables the standard call process so the click invokes the C# delegate
                // directly.
                UseStandardCallProcess = false;
                Action<IUserObject> callback = actionOnObject;
                CSharpDelegate = callback;
            }
        }

        //Get simEntity for usable userObject
        private SimEntity GetSimEntity(IUserObject userObject)
        {
            var extension = userObject.Extension as Extension;
            if (extension != null)
            {
                SimEntity entity = extension.ApplicationContext.GetSimEntityById(userObject.Id);
                return entity;
            }

            return null;
        }
        /// <summary>
        /// Runs when the object is initialized. It registers the add-child action and the can-add
        /// callback name. GetSimEntity returns null for a non-Extension object, and the next use of
        /// _entity would then throw.
        /// </summary>
        public void oninit(IUserObject load)
        {
            // set up the instance of SimEntity
            _entity = GetSimEntity(_load);

            // Get the application
            ApplicationAPI application = MechanicalAPI.Instance.ApplicationAPI;

            SimActionDefinition actionAdd = CreateSimActionDefinition(application, "addnamedselection", "Add NamedSelection", "namedselectionmanagergrey", "CreateChild", CreateChild);

            // put buttons to simEntity
            _entity.Actions.Add(actionAdd.Name, actionAdd);

            // This must match the variable name the static constructor put in the script scope.
            _entity.SimDataDefinition.CallbackNameCanAdd = CallbackNameCanAdd;
        }

        /// <summary>
        ///     Create condition detail action specific to workbench's SimModel.
        /// </summary>
        private SimActionDefinition CreateSimActionDefinition(ApplicationAPI applicationApi, string name, string caption,
            string icon, string functionName, Action<IUserObject> actionObject)
        {
            var simAction = new SimActionDefinition
            {
                Name = name,
                Caption = caption,
                Icon = icon ?? "",
                CallbackName = functionName
            };
                // set a callback for OnClickAction
            simAction.Callback = new MyClickAction(applicationApi, this, actionObject);

            return simAction;
        }

        // Create the child load using API
        static void CreateChild(IUserObject load)
        {
            var tl = load as IMechanicalUserLoad;
            // Does nothing for objects that are not Mechanical user loads.
            tl?.CreateChild("User Managed Named Selection");
        }

        // call from workbench

        public bool canadd(IDataModelObject model, string loadName)
        {
            // You can add various custom message here
            const string message = "the Named Selection Manager can only be added once";

            return CanAddUniqueAtModelLevel(model, loadName, message);

        }
        // Static function so can be called reliably from both Python and C# callbacks
        public static bool CanAdd(IDataModelObject model, string loadName)
        {
            // You can add various custom message here
            const string message = "the Named Selection Manager can only be added once";

            return CanAddUniqueAtModelLevel(model, loadName, message);
        }

        /// <summary>
        /// Returns false only when the data model has a null analysis list, when no LS-DYNA
        /// analysis exists, or when an unsuppressed object with the same name already exists. Any
        /// other model type is allowed.
        /// </summary>
        private static bool CanAddUniqueAtModelLevel(IDataModelObject model, string loadName, string message)
        {
            if (model is global::Melmedex.ACT.Mechanical.MechanicalDataModel dataModel)
            {
                IList<IAnalysis> analysisList = dataModel.AnalysisList;
                if (analysisList == null)
                {
                    return false;
                }
                // An empty analysis list means there is nothing to conflict with, so adding is
                // allowed.
                if (analysisList.Count == 0)
                {
                    return true;
                }

                // only LS-DYNA Solution
                var analysis = analysisList.FirstOrDefault(o => o.SolverName == "LSDYNA@LSDYNA");
                if (analysis == null)
                    return false;

                // loads from model's userobject
                IEnumerable<IUserObject> loads = dataModel.UserObjects;
                if (loads != null)
                {
                    List<IUserObject> allLoads = loads.ToList();
                    // Only Mechanical user loads with a matching name are counted; other user
                    // objects with that name are skipped.
                    List<IUserObject> sameUserLoads = allLoads.FindAll(
                        // 1. same load name
                        // 2. not suppressed one
                        o => o.Name == loadName && o is IMechanicalUserLoad userLoad && !userLoad.Suppressed);

                    // Blocking only happens when the solver resolves to a Mechanical extension. A
                    // null reference anywhere in that chain is written to the console, and the add
                    // is then allowed.
                    try
                    {
                        IUserObject solver = analysis.Solver;
                        if (solver != null)
                        {
                            if (solver.Extension is Extension extension)
                            {
                                if (extension.ExtensionAPI is MechanicalExtensionAPI mechExtApi)
                                {
                                    if (sameUserLoads.Count > 0)
                                    {
                                        // Log message
                                        if (mechExtApi.Application is MechanicalApplication mechApp)
                                        {
                                            mechApp.LogInfo(message);
                                        }
                                        // only one such load is allowed, so we can return
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    catch (NullReferenceException e)
                    {
                        Console.WriteLine(e);
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// Maps each named selection Id to the User ID typed on an unsuppressed child of an
        /// unsuppressed "Named Selection Manager". The first child found for a given selection
        /// wins. An empty map is returned if the extension is not loaded.
        /// </summary>
        public static Dictionary<int, int> GetUserManagedIds()
        {
            Dictionary<int, int> namedSelectionIds = new Dictionary<int, int>();
            ApplicationAPI application = MechanicalAPI.Instance.ApplicationAPI;


            ExtensionAPI extApi = application.ExtensionAPIs.FirstOrDefault(o => o.Extension.Name == ExtensionName);
            var mechanicalExtensionAPI = extApi as MechanicalExtensionAPI;
            if (mechanicalExtensionAPI != null)
            {
                IMechanicalDataModel dataModel = mechanicalExtensionAPI.DataModel;
                List<IUserObject> uos = dataModel.UserObjects.ToList();

                List<IUserObject> predefLoads = uos.FindAll(o => o is IUserLoad v && o.Name == "Named Selection Manager" && !v.Suppressed);
                foreach (IUserObject mainLoad in predefLoads)
                {
                    List<IUserObject> userLoads = mainLoad.Children.ToList();
                    foreach (IUserObject userLoad in userLoads)
                    {
                        if (userLoad is IMechanicalUserLoad)
                        {
                            if (!((IUserLoad)userLoad).Suppressed)
                            {
                                ISimProperty namedSel = userLoad.Properties.GetByName("NamedSelection");
                                ISimProperty refId = userLoad.Properties.GetByName("User ID");
                                if (namedSel != null && refId != null)
                                {
                                    // Convert.ToInt32 throws if the User ID value is not numeric.
                                    if ((namedSel.Value is ISelectionInfo namedSelection) && !namedSelectionIds.ContainsKey(namedSelection.Id))
                                        namedSelectionIds[namedSelection.Id] = Convert.ToInt32(refId.Value);
                                }

                            }
                        }
                    }
                }
            }

            return namedSelectionIds;

        }

        /// <summary>
        /// This rebuilds the whole map on every call, so callers checking many selections should
        /// call GetUserManagedIds once.
        /// </summary>
        public static bool IsUserManaged(ISelectionInfo namedSelection)
        {
            var tmp = global::LSDynaSolverExtension.NamedSelectionManager.GetUserManagedIds();
            return tmp.ContainsKey(namedSelection.Id);
        }

        /// <summary>
        /// Puts the same static CanAdd into both delegate slots, so Python and C# hosts apply one
        /// rule.
        /// </summary>
        public class NamedSelectionManagerCanAdd : CanAdd
        {
            public NamedSelectionManagerCanAdd(ApplicationAPI application) : base(application)
            {
                IsValid = true;

                UseStandardCallProcess = false;

                // pattern for supporting python and C# GUI way
                Func<IDataModelObject, string, bool> callback = NamedSelectionManager.CanAdd;
                CSharpDelegate = callback;
                Delegate = callback;
            }
        }

    }
}
#pragma warning restore 1591
