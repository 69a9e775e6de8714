/*
 * Abstract base for property controllers attached to a user load, result or solver; subclasses
 * implement onactivate and onvalidate. Its fill helpers rebuild a property's option list from the
 * boundary conditions or beam connections of the load's analysis, keeping only active items. Each
 * option is a decorated name made of the object's name, a NUL character and its id, and
 * GetIdFromDecoratedName turns a chosen option back into that id. The fill helpers act only when
 * Entity is a Mechanical user load; otherwise the property keeps its options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MechanicalTools;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Base class for property controllers - property extenders, etc.
    /// 
    /// </summary>
    public abstract class PropertyControllerObjBase
    {
        #region Private and Protected members

        /// <summary>
        /// Set by every constructor; the other reference fields are set only by the constructor for
        /// their own object kind and stay null otherwise.
        /// </summary>
        protected readonly IMechanicalExtAPI ExtApi;
        private readonly IUserSolver _solver;
        protected readonly IUserResult Result;

        /// <summary>
        /// The load whose analysis the fill helpers read; null for controllers built for a result
        /// or a solver, so those helpers then do nothing.
        /// </summary>
        protected readonly IUserLoad Entity;
        private ISimProperty _property;
        #endregion

        #region Abstract Methods
        public abstract void onactivate(IUserObject entity, ISimProperty prop);

        public abstract void onvalidate(IUserObject entity, ISimProperty prop);
        #endregion

        #region Constructors

        /// <summary>
        /// Controller for a load; this is the only constructor that enables the fill helpers.
        /// </summary>
        protected PropertyControllerObjBase(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property)
        {
            ExtApi = api;
            Entity = entity;
            _property = property;
        }

        protected PropertyControllerObjBase(IMechanicalExtAPI api, IUserResult result, ISimProperty property)
        {
            ExtApi = api;
            Result = result;
            _property = property;
        }

        protected PropertyControllerObjBase(IMechanicalExtAPI api, IUserSolver solver, ISimProperty property)
        {
            ExtApi = api;
            _solver = solver;
            _property = property;
        }

        #endregion


        /// <summary>
        /// Local helper methods
        /// </summary>
        #region Helper Methods

        public static string DecorateName(IDataObject obj)
        {
            // The NUL separator keeps the id apart from names that hold spaces or digits; for
            // example, a condition named "Support" with id 27 becomes "Support", NUL, "27".
            return obj.Name + '\0' + obj.Id;
        }

        public static string DecorateName(IAnalysis obj)
        {
            return obj.Name + '\0' + obj.Id;
        }


        /// <summary>
        /// Reads the id after the first NUL; the example "Support", NUL, "27" gives 27. A name with
        /// no NUL gives -1, and non-numeric text after the separator makes Convert.ToInt32 throw a
        /// FormatException.
        /// </summary>
        public static int GetIdFromDecoratedName(string name)
        {
            var index = name.IndexOf('\0');
            if (index != -1)
            {
                return Convert.ToInt32(name.Remove(0, index + 1));
            }

            return -1;
        }
        #endregion

        protected void FillPropertywithBoundaryConditions(ISimProperty prop)
        {
            var bcLoad = Entity as IMechanicalUserLoad;
            if (bcLoad != null)
            {
                var simulationDataAccess =
                    new SimulationDataAccess(ExtApi, bcLoad.Analysis);

                // Existing options are cleared before refilling, so a condition that was deleted
                // or deactivated does not stay selectable.
                prop.ClearOptions();

                var boundCond = simulationDataAccess.BoundaryConditions;
                foreach (var bc in boundCond)
                {
                    // Inactive boundary conditions are left out of the list.
                    if (bc.Active())
                    {
                        var name = DecorateName(bc);
                        prop.AddOption(name);
                    }
                }
            }
        }

        protected void FillWithLoads(ISimProperty prop)
        {
            var bcLoad = Entity as IMechanicalUserLoad;
            if (bcLoad != null)
            {
                var sda = new SimulationDataAccess(ExtApi, bcLoad.Analysis);

                prop.ClearOptions();

                var boundCond = sda.BoundaryConditions;

                // Only force and moment loads qualify; every other boundary load type is filtered
                // out.
                List<BoundaryLoadTypeEnum> validLoads = new List<BoundaryLoadTypeEnum>() { BoundaryLoadTypeEnum.Force, BoundaryLoadTypeEnum.Moment };
                var boundariesList = boundCond.ToList();
                var validLoadTemperatures = boundariesList.FindAll(o => validLoads.Contains(o.BoundaryLoadType));

                foreach (var bc in validLoadTemperatures)
                {
                    if (bc.Active())
                    {
                        var name = DecorateName(bc);
                        prop.AddOption(name);
                    }
                }
            }
        }

        protected void FillWithAccelerations(ISimProperty prop)
        {
            var bcLoad = Entity as IMechanicalUserLoad;
            if (bcLoad != null)
            {
                var sda = new SimulationDataAccess(ExtApi, bcLoad.Analysis);

                prop.ClearOptions();

                var boundCond = sda.BoundaryConditions;
                // Same pattern as FillWithLoads, but acceleration is the only accepted load type.
                List<BoundaryLoadTypeEnum> validAcceleration = new List<BoundaryLoadTypeEnum>() { BoundaryLoadTypeEnum.Acceleration };
                var boundariesList = boundCond.ToList();
                var validLoadTemperatures = boundariesList.FindAll(o => validAcceleration.Contains(o.BoundaryLoadType));

                foreach (var bc in validLoadTemperatures)
                {
                    if (bc.Active())
                    {
                        var name = DecorateName(bc);
                        prop.AddOption(name);
                    }
                }
            }
        }

        /// <summary>
        /// General form of the two filters above, taking the load types from the caller; an empty
        /// list still clears the options and leaves none.
        /// </summary>
        protected void FillWithLoadsInList(ISimProperty prop, List<BoundaryLoadTypeEnum> list)
        {
            var bcLoad = Entity as IMechanicalUserLoad;
            if (bcLoad != null)
            {
                var sda = new SimulationDataAccess(ExtApi, bcLoad.Analysis);

                prop.ClearOptions();

                var boundCond = sda.BoundaryConditions;
                var boundariesList = boundCond.ToList();
                var validLoadTemperatures = boundariesList.FindAll(o => list.Contains(o.BoundaryLoadType));

                foreach (var bc in validLoadTemperatures)
                {
                    if (bc.Active())
                    {
                        var name = DecorateName(bc);
                        prop.AddOption(name);
                    }
                }
            }
        }

        /// <summary>
        /// Lists active beam connections instead of boundary conditions, using the same decorated
        /// names.
        /// </summary>
        protected void FillWithBeamConnections(ISimProperty prop)
        {
            var bcLoad = Entity as IMechanicalUserLoad;
            if (bcLoad != null)
            {
                var sda = new SimulationDataAccess(ExtApi, bcLoad.Analysis);

                prop.ClearOptions();

                var bc = sda.BeamConnections;
                var listConns = bc.ToList();

                foreach (var con in listConns)
                {
                    if (con.Active())
                    {
                        var name = DecorateName(con);
                        prop.AddOption(name);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the property to exactly two options, No first and then Yes; it does not depend on
        /// any analysis.
        /// </summary>
        protected static void SetYesNoOptions(IUserLoad loadObj, ISimProperty loadProperty)
        {
            loadProperty.ClearOptions();
            loadProperty.AddOption(LSDynaSolverExtension.ID_NoPropertyValue);
            loadProperty.AddOption(LSDynaSolverExtension.ID_YesPropertyValue);
        }
    }
}
