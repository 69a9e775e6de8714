/*
 * Combines a user object with a data model object, adding access to the user interface and data
 * model and an ObjectChanged event.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Utilities.Sdk;

using System;

namespace Melmedex.ACT.Interfaces.UserObject
{
	public interface ICustomUserObject : IUserObject, IDataModelObject
    {
		IUserInterface UserInterface { get; }
		ICustomDataModel DataModel { get; }
		event EventHandler ObjectChanged;
		void OnObjectChanged();
	}
}
