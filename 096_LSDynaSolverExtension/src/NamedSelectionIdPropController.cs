/*
 * Validates a numeric id property on a user load. The id must differ from the same-named property
 * on every other unsuppressed load under any user object whose name matches this load's parent. A
 * clash logs an error through the mechanical application and fails validation; otherwise the
 * result falls through to a non-null check of the property value.
 */
namespace LSDynaSolverExtension
{

    using Melmedex.ACT.Interfaces.Mechanical;
    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.Mechanical;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Property controller class for Named Selection
    /// </summary>
    public class NamedSelectionIdPropController
    {
        private readonly IMechanicalExtAPI _api;
        private readonly IUserObject _load;
        private readonly ISimProperty _prop;

        /// <summary>
        /// Keeps the extension API for error logging; isvalid works on the load and property passed
        /// to it.
        /// </summary>
        public NamedSelectionIdPropController(IMechanicalExtAPI api, IUserObject load, ISimProperty prop)
        {
            this._api = api;
            this._load = load;
            this._prop = prop;
        }

        public bool isvalid(IUserObject load, ISimProperty prop)
        {
            int currentId = 0;

            // When ValueString is not an integer, the uniqueness scan is skipped and only the
            // final null check decides.
            var parsable = Int32.TryParse(prop.ValueString, out currentId);

            if (parsable)
            {
                var parentLoad = load.Parent as IUserObject;
                var listExistingIdsperItsNameSel = new List<int>();
                if (parentLoad != null)
                {
                    var parentName = parentLoad.Name;
                    // The data model is looked up as the parent's parent; if it is not one, no
                    // sibling ids are collected and no conflict can be found.
                    var dataModel = parentLoad.Parent as IMechanicalDataModel;
                    if (dataModel != null)
                    {
                        // Matching by name means every user object sharing the parent's name is
                        // scanned, not only the parent itself.
                        var parentNamedSels = dataModel.UserObjects.ToList().FindAll(o => o.Name == parentName);
                        foreach (var namedsel in parentNamedSels)
                        {
                            var otherloads = namedsel.Children;
                            foreach (var otherload in otherloads)
                            {
                                var mecaLoad = otherload as IMechanicalUserLoad;
                                if (mecaLoad != null)
                                {
                                    if (mecaLoad.Suppressed)
                                    {
                                        continue; // suppressed
                                    }
                                }
                                // Skipping the load being validated keeps its own value from
                                // counting as a conflict.
                                if (otherload.Id == load.Id)
                                {
                                    continue; // it's the same user load
                                }
                                // Sibling values go through Convert.ToInt32, so a null becomes 0
                                // and non-numeric text is skipped.
                                try
                                {
                                    listExistingIdsperItsNameSel.Add(Convert.ToInt32(otherload.Properties.GetByName(prop.Name).Value));
                                }
                                catch (FormatException)
                                {
                                    continue; // non-numeric id cannot conflict with a numeric one
                                }
                            }
                        }
                    }
                    // Example: this load holds 5 and a sibling holds 5, so one match is found and
                    // validation fails; a sibling with a null value counts as 0 and clashes only
                    // with an id of 0.
                    var listConflictingIds = listExistingIdsperItsNameSel.FindAll(o => o == currentId);
                    if (listConflictingIds.Count > 0) // Id is not unique among the one of ids from the current user managed named selection object
                    {
                        var message = "This Id must be unique among user managed Named Selection";
                        this.WriteErrorMessage(message);
                        return false;
                    }
                }
            }

            // Reached when the id is unparsable or unique; a null Value still fails here.
            return prop.Value != null; // chain independant checks
        }

        /// <summary>
        /// Logs only when the API's application is a MechanicalApplication; otherwise the message
        /// is dropped.
        /// </summary>
        protected void WriteErrorMessage(string message)
        {
            var mechApp = ((Melmedex.ACT.Interfaces.Common.IApplicationExtAPI<Melmedex.ACT.Interfaces.Common.IMechanicalApplication>)_api).Application as MechanicalApplication;
            if (mechApp != null)
            {
                mechApp.LogError(message);
            }
        }

    }
}
