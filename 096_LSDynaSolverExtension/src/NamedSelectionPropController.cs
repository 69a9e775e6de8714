/*
 * Adds a uniqueness rule on top of NamedSelectionObj validation. The selection chosen on a load
 * must not already be chosen in the same-named property of another unsuppressed load under user
 * objects named like this load's parent. A clash logs an error and returns false before the base
 * checks run; otherwise the base isvalid decides.
 */
namespace LSDynaSolverExtension
{
    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.Mechanical;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Property controller class for Named Selection
    /// </summary>
    public class NamedSelectionPropController : NamedSelectionObj
    {
        /// <summary>
        /// The base class keeps its API reference private, so this copy serves error logging here.
        /// </summary>
        private readonly IMechanicalExtAPI _api;
        private readonly IUserObject _load;

        public NamedSelectionPropController(IMechanicalExtAPI api, IUserObject load, ISimProperty prop) : base(api, load, prop)
        {
            this._api = api;
            this._load = load;
        }

        /// <summary>
        /// Declared with new, not override, so the duplicate check runs only when called through
        /// this type; a NamedSelectionObj reference reaches the base isvalid directly.
        /// </summary>
        public new bool isvalid(IUserObject load, ISimProperty prop)
        {
            // A value that is not a selection, including null, skips the scan and goes straight to
            // the base checks.
            var nameselectionInfo = prop.Value as Melmedex.ACT.Interfaces.Common.ISelectionInfo ;

            if (nameselectionInfo != null)
            {
                var nameselId = nameselectionInfo.Id;

                var parentLoad = load.Parent as IUserObject;
                var listExistingNameSelById = new List<int>();
                if (parentLoad !=null)
                {
                    var parentName = parentLoad.Name;
                    var dataModel = parentLoad.Parent as IMechanicalDataModel;
                    if (dataModel !=null)
                    {
                        var parentNamedSels = dataModel.UserObjects.ToList().FindAll(o => o.Name == parentName);
                        foreach (var namedsel in parentNamedSels)
                        {
                            var otherloads = namedsel.Children;
                            foreach (var otherload in otherloads)
                            {
                                var mecaLoad = otherload as IMechanicalUserLoad;
                                if (mecaLoad !=null)
                                {
                                    if (mecaLoad.Suppressed)
                                    {
                                        continue; // suppressed
                                    }
                                }
                                if (otherload.Id == load.Id)
                                {
                                    continue; // it's the same user load
                                }
                                // Siblings whose property holds no selection are ignored, so they
                                // never conflict.
                                var otherNamedselection = otherload.Properties.GetByName(prop.Name).Value as Melmedex.ACT.Interfaces.Common.ISelectionInfo;
                                if (otherNamedselection !=null)
                                {
                                    listExistingNameSelById.Add(otherNamedselection.Id);
                                }
                                

                            }
                        }
                    }
                    // Selections are compared by Id: if another load already holds selection 12
                    // and this one picks 12, one match is found and validation fails.
                    var listConflictingNameByselid = listExistingNameSelById.FindAll(o => o == nameselId);
                    if (listConflictingNameByselid.Count>0) // Id is not unique among the one of ids from the current user managed named selection object
                    {
                        var message = "This Named Selection is already managed by another User Managed Named Selection";
                        this.WriteErrorMessage(message);
                        return false;
                    }
                }
            }

            // The base update, event rewiring and scoping checks run only when no conflict was
            // found.
            return base.isvalid(load, prop); // chain independant checks
        }

        protected void WriteErrorMessage(string message)
        {
            // Logs only when the API's application is a MechanicalApplication; otherwise the
            // message is dropped.
            var mechApp = ((Melmedex.ACT.Interfaces.Common.IApplicationExtAPI<Melmedex.ACT.Interfaces.Common.IMechanicalApplication>)_api).Application as MechanicalApplication;
            if (mechApp != null)
            {
                mechApp.LogError(message);
            }
        }

    }
}
