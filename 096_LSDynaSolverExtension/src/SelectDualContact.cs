/*
 * Works like SelectContact, but limits the choice to contact regions by turning body interactions
 * off for listing, lookup and naming.
 */
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACTLSDYNA.Interfaces;

using MechanicalTools;

using IContactRegion = MechanicalTools.IDualScopedContactDataObject;
using ContactType = MechanicalTools.ContactTypeEnum;

namespace LSDynaSolverExtension
{
	public class SelectDualContact : SelectContact
	{
		public SelectDualContact(IMechanicalExtAPI api, IUserObject entity, ISimProperty prop):base(api, entity, prop)
		{
			// The base constructor has set the flag to true, and this overrides it before any
			// callback runs.
			bdodyinteraction = false;
		}
	}
}
