/*
 * Forms the top of a simulation entity's property tree. It stores the owning entity and passes 0
 * as the base constructor's third argument. Its Display setting is Never, but Displayed always
 * reports true. Loading fills the child properties straight from the entity's XML data model.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Melmedex.Utilities;

using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.SimData;

namespace Melmedex.ACT.Core.SimData
{
	[Serializable]
	public class SimRootPropertyGroup : SimPropertyGroup
	{
		// ----------------------------------------
		public SimRootPropertyGroup(ApplicationAPI application, Extension extension, SimEntity entity)
			: base(application, extension, 0)
		{
			Entity = entity;
			Display = Interfaces.UserObject.PropertyDisplayEnum.Never;
		}

		// ========================================
		protected SimRootPropertyGroup(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		// ----------------------------------------
		public override bool Displayed
		{
			get
			{
				return true;
			}
		}
		// --------------------------------------------------
		public override void ReadDataModel(Tag dataModel, bool initCallbacks = true)
		{
			// The cast throws InvalidCastException unless the tag is an XML SimEntity. Only its
			// Properties collection is read, and initCallbacks is passed through unchanged.
			XmlDataModel.SimEntity xmlSimEntity = (XmlDataModel.SimEntity)dataModel;
			Properties.ReadDataModel(xmlSimEntity.Properties, initCallbacks);
		}
	}
}
