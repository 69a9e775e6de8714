/*
 * Declares a component that registers and unregisters simulation data definitions and binds
 * simulation entities to application objects, either to a new object under a parent at a location
 * or to an existing one. It also writes and reads its state through binary streams.
 * IDataModelProvider separately exposes an untyped data model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.Application.DataModel
{
	[Published]
	public interface IDataModelProvider
	{
		[Published]
		object DataModel { get; }
	}

	public interface IObjectManager
	{
		IEnumerable<Type> SupportedObjects { get; }

		void RegisterObjectDefinition(SimDataDefinition definition);
		void UnregisterObjectDefinition(SimDataDefinition definition);
		void BindEntityWithNewObject(SimEntity entity, object parent, ObjectLocationEnum location);
		void BindEntityWithExistingObject(SimEntity entity);
		void BindEntityWithExistingObject(SimEntity entity, object applicationObject);
		void UnbindEntity(SimEntity entity);
		void Save(BinaryWriter writer);
		void Resume(BinaryReader reader);
	}
}
