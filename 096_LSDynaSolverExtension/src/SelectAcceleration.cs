using Melmedex.ACT.Interfaces.UserObject;
using System;
using System.Collections.Generic;
using MechanicalTools;
using Melmedex.ACT.Interfaces.Mechanical;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using System.Globalization;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Property controller that lists active acceleration loads of the analysis by id and maps the
    /// stored id back to the load object.
    /// </summary>
    public class SelectAcceleration
    {
        private readonly Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI _extApi;
        private readonly IUserLoad _entity;

        public SelectAcceleration(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, IUserLoad entity, ISimProperty prop)
        {
            _extApi = api;
            _entity = entity;
        }

        public void onadd(IUserObject entity, ISimProperty prop)
        {
            // -1 marks "nothing selected"; getvalue treats it as no load.
            prop.Value = -1;
        }

        protected void FillWithLoadsInList(ISimProperty prop, List<BoundaryLoadTypeEnum> list)
        {
            if (_entity is IMechanicalUserLoad load)
            {
                // Get Simulation and SetUp from User tree node
                SimulationDataAccess sim = new SimulationDataAccess(_extApi, load.Analysis);

                // Fills the prop with all the BL that follow the boundaryLoadType.
                SimPropertyExtension.ClearOptions(prop);
                var boundaryConditions = sim.BoundaryConditions;
                var bcAll = boundaryConditions.ToList();
                // Only loads whose type is in the given list are offered; the option text is the
                // id in invariant culture so it parses back with Convert.ToInt32.
                var bcList = bcAll.FindAll(o => list.Contains(o.BoundaryLoadType));
                foreach (var bcItem in bcList)
                {
                    // Inactive loads are left out of the options but may still be resolved by
                    // getvalue if their id is already stored.
                    if (bcItem.Active())
                    {
                        SimPropertyExtension.AddOption(prop, bcItem.Id.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
        }

        public IDataObject getvalue(IUserObject load, ISimProperty prop, object val)
        {
            if (val == null)
            {
                return null;
            }
            int IdObject = Convert.ToInt32(val);
            if (IdObject != -1)
            {
                if (load is IMechanicalUserObject mUserObject)
                {
                    SimulationDataAccess simData = new SimulationDataAccess(_extApi, mUserObject.Analysis);
                    List<IDataObject> theObjs = simData.BoundaryConditions.Cast<IDataObject>().ToList();
                    var myBC = theObjs.Find(o => o.Id == IdObject);
                    // A suppressed load resolves to null, the same as an id that no longer exists.
                    if (myBC is IBoundaryLoadDataObject bcObject && bcObject.Suppressed)
                    {
                        return null;
                    }
                    return myBC;
                }
            }

            return null;
        }

        public void onactivate(IUserObject load, ISimProperty prop)
        {
            var listBoundaryLoadTypes = new List<BoundaryLoadTypeEnum>() { BoundaryLoadTypeEnum.Acceleration };
            FillWithLoadsInList(prop, listBoundaryLoadTypes);
        }

        public void onvalidate(IUserObject entity, ISimProperty prop)
        {
            // Validation rebuilds the option list so it follows loads added, removed or
            // deactivated since activation.
            onactivate(entity, prop);
        }

        public string value2string(IUserObject load, ISimProperty prop, object val)
        {
            IDataObject CurrentBC = null;
            // This method is called when a value needs to be converted to string (e.g. for 'ValueString')
            // The value get imported from SimData to this routine. It could be the Id, or the Name of the boundary load, or
            //  an array of multipleIds
            if (val != null)
            {
                if (load is IMechanicalUserObject mcloud)
                {
                    SimulationDataAccess simData = null;

                    int IdObject = Convert.ToInt32(val);
                    // Without its own analysis the object is resolved against the first analysis
                    // in the data model; First throws when the list is empty.
                    if (mcloud != null && mcloud.Analysis == null)
                    {
                        // This is called maybe from a different analysis, controlling a load condition of another analysis
                        // Therefore it is ok to get the datamodel of mcCloud itself
                        var dm = _extApi.DataModel;
                        simData = new SimulationDataAccess(_extApi, dm.AnalysisList.First());
                    }
                    else if (mcloud != null)
                    {
                        simData = new SimulationDataAccess(_extApi, mcloud.Analysis);
                    }

                    if (simData != null)
                    {
                        List<IDataObject> theObjs = simData.BoundaryConditions.Cast<IDataObject>().ToList();
                        CurrentBC = theObjs.Find(o => o.Id == IdObject);
                    }
                }
            }

            // An unknown id or a suppressed load shows as an empty string rather than a stale
            // name.
            if (CurrentBC == null)
            {
                return "";
            }

            if (CurrentBC is IBoundaryLoadDataObject bcObject && bcObject.Suppressed)
            {
                return "";
            }

            return CurrentBC.Name;
        }

        public bool isvalid(IUserObject load, ISimProperty prop)
        {
            // This method is called once the user has specified a new value for the property. 
            // The entity can check if value fits into the rules or not.
            return (prop.Value != null);
        }
    }
}
