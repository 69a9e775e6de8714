/*
 * Lets a user pick a contact region, and optionally a body interaction, from the entity's
 * analysis. The property value is the picked object's integer Id, and -1 means nothing is picked.
 * onactivate lists Ids as invariant-culture strings. getvalue turns an Id back into the object and
 * returns null for suppressed ones. value2string turns an Id into the object's name. The
 * bdodyinteraction flag controls all three; it is true here and subclasses may clear it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACTLSDYNA.Interfaces;

using MechanicalTools;

using IContactRegion = MechanicalTools.IDualScopedContactDataObject;
using ContactType = MechanicalTools.ContactTypeEnum;
using System.Globalization;

namespace LSDynaSolverExtension
{
	public class SelectContact
	{
		private readonly IMechanicalExtAPI _extApi;
		protected bool bdodyinteraction = true;

		public SelectContact(IMechanicalExtAPI api, IUserObject entity, ISimProperty prop)
		{
			_extApi = api;
		}

		#region Call backs for select contact 
		public void onadd(IUserObject entity, ISimProperty prop)
		{
			// The value -1 matches no object, so getvalue returns null and value2string returns
			// "".
			prop.Value = -1;
		}

		public IDataObject getvalue(IUserObject load, ISimProperty prop, object val)
		{
			if (val == null)
			{
				return null;
			}

			// Convert.ToInt32 also accepts the stored option strings, so "12" becomes 12.
			int id = Convert.ToInt32(val);

			if (id != -1)
			{
				// Any other user object type gets null.
				if (load is IMechanicalUserObject)
				{
					SimulationDataAccess sda = new SimulationDataAccess(_extApi, ((IMechanicalUserObject)load).Analysis);

					// Contact regions come before body interactions, so Find returns a contact
					// region when both share an Id.
					List<IDataObject> objs = sda.ContactRegions.Cast<IDataObject>().ToList();
					if (bdodyinteraction)
					{
						objs.AddRange(sda.BodyInteractions);
					}

					// If nothing matches, found is null, both casts fail, and null is returned.
					IDataObject found = objs.Find(o => o.Id == id);

					IDualScopedContactDataObject dcontactobj = found as IDualScopedContactDataObject;
					if(dcontactobj != null && dcontactobj.Suppressed)
					{
						return null;
					}

					ISingleScopedContactDataObject scontactobj = found as ISingleScopedContactDataObject;
					if (scontactobj != null && scontactobj.Suppressed)
					{
						return null;
					}

					return found;	
				}
			}

			return null;
		}

		public void onactivate(IUserObject load, ISimProperty prop)
		{
			// Both option collections are cleared before the list is rebuilt, so no stale Ids
			// remain.
			prop.Options.Clear();
			SimulationDataAccess sda = new SimulationDataAccess(_extApi, ((IMechanicalUserObject)load).Analysis);

			prop.ClearOptions();

			IEnumerable<IContactRegion> contacts = sda.ContactRegions;
			IEnumerable<ISingleScopedContactDataObject> bodyintrs = sda.BodyInteractions;

			foreach (IContactRegion contact in contacts.Where((contact) => contact.Active()))
			{
				prop.AddOption(contact.Id.ToString(CultureInfo.InvariantCulture));
			}

			if (bdodyinteraction)
			{
				foreach (ISingleScopedContactDataObject bodyintr in bodyintrs)
				{
					// Only joint and generalized-joint body interactions are offered, but getvalue
					// and value2string resolve any body interaction Id.
					if (bodyintr.ContactType == ContactType.BodyInteraction_GeneralizedJoint
					|| bodyintr.ContactType == ContactType.BodyInteraction_Joint)
					{
						if (bodyintr.Active())
							prop.AddOption(bodyintr.Id.ToString(CultureInfo.InvariantCulture));
					}
				}
			}
		}

		public string value2string(IUserObject load, ISimProperty prop, object val)
		{
			IDataObject contactObj = null;

			if (val != null)
			{
				IMechanicalUserObject extLoad = load as IMechanicalUserObject;
				int id = Convert.ToInt32(val);
				SimulationDataAccess sda = null;

				// With no analysis, the first analysis of the data model is used; First throws if
				// that list is empty.
				if (extLoad != null && extLoad.Analysis == null)
				{
					IMechanicalDataModel model = _extApi.DataModel;
					sda = new SimulationDataAccess(_extApi, model.AnalysisList.First());
				}
				else if (extLoad != null)
				{
					sda = new SimulationDataAccess(_extApi, extLoad.Analysis);
				}

				if (sda != null)
				{
					List<IDataObject> objs = sda.ContactRegions.Cast<IDataObject>().ToList();
					if (bdodyinteraction)
					{
						objs.AddRange(sda.BodyInteractions);
					}
					contactObj = objs.Find(o => o.Id == id);
				}
			}

			if (contactObj == null)
				return "";

			return contactObj.Name;
		}

		/// <summary>
		/// Only a null value fails the check, so the unset value -1 counts as valid.
		/// </summary>
		public bool isvalid(IUserObject load, ISimProperty prop)
		{
			if (prop.Value == null)
				return false;

			return true;
		}
		#endregion

	}
}
