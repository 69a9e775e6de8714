/*
 * Computes a stable explicit time step for each element of the bodies picked in a user load's
 * Geometry property and shows it per node. ongenerate runs internal_generate, which builds the
 * mesh cache if the shared flag is unset, sets the solver unit system from the Global mesh unit,
 * gathers node coordinates and a node-to-connected-elements map, then asks TimeStepsFunctions for
 * each element's step, storing 0 for rigid bodies. The results sit in _timesteps, and
 * getnodalvaluesfordisplay reduces them per node through the same node map. oncleardata empties
 * the results and drops the shared cache flag, so the next generate starts from scratch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Units;
using Melmedex.ACT.Common.Mesh;
using Melmedex.ACT.Interfaces.Mechanical;


using MechanicalTools;

namespace LSDynaSolverExtension
{
    public class CFLController
    {
        
        readonly IMechanicalExtAPI _ExtAPI;
        readonly IUserLoad _load;
        readonly IGeoData _geom;
        readonly IMeshData _mesh;
        /// <summary>
        /// Stays null when the model has no analysis; rigid-body detection is then skipped and
        /// every body gets a computed step.
        /// </summary>
        readonly SimulationDataAccess _access = null;

        /// <summary>
        /// Static, so shared by every instance: once one controller has built the mesh cache,
        /// generate skips BuildGeoMeshCache on all instances until oncleardata sets it back to
        /// false.
        /// </summary>
        static bool _useCache = false;   //mesh data cache

        /// <summary>
        /// Element id to time step from the last generate; empty before the first generate and
        /// after oncleardata, which makes getvalues return null.
        /// </summary>
        Dictionary<int, double> _timesteps = new Dictionary<int, double>();

        /// <summary>
        /// Node id to the ids of all elements connected to it, replaced by each generate; getvalues
        /// uses it to pick the elements whose steps a node shows.
        /// </summary>
        Dictionary<int, List<int>> _nodeIdtoElementIds = new Dictionary<int, List<int>>();


        public CFLController(IMechanicalExtAPI extApi, IUserLoad load)
        {
            _ExtAPI = extApi;
            _load = load;
            _geom = _ExtAPI.DataModel.GeoData;
            _mesh = _ExtAPI.DataModel.MeshDataByName("Global");

            var analyses = _ExtAPI.DataModel.AnalysisList;
            if (analyses.Any())
            {
                _access = new SimulationDataAccess(_ExtAPI, analyses.First());
            }
        }

        /// <summary>
        /// Acts only for mechanical loads: maps the Global mesh length unit to a solver unit
        /// system, and any unit not listed falls back to the same system as mm.
        /// </summary>
        void SetMeshUnitSystem(IUserLoad load)
        {
            var mload = load as IMechanicalUserLoad;

            if (mload != null)
            {
                string meshUn = _ExtAPI.DataModel.MeshDataByName("Global").Unit;

                switch (meshUn)
                {
                    case "mm":
                        UnitsManager.SetUserUnitSystem("DS_SOLV_NMM");
                        break;
                    case "m":
                        UnitsManager.SetUserUnitSystem("DS_SOLV_MKS");
                        break;
                    case "in":
                        UnitsManager.SetUserUnitSystem("DS_SOLV_BIN");
                        break;
                    case "ft":
                        UnitsManager.SetUserUnitSystem("DS_SOLV_BFT");
                        break;
                    case "cm":
                        UnitsManager.SetUserUnitSystem("DS_SOLV_CGS");
                        break;
                    case "um":
                        UnitsManager.SetUserUnitSystem("DS_SOLV_UMKS");
                        break;
                    default:
                        UnitsManager.SetUserUnitSystem("DS_SOLV_NMM");
                        break;
                }                
            }
        }

        #region Private Functions

        /// <summary>
        /// Collects coordinates keyed by node id for every node of the given reference ids. Node
        /// lists come from the wrapper's per-reference map when it has the id, else from the mesh
        /// region; a node shared by two bodies is written twice under one key, so it appears once.
        /// A mesh that is not a MeshWrapper yields an empty dictionary.
        /// </summary>
        static Dictionary<int, double[]> BuildNodeContainer(IMeshData mesh, IEnumerable<Int32> refids)
        {
            var xyz = new Dictionary<int, double[]>();

            var meshWrapper = mesh as MeshWrapper;

            if (meshWrapper != null)
            {
                foreach (var refid in refids)
                {
                    var dict = meshWrapper.NodeIdsPerRefId;
                    if ((dict != null) && (dict.ContainsKey(refid)))
                    {
                        var nodeids = dict[refid];
                        
                        foreach (var nodeid in nodeids)
                        {
                            xyz[nodeid] = meshWrapper.NodeXYZById(nodeid);
                        }
                    }
                    else
                    {
                        var region = mesh.MeshRegionById(refid);
                        var nodeids = region.NodeIds;
                        
                        foreach (var nodeid in nodeids)
                        {
                            xyz[nodeid] = meshWrapper.NodeXYZById(nodeid);
                        }
                    }
                }
            }

            return xyz;
        }

        #endregion


        /// <summary>
        /// Display entry point; returns one value per node id in the given order, or null when
        /// nothing has been generated.
        /// </summary>
        public IEnumerable<double> getnodalvaluesfordisplay(IUserLoad load, IEnumerable<int> nodeIds)
        {
            return getvalues(load, nodeIds);
        }

        /// <summary>
        /// For each node, keeps only the connected elements that have a stored step and returns the
        /// smallest absolute step among them, carrying the sign of the safety factor. Example:
        /// connected steps 2e-6 and 5e-7 with factor -0.9 give -5e-7; if one connected element
        /// belongs to a rigid body its stored 0 wins the minimum.
        /// </summary>
        IEnumerable<double> getvalues(IUserLoad load, IEnumerable<int> nodeIds)
        {
            var results = new List<double>();
            //get CFL factor
            double sfFactor = Convert.ToDouble(load.Properties.GetByName("Time Step Safety Factor").Value);
            var timesteps = _timesteps;
            if (_timesteps.Count == 0)
            {
                return null;
            }
            foreach(var nodeId in nodeIds)
            {
                _nodeIdtoElementIds.TryGetValue(nodeId, out List<int> elementsIds);
                var sampledElements = elementsIds.FindAll(timesteps.ContainsKey);

                // The factor only sets the sign of the shown value here; its size plays no part,
                // since both it and the steps pass through Math.Abs.
                var sign = sfFactor / Math.Abs(sfFactor);
                var dt = sign * sampledElements.Min(elementsId => Math.Abs(timesteps[elementsId]));
                results.Add(dt);
            }

            return results;
        }

        
        /// <summary>
        /// Builds a fresh element-to-step map; it returns an empty map for non-mechanical loads or
        /// a missing Geometry selection, and ids that are not bodies are passed over. As a side
        /// effect it replaces _nodeIdtoElementIds, which getvalues relies on.
        /// </summary>
        Dictionary<int, double> internal_generate(IUserLoad load, Func<int, string, bool> progressFunction)
        {
            if (!_useCache)
            {
                BuildGeoMeshCache();
            }
            // Set here, before the density and moduli are read for each body below.
            SetMeshUnitSystem(load);

            var calculatedTimeSteps = new Dictionary<int, double>();
            var selectionInfo = load.Properties.GetByName("Geometry").Value as ISelectionInfo;
            var viscosity = Convert.ToDouble(load.Properties.GetByName("Linear Viscosity Coefficient").Value);
            var sfFactor = Convert.ToDouble(load.Properties.GetByName("Time Step Safety Factor").Value);
            var mload = load as IMechanicalUserLoad;

            if (mload != null)
            {                
                var geom = _geom as IGeoData;
                var mesh = _mesh as IMeshData;
                if(selectionInfo != null)
                {
                    IList<Int32> ids = selectionInfo.Ids;
                    var nodeCoordinates = BuildNodeContainer(mesh, ids);
                    // Progress reports 15 after setup, climbs from 15 to 55 while the node map is
                    // built, then from 55 to 100 across the selected ids.
                    progressFunction(15, "Preparing the Mathematical Model");
                    _nodeIdtoElementIds = BuildNodeIdToElementsIdsContainer(ids, progressFunction);
                    // Counts every selected id, body or not, so the last id reaches 100 percent.
                    int skey = 0; 
                                                            
                    foreach (var cid in ids)
                    {                        
                        skey += 1;
                        {
                            var body = geom.GeoEntityById(cid) as IGeoBody;
                            if (body != null)
                            {
                                var mat = body.Material as IMaterial;
                                double density = mat.GetDensity();
                                // The bulk modulus is passed to GetTimeStep in the lambda slot,
                                // alongside shear modulus, density, viscosity and safety factor.
                                double lambda = mat.BulkModulus();
                                double G = mat.ShearModulus();
                                bool rigidbody = false;
                                if(_access!=null)
                                {
                                    var stiff = _access.ModelIdealizationByBody(body).StiffnessBehavior;
                                    // Both rigid stiffness kinds set the flag; flagged bodies'
                                    // elements are stored as 0, and all other bodies get a
                                    // computed step.
                                    if(stiff== StiffnessTypeEnum.Rigid ||stiff == StiffnessTypeEnum.RigidBody)
                                    {
                                        rigidbody = true;
                                    }
                                }
                                
                                // Element ids come from the wrapper's per-reference map when it
                                // holds this id, else from the mesh region, the same lookup order
                                // used for nodes.
                                var mshW_new = mesh as MeshWrapper;
                                Dictionary<Int32, List<Int32>> elemIdsperid = mshW_new.ElementIdsPerRefId;
                                List<Int32> eids;
                                if ((elemIdsperid != null) && (elemIdsperid.ContainsKey(cid)))
                                {
                                    eids = elemIdsperid[cid];
                                }
                                else
                                {
                                    eids = mesh.MeshRegionById(cid).ElementIds.ToList();
                                }

                                foreach (var eid in eids)
                                {
                                    if (!rigidbody)
                                    {
                                        var element = mesh.ElementById(eid); 
                                        var tsElement = TimeStepsFunctions.GetTimeStep(mesh, nodeCoordinates, element, lambda,G,density, viscosity,sfFactor);
                                        calculatedTimeSteps[eid] = tsElement;
                                    }
                                    else
                                        calculatedTimeSteps[eid] = 0;
                                }

                                // With 4 selected ids, the first gives 55 + (int)(0.25 * 45) = 66
                                // and the fourth gives 100.
                                int key = GetProgressValue(100, ids.Count, skey, 55);
                                progressFunction(key, "Time Step Calculations for Body " + skey + " Completed....");
                            }
                        }
                    }
                }
            }
            return calculatedTimeSteps;
            
        }

        #region Private Methods
        /// <summary>
        /// Same lookup order as BuildNodeContainer, but maps each node to all its connected element
        /// ids, including elements outside the selection; getvalues later keeps only those present
        /// in _timesteps. Progress moves from 15 toward 55 after each reference id.
        /// </summary>
        private Dictionary<int, List<int>> BuildNodeIdToElementsIdsContainer(IList<Int32> refids, Func<int, string, bool> progressFunction)
        {
            var xyz = new Dictionary<int, List<int>>();

            var meshWrapper = _mesh as MeshWrapper;
            int i = 0;
            foreach (var refid in refids)
            {
                i += 1;
                var dict = meshWrapper.NodeIdsPerRefId;
                    
                if ((dict != null) && (dict.ContainsKey(refid)))
                {
                    var nodeids = dict[refid];
                    
                    foreach (var nodeid in nodeids)
                    {
                        xyz[nodeid] = _mesh.NodeById(nodeid).ConnectedElementIds.ToList();
                    }
                }
                else
                {
                    var region = _mesh.MeshRegionById(refid);
                    var nodeids = region.NodeIds;
                    
                    foreach (var nodeid in nodeids)
                    {
                        xyz[nodeid] = _mesh.NodeById(nodeid).ConnectedElementIds.ToList();
                    }
                }
                int key = GetProgressValue(55, refids.Count, i, 15);
                progressFunction(key, "Preparing the Mathematical Model");
            }

            return xyz;
        }
        #endregion

        /// <summary>
        /// On an ArgumentException the error is only written to the console and _useCache stays
        /// false, so the next generate tries again; a mesh that is not a MeshWrapper also leaves
        /// the flag false.
        /// </summary>
        void BuildGeoMeshCache()
        {
            var meshWrapper = _mesh as MeshWrapper;

            if (meshWrapper != null)
            {
                try
                {
                    meshWrapper.BuildGeoMeshCache();
                    _useCache = true;
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine(e);
                }
            }
        }

        #region ISupport
        /// <summary>
        /// Replaces _timesteps with the newly built map and returns true once generation finishes;
        /// exceptions from generation propagate to the caller.
        /// </summary>
        public bool ongenerate(IUserObject load, Func<int, string, bool> progressFunction)        
        {
            var mload = load as IUserLoad;
            _timesteps  = internal_generate(mload, progressFunction);

            return true;
        }
        #endregion
        /// <summary>
        /// Resetting the static flag makes the next generate on any instance rebuild the mesh
        /// cache.
        /// </summary>
        public void oncleardata(IUserObject entity)
        {
            _timesteps.Clear();
            _useCache = false;
        }
        /// <summary>
        /// Interpolates linearly from previoustaskprecent toward taskpercent by the fraction i of
        /// nentities, truncating to int. Example: (55, 4, 2, 15) gives 15 + (int)(0.5 * 40) = 35.
        /// </summary>
        public int GetProgressValue(int taskpercent, int nentities, int i, int previoustaskprecent)
        {
            double percent = (double)i / (double)nentities;
            return previoustaskprecent + (int)(percent * (taskpercent - previoustaskprecent));
        }

        /// <summary>
        /// Registers the load given to the constructor, not the entity argument, with MeshMessenger
        /// so it is cleared together with the mesh; only mechanical loads are registered.
        /// </summary>
        public void oninit(IUserObject entity)
        {
            var mload = _load as IMechanicalUserLoad;
            if (mload!=null)
                MeshMessenger.Instance.AddUserObjectToObjectsToCleanWithMesh(_load);
        }
        /// <summary>
        /// Undoes the registration made in oninit, under the same mechanical-load check.
        /// </summary>
        public void onremove(IUserObject entity)
        {
            var mload = _load as IMechanicalUserLoad;
            if (mload != null)
                MeshMessenger.Instance.RemoveUserObjectToObjectsToCleanWithMesh(_load);
        }

    }
}
