/*
 * Drives an LS-Dyna contact-force result object whose "Contact" property holds a decorated name
 * that WBLSDynaModel turns back into an object id. The outer controller fills the orientation
 * choices and, on show, re-resolves the stored name against the analysis's current contact regions
 * and body interactions. On show it rewrites the text, clears it when no object has that id, and
 * suppresses the object when the matched contact is inactive. The nested ContactController lists
 * the active candidates and, on validation, sets "Location Method" and the visibility of
 * "Geometry" from the kind of object chosen. SideController offers a two-entry side choice.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;

namespace LSDynaSolverExtension
{
    public class RcForcObjectController : AsciiPostObjectController
    {
        public RcForcObjectController(IMechanicalExtAPI api, IMechanicalUserObject entity) : base(api, entity)
        {
            
        }

        /// <summary>
        /// Fills four orientation choices: the X, Y and Z axes and the resultant.
        /// </summary>
        protected override void FillOptions(IUserObject load, ISimProperty simProperty)
        {
            SetRcForcValuesChoices(load as IUserLoad, simProperty);
        }

        public override string FigurePropertyName => "Orientation";


        public void onshow(IUserObject load)
        {
            OnShowRcForc(load as IMechanicalUserLoad, _extApi);
        }

        private static void SetRcForcValuesChoices(IUserLoad load, ISimProperty property)
        {
            property.ClearOptions();
            property.AddOption(LSDynaSolverExtension.ID_XAxis);
            property.AddOption(LSDynaSolverExtension.ID_YAxis);
            property.AddOption(LSDynaSolverExtension.ID_ZAxis);
            property.AddOption(LSDynaSolverExtension.ID_Resultant);
        }

        /// <summary>
        /// Returns early when the stored name is null or empty, and does nothing when
        /// GetIdFromDecoratedName returns -1.
        /// </summary>
        private static void OnShowRcForc(IMechanicalUserLoad load, IMechanicalExtAPI main)
        {
            MechanicalTools.SimulationDataAccess da = new MechanicalTools.SimulationDataAccess(main, load.Analysis);

            string name = (string)load.Properties.GetByName("Contact").Value;
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            int id = WBLSDynaModel.GetIdFromDecoratedName(name);
            if (id != -1)
            {
                // Both kinds are cast to IDataObject so they share one list. Contact regions come
                // first, so Find returns the contact region when an id matches both kinds.
                List<IDataObject> contacts = da.ContactRegions.Cast<IDataObject>().ToList();
                contacts.AddRange(da.BodyInteractions);
                IDataObject containt = contacts.Find(o => o.Id == id);
                if (containt != null)
                {
                    // Re-decorating the found object keeps the shown name current if the object
                    // was renamed since it was picked.
                    string decorated = WBLSDynaModel.DecorateName(containt);
                    load.Properties.GetByName("Contact").ValueString = decorated;
                    // Unsuppressing first and then suppressing when inactive leaves the load
                    // suppressed exactly when its contact is inactive.
                    load.Suppressed = false;
                    if (!containt.Active())
                    {
                        load.Suppressed = true;
                    }
                }
                else
                {
                    // The stored id no longer matches any object, so the name is cleared.
                    // Suppressed keeps whatever value it had.
                    load.Properties.GetByName("Contact").ValueString = "";
                }
            }
        }


        public class ContactController
        {
            /// <summary>
            /// Only the API is kept; the handlers rebuild data access from it on each call.
            /// </summary>
            private readonly IMechanicalExtAPI _api;

            public ContactController(IMechanicalExtAPI api, IUserLoad load, ISimProperty property)
            {
                _api = api;
            }


            public void onactivate(IUserObject entity, ISimProperty prop)
            {
                SetRcConditionsList(entity as IMechanicalUserObject, prop, _api);
            }

            public void onvalidate(IUserObject entity, ISimProperty prop)
            {
                ValidateConditionList(entity as IMechanicalUserObject, prop, _api);
            }

            /// <summary>
            /// Builds the choice list from scratch: decorated names of active contact regions
            /// first, then active body interactions. Inactive objects never appear as choices.
            /// </summary>
            private static void SetRcConditionsList(IMechanicalUserObject loadObj, ISimProperty loadProperty, IMechanicalExtAPI main)
            {
                MechanicalTools.SimulationDataAccess da = new MechanicalTools.SimulationDataAccess(main, loadObj.Analysis);
            
                loadProperty.ClearOptions();

                var contacts = da.ContactRegions;
                var interactions = da.BodyInteractions;

                foreach (var contact in contacts)
                {
                    if (contact.Active())
                    {
                        string decorated = WBLSDynaModel.DecorateName(contact);
                        loadProperty.AddOption(decorated);
                    }
                }

                foreach (var interaction in interactions)
                {
                    // Body interactions of general-contact type are left out of the list even when
                    // active.
                    if (interaction.ContactType == MechanicalTools.ContactTypeEnum.GENERAL_CONTACT)
                    {
                        continue;
                    }
                    if (interaction.Active())
                    {
                        string decorated = WBLSDynaModel.DecorateName(interaction);
                        loadProperty.AddOption(decorated);
                    }
                }
            }


            /// <summary>
            /// Unlike OnShowRcForc, this searches contact regions and body interactions separately.
            /// If an id matches both, the interaction branch runs second, so "Body Interaction"
            /// with visible Geometry wins. With no match, neither property is changed.
            /// </summary>
            private static void ValidateConditionList(IMechanicalUserObject load, ISimProperty loadProperty, IMechanicalExtAPI main)
            {
                MechanicalTools.SimulationDataAccess da = new MechanicalTools.SimulationDataAccess(main, load.Analysis);

                string name = (string)load.Properties.GetByName("Contact").Value;
                if (string.IsNullOrEmpty(name))
                {
                    return;
                }
                int id = WBLSDynaModel.GetIdFromDecoratedName(name);
                if (id != -1)
                {
                    List<IDataObject> contacts = da.ContactRegions.Cast<IDataObject>().ToList();
                    IDataObject containt = contacts.Find(o => o.Id == id);
                    if (containt != null)
                    {
                        // A contact region defines the location itself, so the Geometry property
                        // is hidden.
                        load.Properties.GetByName("Location Method").ValueString = "Contact";
                        load.Properties.GetByName("Geometry").Visible = false;
                    }
                    List<IDataObject> interactions = da.BodyInteractions.Cast<IDataObject>().ToList();
                    IDataObject interaction = interactions.Find(o => o.Id == id);
                    if (interaction != null)
                    {
                        // A body interaction needs a geometry selection, so Geometry is shown.
                        load.Properties.GetByName("Location Method").ValueString = "Body Interaction";
                        load.Properties.GetByName("Geometry").Visible = true;
                    }
                }
            }
        }

        public class SideController : LoadPropertySimpleControllerObjBase
        {
            public SideController(IMechanicalExtAPI api, IUserLoad load, ISimProperty property) : base(api, load, property)
            {

            }
            /// <summary>
            /// The entity is cast with "as"; the filler uses only the property, so a non-IUserLoad
            /// entity still gets the choices.
            /// </summary>
            public override void onactivate(IUserObject entity, ISimProperty prop)
            {
                SetRcForcSideChoices(entity as IUserLoad, prop);
        
            }


            private static void SetRcForcSideChoices(IUserLoad load, ISimProperty property)
            {
                // Clearing before adding keeps repeated activations from duplicating the two side
                // choices.
                property.ClearOptions();
                property.AddOption(LSDynaSolverExtension.ID_Slave);
                property.AddOption(LSDynaSolverExtension.ID_Master);
            }
        }
    }
}
