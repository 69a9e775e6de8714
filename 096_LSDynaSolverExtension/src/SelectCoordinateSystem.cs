/*
 * Lets a user pick a coordinate system by its integer Id, and -1 means nothing is picked. Systems
 * come from the entity's analysis, or from the data model when the entity has no analysis.
 * onactivate can narrow the choices with the property's "type_filter" attribute: ParseFilter
 * splits it into names and _getTypes maps them to enum values. getvalue and value2string resolve
 * the stored Id to the system or its name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Mechanical;
using System.Globalization;

namespace LSDynaSolverExtension
{
	public class SelectCoordinateSystem
	{
		private readonly IMechanicalExtAPI _extApi;

		public SelectCoordinateSystem(IMechanicalExtAPI api, IUserObject entity, ISimProperty prop)
		{
			_extApi = api;
		}

		#region Call backs for select coordinate system 
		public void onadd(IUserObject entity, ISimProperty prop)
		{
			prop.Value = -1;
		}

		static IEnumerable<string> ParseFilter(object filter)
		{
			// A null result means no filtering at all, which differs from an empty list.
			if (filter == null)
			{
				return null;
			}
			//The type filter may already be a list; just return it
			var list = filter as List<string>;
			if (list != null)
				return list;

			// A text filter is split on '|', so "Cartesian|cylindrical" gives ["Cartesian",
			// "cylindrical"].
			IEnumerable<string> stypes = filter.ToString().Split('|').ToList();
			return stypes;
		}

		public ICoordinateSystem getvalue(IUserObject load, ISimProperty prop, object val)
		{
			if (val == null)
			{
				return null;
			}

			IMechanicalUserObject extLoad = load as IMechanicalUserObject;
			if (extLoad != null)
			{
				int id = Convert.ToInt32(val);

				// With no analysis the data model is searched; if it is not a MechanicalDataModel,
				// the check below is false too and null is returned.
				if (extLoad.Analysis == null)
				{
					MechanicalDataModel model = _extApi.DataModel as MechanicalDataModel;
					if (model != null)
					{
						return model.CoordinateSystemById(id);
					}
				}

				if (extLoad.Analysis != null)
				{
					return extLoad.Analysis.CoordinateSystemById(id);
				}
			}

			return null;
		}

		public void onactivate(IUserObject load, ISimProperty prop)
		{
			prop.Options.Clear();
			var typeFilter = _getTypes(ParseFilter(prop.Attributes["type_filter"]));

			IEnumerable<ICoordinateSystem> list = new List<ICoordinateSystem>();
			//If its a component with no analysis associate, still want to allow
			//selection of coordinate systems
			IMechanicalUserObject extLoad = load as IMechanicalUserObject;
			// For an entity that is not an IMechanicalUserObject the list stays empty and no
			// options are added.
			if (extLoad != null && extLoad.Analysis == null)
			{
				MechanicalDataModel model = _extApi.DataModel as MechanicalDataModel;
				if (model != null)
				{
					list = model.CoordinateSystems;
				}
			}
			else if (extLoad != null)
			{
				list = extLoad.Analysis.CoordinateSystems;
			}

			foreach (ICoordinateSystem coordSystem in list)
			{
				// An empty filter list, such as one built only from unknown names, hides every
				// system.
				if (typeFilter == null || typeFilter.Contains(coordSystem.CoordinateSystemType))
				{
					prop.Options.Add(coordSystem.Id.ToString(CultureInfo.InvariantCulture));
				}
			}
		}

		public string value2string(IUserObject load, ISimProperty prop, object val)
		{
			ICoordinateSystem contactObj = null;

			if (val != null)
			{
				IMechanicalUserObject extLoad = load as IMechanicalUserObject;
				int id = Convert.ToInt32(val);
				// The else branch also runs when extLoad is null; umat is then null too and "" is
				// returned.
				if (extLoad != null && extLoad.Analysis == null)
				{
					MechanicalDataModel model = _extApi.DataModel as MechanicalDataModel;
					if (model != null)
					{
						contactObj = model.CoordinateSystemById(id);
					}
				}
				else
				{
					IMechanicalUserObject umat = load as IMechanicalUserObject;
					if (umat != null)
					{
						contactObj = umat.Analysis.CoordinateSystemById(id);
					}
				}
			}

			if (contactObj == null)
				return "";

			return contactObj.Name;
		}

		public bool isvalid(IUserObject load, ISimProperty prop)
		{
			// Only a null value fails, so the unset value -1 passes.
			if (prop.Value == null)
				return false;

			return true;
		}

		/// <summary>
		/// Parameter can be null, in cases where no type filter is needed
		/// </summary>
		/// <param name="strtypes"></param>
		/// <returns></returns>
		private List<CoordinateSystemTypeEnum> _getTypes(IEnumerable<string> strtypes)
		{
			// A null filter stays null, so onactivate lists every system type.
			if (strtypes == null)
				return null;

			var ouputList = new List<CoordinateSystemTypeEnum>();
			foreach (string str in strtypes)
			{
				// Names are compared in lower case, so "Spherical" and "SPHERICAL" match; unknown
				// names are skipped, so "Cartesian|polar" gives [Cartesian].
				if (str.ToLower() == "cartesian")
					ouputList.Add(CoordinateSystemTypeEnum.Cartesian);
				else if (str.ToLower() == "cylindrical")
					ouputList.Add(CoordinateSystemTypeEnum.Cylindrical);
				else if (str.ToLower() == "spherical")
					ouputList.Add(CoordinateSystemTypeEnum.Spherical);
			}

			return ouputList;
		}
		#endregion
	}
}
