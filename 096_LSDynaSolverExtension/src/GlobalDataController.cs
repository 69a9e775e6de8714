/*
 * Handles a user object's lifecycle events. On init it logs a warning made of the entity caption
 * and the ID_GlobalDataDeprecated text. On generate and clear it passes the work to the controller
 * of the entity's "Datas" property, if that controller is an IAsciiFigureController. The nested
 * DataController fills that property's options through Glstat when it is activated.
 */
using System;

using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACTLSDYNA.Interfaces;
using Melmedex.ACT.Mechanical;

using LSDynaSolverExtension.Constants;

namespace LSDynaSolverExtension
{
	public class GlobalDataController
	{
		private const string Datas = "Datas";

		private readonly IMechanicalExtAPI _api;

		public GlobalDataController(IMechanicalExtAPI api, IMechanicalUserObject entity)
		{
			_api = api;
		}

		public void oninit(IUserObject entity)
		{
			string caption = entity.Caption;
			string warningCaption = caption + " " + LSDynaSolverExtension.ID_GlobalDataDeprecated;

			// The cast gives null for any other application type, and then no warning is logged.
			MechanicalApplication application = _api.Application as MechanicalApplication;

			if (application != null)
			{
				application.LogWarning(warningCaption);
			}
		}

		public bool ongenerate(IUserObject load, Func<int, string, bool> progressFunction)
		{
			ISimProperty dataProperty = load.Properties.GetByName(Datas);
			// If the controller is some other type, nothing is generated, but progress is still
			// reported and true returned.
			IAsciiFigureController c = dataProperty.Controller as IAsciiFigureController;
			if (c != null)
				c.ongenerate(load as IUserLoad, dataProperty);

			// Progress is reported as 100 without checking the forwarded call, and the callback's
			// return value is ignored.
			progressFunction(100, "Generating data...");

			return true;
		}

		public void oncleardata(IUserObject entity)
		{
			ISimProperty dataProperty = entity.Properties.GetByName(Datas);

			IAsciiFigureController c = dataProperty.Controller as IAsciiFigureController;
			if (c != null)
				c.oncleardata(entity as IUserLoad, dataProperty);
		}

		public class DataPropertyController
		{
			
		}

		public class DataController : LoadPropertySimpleControllerObjBase
		{
			public DataController(IMechanicalExtAPI api, IUserLoad load, ISimProperty property) : base(api, load, property)
			{
			}

			public override void onactivate(IUserObject entity, ISimProperty prop)
			{
				// The entity is passed as an IMechanicalUserObject, so any other user object type
				// arrives here as null.
				Glstat.SetProperty(entity as IMechanicalUserObject, prop);
			}
		}
	}
}
