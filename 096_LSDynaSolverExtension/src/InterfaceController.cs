using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;
using MechanicalTools;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Core;
using System.Collections;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Core.SimData;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// InterfaceController
    /// </summary>
    public static class InterfaceController
    {
        #region Methods

        /// <summary>
        /// OnactiveObjectChange: hides/shows menus based on active object
        /// </summary>
        /// <param name="activeObj"></param>
        /// <param name="location"></param>
        /// <param name="api"></param>
        public static void OnactiveObjectChange(IDataModelObject activeObj, ObjectLocationEnum location, IMechanicalExtAPI api)
        {
            // Without a MechanicalApplication nothing is changed, so the toolbars keep whatever
            // state they had.
            MechanicalApplication app = api.Application as MechanicalApplication;
            if (app != null)
            {
                // make sure this is pure LSDYNA or Restart LSDYNA analysis: hide the toolbars whatever the object selection
                if (activeObj is IAnalysis)
                {
                    // Only an analysis node can veto the toolbars outright; for any other object
                    // the decision falls to the switch below.
                    IAnalysis analysis = (IAnalysis)activeObj;
                    string solver = analysis.SolverName; // get solver id to choose which is active
                    // Any solver id other than these two exact strings counts as foreign, and both
                    // toolbar sets are hidden before returning.
                    if (!(solver == "LSDYNA@LSDYNA" || solver == "RestartLSDYNA@LSDYNA"))
                    {
                        HidePreToolbars(api);
                        HidePostToolbars(api);
                        return;
                    }
                }
                // An analysis that passed the solver check still goes through this switch, which
                // decides from its object type.
                switch (activeObj.ObjectType)
                {
                    case ObjectTypeEnum.UserObject:
                    case ObjectTypeEnum.UserLoad: // usual: means one Mechanical User Entity
                        InterfaceController.ShowHideToolbarsByLocation(location, api, activeObj);
                        break;
                    case ObjectTypeEnum.UserSolver:
                    case ObjectTypeEnum.UserCommand:
                        HidePreToolbars(api);
                        HidePostToolbars(api);
                        break;
                    // Leaving the toolbars as they are means the last decided state persists until
                    // a user entity, solver or command is selected.
                    default:
                        // In other cases we can not decide: do nothing
                        // Old toolbars state is kept
                        break;
                }
            }
        }

        /// <summary>
        /// ShowHideToolbarsByLocation: choose which toolbar (pre/post)
        /// to show or hide based on location
        /// this updates visibility changes
        /// </summary>
        /// <param name="location"></param>
        /// <param name="api"></param>
        /// <param name="activeObj"></param>
        private static void ShowHideToolbarsByLocation(ObjectLocationEnum location, IMechanicalExtAPI api, IDataModelObject activeObj)
        {
            // The Post location shows post and hides pre; any location other than Post, Analysis
            // or Environment changes nothing.
            if (location == ObjectLocationEnum.Post)
            {
                ShowPostToolbars(api);
                HidePreToolbars(api);
            }
            else if (location == ObjectLocationEnum.Analysis || location == ObjectLocationEnum.Environment)
            {
                // Default processing: all other non pre and non post are supposed to be setup features
                ShowPreToolbars(api);
                // Pre is shown first and then may be hidden again below for restarts, so the order
                // of these calls sets the final state.
                HidePostToolbars(api);

                IAnalysis an = null;
                if (activeObj is IAnalysis)
                {
                    an = activeObj as IAnalysis;
                }
                if ((activeObj is IMechanicalUserObject))
                {
                    // A user object takes its analysis from its own Analysis property; if it is
                    // also an IAnalysis, this value wins over the one above.
                    an = ((IMechanicalUserObject)activeObj).Analysis;
                }
                if (an != null)
                {
                    string solverName = an.SolverName;
                    if (solverName == "RestartLSDYNA@LSDYNA")
                    {
                        // Every restart type except full restart hides the setup toolbars, which
                        // also hides the small restart toolbar.
                        if (an.Solver.Properties.GetByName("Restart Type").ValueString != LSDynaSolverExtension.ID_FullRestart)
                            HidePreToolbars(api);
                        // A small restart then shows only its own toolbar, so the hide above must
                        // run before this show.
                        if (an.Solver.Properties.GetByName("Restart Type").ValueString == LSDynaSolverExtension.ID_SmallRestart)
                            ShowSmallRestartToolbars(api);
                    }
                }
            }
        }


        internal static void ShowPreToolbars(IMechanicalExtAPI api)
        {
            ShowToolbarByName(api, "LSDYNA Pre");
        }

        private static void NonUIThreadedShowToolbarByName(IMechanicalExtAPI api, string toolbarCaption)
        {
            // The list is a snapshot copy, so the lock guards that copy and not the application's
            // own toolbar collection.
            List<IToolbar> toolbars = api.UserInterface.Toolbars.ToList();
            lock (((ICollection)toolbars).SyncRoot)
            {
                // Caption matching is exact and case-sensitive; a missing toolbar is skipped
                // without any error.
                var tlb = toolbars.Find(o => o.Caption == toolbarCaption);
                if (tlb != null)
                {
                    try
                    {
                        tlb.Visible = true;
                    }
                    catch(Exception e)
                    {
                        // A failure to change visibility is only logged, so one toolbar's error
                        // never stops the caller.
                        api.Application.LogError(e.Message);
                    }
                }
            }
        }

        private static void ShowToolbarByName(IMechanicalExtAPI main, string toolbarCaption)
        {
            // The api and caption are packed into one object array because InvokeUIThread passes a
            // single argument to the delegate.
            object[] argument = { main, toolbarCaption };
            Func<object, object> f = delegate (object o)
            {
                object[] os = o as object[];
                if (os != null)
                {
                    // Anything other than a two-element array, or a null api or empty caption,
                    // makes the delegate do nothing.
                    if (os.Length == 2)
                    {
                        IMechanicalExtAPI api = os[0] as IMechanicalExtAPI;
                        string str = os[1] as String;
                        if (api != null && !string.IsNullOrEmpty(str))
                            NonUIThreadedShowToolbarByName(api, str);
                    }
                }
                // The return value is not used; the Func signature needs one.
                return true;  // Returns some value
            };
            // The toolbar change is sent to the UI thread, so this method may be called from any
            // thread.
            main.Application.InvokeUIThread(f, argument);
        }

        internal static void HidePreToolbars(IMechanicalExtAPI api)
        {
            // Hiding pre always hides the small restart toolbar as well, so it cannot stay visible
            // on its own.
            HideToolbarByName(api, "LSDYNA Pre");
            HideToolbarByName(api, "LSDYNA Small Restart");
        }

        internal static void ShowSmallRestartToolbars(IMechanicalExtAPI api)
        {
            ShowToolbarByName(api, "LSDYNA Small Restart");
        }
        private static void NonUIThreadedHideToolbarByName(IMechanicalExtAPI api, string toolbarCaption)
        {
            List<IToolbar> toolbars = api.UserInterface.Toolbars.ToList();
            lock (((ICollection)toolbars).SyncRoot)
            {
                var tlb = toolbars.Find(o => o.Caption == toolbarCaption);
                if (tlb != null)
                {
                    try
                    {
                        tlb.Visible = false;
                    }
                    catch (Exception e)
                    {
                        api.Application.LogError(e.Message);
                    }
                }
            }
        }

        private static void HideToolbarByName(IMechanicalExtAPI main, string toolbarCaption)
        {
            // The same argument packing as in ShowToolbarByName is used, for the same
            // single-argument reason.
            object[] argument = { main, toolbarCaption };
            Func<object, object> f = delegate (object o)
            {
                object[] os = o as object[];
                if (os != null)
                {
                    if (os.Length == 2)
                    {
                        IMechanicalExtAPI api = os[0] as IMechanicalExtAPI;
                        string str = os[1] as String;
                        if (api != null && !string.IsNullOrEmpty(str))
                            NonUIThreadedHideToolbarByName(api, str);
                    }
                }
                return true;  // Returns some value
            };
            main.Application.InvokeUIThread(f, argument);
        }

        internal static void ShowPostToolbars(IMechanicalExtAPI api)
        {
            ShowToolbarByName(api, "LSDYNA Post");
        }

        internal static void HidePostToolbars(IMechanicalExtAPI api)
        {
            HideToolbarByName(api, "LSDYNA Post");
        }

        /// <summary>
        /// CanAdd
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="objName"></param>
        /// <returns></returns>
        public static bool CanAdd(IDataModelObject parent, string objName)
        {
            if (parent is IAnalysis) // can not be a subobject
            {
                IAnalysis analysis = parent as IAnalysis;
                string solver = analysis.SolverName; // get solver id to choose which is active

                // Imported Stresses and Dynain are decided only by solver match and uniqueness,
                // ahead of the licence and restart checks.
                if (objName == "Imported Stresses")
                    return InterfaceController.CanAddUniqueInMechanicalAPDL(parent, objName, solver);
                if (objName == "Dynain")
                    return InterfaceController.CanAddUniqueInLSDYNA(parent, objName, solver);
                // ImportedStresses can only be added with an MELMEDEX solver: not LSDYNA
                // All LoadObjects are compatible with LSDYNA
                // so if solver is not LSDYNA: disallow: "other solver" should not be possible
                if (!(solver == "LSDYNA@LSDYNA" || solver == "RestartLSDYNA@LSDYNA"))
                    return false;
                // With no solver the restart property and the licence cannot be read, so adding is
                // refused.
                if (analysis.Solver == null)
                    return false;
                Extension extension = analysis.Solver.Extension as Extension;
                // If the extension cannot be cast, the licence check is skipped and the later
                // rules still apply.
                if (extension != null)
                {
                    IMechanicalExtAPI extapi = extension.ExtensionAPI as MechanicalExtensionAPI;
                    SimulationDataAccess sr = new SimulationDataAccess(extapi, analysis);
                    // Perform simu tasks
                    // Check the license for the LS-DYNA solver
                    if (!sr.HaveAnyLicense())
                    {
                        return false;
                    }
                }
                // This always holds after the solver check above, so the final return false is
                // reached only if that check changes.
                if (solver == "LSDYNA@LSDYNA" || solver == "RestartLSDYNA@LSDYNA") // ACT const are read-only
                {
                    if (solver == "LSDYNA@LSDYNA")
                    {
                        // These objects are refused in a plain LS-DYNA analysis, so they are only
                        // offered in restart analyses.
                        if (objName == "StiffnessSwitch" || objName == "Change Velocity" || objName == "Change Rigid Body Velocity"
                            || objName == "Delete Body" || objName == "Delete Contact" || objName == "Delete Elements")
                            return false;
                    }
                    if (solver == "RestartLSDYNA@LSDYNA")
                    {
                        ISimProperty restart_prop = analysis.Solver.Properties.GetByName("Restart Type");
                        // For pressure and contact force outputs, small and simple restarts accept
                        // them at once, before the simple-restart refusal below.
                        if (objName == "Normal Pressure" || objName == "Shear Pressure" || objName == "Contact Force")
                        {
                            if (restart_prop.ValueString == LSDynaSolverExtension.ID_SmallRestart || restart_prop.ValueString == LSDynaSolverExtension.ID_Simple_Restart)
                                return true;
                        }
                        // Apart from the three outputs above, a simple restart accepts no object.
                        if (restart_prop.ValueString == LSDynaSolverExtension.ID_Simple_Restart)
                            return false;
                        if (restart_prop.ValueString == LSDynaSolverExtension.ID_FullRestart)
                        {
                            if (objName == "Delete Body" || objName == "Delete Contact" || objName == "Delete Elements"
                                || objName == "Normal Pressure" || objName == "Shear Pressure" || objName == "Contact Force")
                                return false;
                        }
                        if (extension != null)
                        {
                            // For a small restart the object's own "restart_type" attribute
                            // decides; a missing definition or attribute leaves the list empty and
                            // the object is refused.
                            Melmedex.ACT.Core.SimData.SimDataDefinition d = extension.ApplicationContext.GetObjectDefinition<SimLoad>(extension, objName);
                            List<string> restart_type = new List<string>();
                            if (d != null && d.CustomAttributes.Contains("restart_type"))
                            {
                                string restart_type_str = d.CustomAttributes.GetStringValue("restart_type");
                                // The attribute may hold several types joined by '|', for example
                                // "a|b" gives the entries "a" and "b".
                                if (restart_type_str != null && restart_type_str.Contains('|'))
                                {
                                    restart_type.AddRange(restart_type_str.Split('|')); // split it and add all individually
                                }
                                else
                                {
                                    restart_type.Add(restart_type_str);
                                }
                            }
                            if (restart_prop.ValueString == LSDynaSolverExtension.ID_SmallRestart)
                            {
                                if (restart_type.Contains(LSDynaSolverExtension.ID_SmallRestart))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false; // small restart only expect RIGID BODY ONLY models
                                }
                            }
                        }
                    }
                    // Full restarts and any unlisted restart type reach here and accept the
                    // object.
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// MechanicalIsReady: look if Mechanical is ready or if it is still connecting
        /// </summary>
        /// <param name="api"></param>
        /// <returns></returns>
        public static bool MechanicalIsReady(IMechanicalExtAPI api)
        {
            return SimulationDataAccess.MechanicalIsReady(api);
        }
        #region util methods

        /// <summary>
        /// CanAddUniqueOnParent: Is it possible to add this load at this entity level
        /// because "this type" is unique on its Parent (entity can be for example a CylindricalSupport: parent is its
        /// support group so that kind of object is unique on a by-Support basis)
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="loadName"></param>
        /// <param name="message"></param>
        /// <param name="api"></param>
        /// <returns></returns>
        public static bool CanAddUniqueOnParent(IDataModelObject parent, string loadName, string message, IMechanicalExtAPI api)
        {
            UserLoad entity = parent as UserLoad;
            if (entity != null)
            {
                var m = api.DataModel.AnalysisList;
                if (m == null)
                {
                    return false;
                }
                // An empty analysis list is read as a model not yet attached, so adding is
                // allowed.
                if (m.Count == 0) // Is used when not attached to mechanical model yet
                {
                    return true;
                }
                // Only the first analysis with the plain LS-DYNA solver id is checked; restart
                // analyses are not searched.
                IAnalysis analysis = m.FirstOrDefault(o => o.SolverName == "LSDYNA@LSDYNA");
                if (analysis == null)
                {
                    return false; // no LSDYNA analysis found
                }
                var entities = entity.Children;
                if (entities != null)
                {
                    // There is an object parent (ie CylindricalSupport is parent of InstabilityControl
                    var restrictedList = entities.ToList().FindAll(o => o.Name == loadName && o is IMechanicalUserLoad userLoad && !userLoad.Suppressed);

                    try
                    {
                        IUserSolver solver = analysis.Solver;
                        if (solver != null)
                        {
                            Extension extension = solver.Extension as Extension;
                            if (extension != null)
                            {
                                MechanicalExtensionAPI extapi = extension.ExtensionAPI as MechanicalExtensionAPI;
                                if (extapi != null)
                                {
                                    SimulationDataAccess sr = new SimulationDataAccess(extapi, analysis);
                                    // Perform simu tasks
                                    // Check the license for the LS-DYNA solver
                                    if (!sr.HaveAnyLicense())
                                    {
                                        return false;
                                    }
                                    if (restrictedList.Count > 0)
                                    {
                                        MechanicalApplication app = extapi.Application as MechanicalApplication;
                                        if (app != null)
                                        {
                                            app.LogInfo(message);
                                        }
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    catch (NullReferenceException e)
                    {
                        // A null reference during the lookup is only written to the console and
                        // falls through to allow adding.
                        System.Console.WriteLine(e);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// CanAddUniqueAtModelLevel: Is it possible to add this load at model level
        /// because "this type" is unique on Analysis level (ie object is not nested
        /// under an entity)
        /// </summary>
        /// <param name="model"></param>
        /// <param name="loadName"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool CanAddUniqueAtModelLevel(IDataModelObject model, string loadName, string message)
        {
            // Second case: the load is to be added at Mechanical level: Children of Model
            Melmedex.ACT.Mechanical.MechanicalDataModel en = model as Melmedex.ACT.Mechanical.MechanicalDataModel;
            if (en != null)
            {
                var m = en.AnalysisList;
                if (m == null)
                {
                    return false;
                }
                if (m.Count == 0) // Is used when not attached to mechanical model yet
                {
                    return true;
                }
                IAnalysis analysis = m.FirstOrDefault(o => o.SolverName == "LSDYNA@LSDYNA");
                if (analysis == null)
                {
                    return false; // no LSDYNA analysis found
                }
                var entities = en.UserObjects;
                if (entities != null)
                {
                    // Duplicates are counted by name among the model's user objects; suppressed
                    // ones are ignored.
                    var restrictedList = entities.ToList().FindAll(o => o.Name == loadName && o is IMechanicalUserLoad userLoad && !userLoad.Suppressed);

                    try
                    {
                        IUserSolver solver = analysis.Solver;
                        if (solver != null)
                        {
                            Extension extension = solver.Extension as Extension;
                            if (extension != null)
                            {
                                MechanicalExtensionAPI extapi = extension.ExtensionAPI as MechanicalExtensionAPI;
                                if (extapi != null)
                                {
                                    SimulationDataAccess sr = new SimulationDataAccess(extapi, analysis);
                                    // Perform simu tasks
                                    // Check the license for the LS-DYNA solver
                                    if (!sr.HaveAnyLicense())
                                    {
                                        return false;
                                    }
                                    if (restrictedList.Count > 0)
                                    {
                                        MechanicalApplication app = extapi.Application as MechanicalApplication;
                                        if (app != null)
                                        {
                                            app.LogInfo(message);
                                        }
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    catch (NullReferenceException e)
                    {
                        // As in CanAddUniqueOnParent, a null reference here ends in allowing the
                        // add.
                        System.Console.WriteLine(e);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Determine if the ct variable contains only entity variable
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="message"></param>
        /// <param name="mechanicalExtApi"></param>
        /// <returns></returns>
        public static bool ContainsOnlyEntity(IUserObject entity, string message, IMechanicalExtAPI mechanicalExtApi)
        {
            // We have an Instability control parent: can't be added at the model level
            // Check if this entity has already an InstabilityControl
            var tmp = mechanicalExtApi.DataModel;
            var tmp2 = tmp.UserObjects;
            // The entity itself is counted, so more than one match means a duplicate exists, and
            // one match is allowed.
            var restrictedList = tmp2.ToList().FindAll(o => (o as IMechanicalUserLoad) is IMechanicalUserLoad && (o.Name == entity.Name && !(o as IMechanicalUserLoad).Suppressed));
            if (restrictedList.Count > 1)
            {
                MechanicalApplication app = mechanicalExtApi.Application as MechanicalApplication;
                if (app != null)
                {
                    app.LogError(message);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// CanAddUniqueInMechanicalAPDL
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="loadName"></param>
        /// <param name="analysisName"></param>
        /// <returns></returns>
        public static bool CanAddUniqueInMechanicalAPDL(IDataModelObject parent, string loadName, string analysisName)
        {
            // The solver id must equal "MELMEDEX" exactly; any other id refuses the object.
            return InterfaceController.CanAddUniqueInSolver(parent, loadName, analysisName, "MELMEDEX");
        }

        /// <summary>
        /// CanAddUniqueInSolver: is it possible to add this load to the parent
        /// as it is not Unique
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="loadName"></param>
        /// <param name="analysisName"></param>
        /// <param name="solverName"></param>
        /// <returns></returns>
        private static bool CanAddUniqueInSolver(IDataModelObject parent, string loadName, string analysisName, string solverName)
        {
            // The analysis solver id has to match the required one before uniqueness is checked.
            if (analysisName != solverName)
            {
                return false;
            }
            if (parent is IAnalysis)
            {
                var children = (parent as IAnalysis).LoadObjects;
                // Only one unsuppressed load with this name may exist on the analysis; the count
                // check below refuses any second one.
                var restrictedList = children.ToList().FindAll(o => o as IMechanicalUserLoad is IMechanicalUserLoad && (o.Name == loadName && !(o as IMechanicalUserLoad).Suppressed));
                if (restrictedList.Count >= 1)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// CanAddUniqueInLSDYNA: is it possible to add this load to the parent as it is not Unique
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="loadName"></param>
        /// <param name="analysisName"></param>
        /// <returns></returns>
        public static bool CanAddUniqueInLSDYNA(IDataModelObject parent, string loadName, string analysisName)
        {
            // The object is allowed if either the plain or the restart LS-DYNA solver id matches;
            // uniqueness is checked the same way in both cases.
            return InterfaceController.CanAddUniqueInSolver(parent, loadName, analysisName, "LSDYNA@LSDYNA") || InterfaceController.CanAddUniqueInSolver(parent, loadName, analysisName, "RestartLSDYNA@LSDYNA");
        }
        #endregion util methods
        #endregion Methods

    }
}
