/*
 * Fills the option list of a contact-choosing property with the contacts that can still be
 * deleted. On activation it reads the contact regions and body interactions of the entity's
 * analysis. It then gathers the contact ids already chosen by unsuppressed Delete Contact loads in
 * the linked analyses and removes those. The remaining active ones are offered under names built
 * by the inherited DecorateName.
 */
using System.Collections.Generic;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using System.Linq;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Math;
using Microsoft.Scripting.Utils;
using Melmedex = Melmedex.SolverManager.ServerLib;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Core;


namespace LSDynaSolverExtension
{
    public class DeleteContactController : PropertyControllerObjBase
    {
        public DeleteContactController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property)
            : base(api, entity, property)
        {
        }

        public override void onactivate(IUserObject entity, ISimProperty loadProperty)
        {
            var simulationDataAccess = new MechanicalTools.SimulationDataAccess(ExtApi, (entity as IMechanicalUserObject).Analysis);
            // Cleared first so each activation rebuilds the list instead of appending to what an
            // earlier activation added.
            loadProperty.ClearOptions();
            var contacts = simulationDataAccess.ContactRegions.ToList();
            var contactsWithSingleScope = simulationDataAccess.BodyInteractions.ToList();
            var analyses = simulationDataAccess.GetLinkedAnalysisList();
            var previousdeletedcontacts = new List<int>();
            foreach (var analysis in analyses)
            {
                var listOfDeleteContact = analysis.UserObjects.ToList().FindAll(o => o is IUserLoad && o.Name == "Delete Contact" && !(o as IUserLoad).Suppressed);
                foreach (var deleteContact in listOfDeleteContact)
                {
                    var contact = deleteContact.Properties.GetByName("Contact").ValueString;
                    // The stored value is a decorated name. The inherited GetIdFromDecoratedName
                    // turns it back into the numeric id that is matched below.
                    previousdeletedcontacts.Add(GetIdFromDecoratedName(contact));
                }
            }
            // Exclusion is by Id on both lists: if an earlier Delete Contact chose contact 7, a
            // region and a body interaction with Id 7 are both dropped.
            contacts.RemoveAll(o => previousdeletedcontacts.Contains(o.Id));
            contactsWithSingleScope.RemoveAll(o => previousdeletedcontacts.Contains(o.Id));
            foreach (var contact in contacts)
            {
                if (contact.Active())
                {
                    string decoratedName = DecorateName(contact);
                    loadProperty.AddOption(decoratedName);
                }
            }
            foreach (var contact in contactsWithSingleScope)
            {
                // Body interactions are offered only when they are contact or target surfaces,
                // and, like regions, only while active.
                if (contact.ContactType == MechanicalTools.ContactTypeEnum.ContactSurface || contact.ContactType == MechanicalTools.ContactTypeEnum.TargetSurface)
                {
                    if (contact.Active())
                    {
                        string decoratedName = DecorateName(contact);
                        loadProperty.AddOption(decoratedName);
                    }
                }
            }
        }

        /// <summary>
        /// Changing the selected contact triggers no further action.
        /// </summary>
        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
        }
    }
}
