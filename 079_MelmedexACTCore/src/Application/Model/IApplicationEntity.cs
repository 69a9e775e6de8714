using System;
using System.Collections.Generic;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Core.Application.Model;

namespace Melmedex.ACT.Core.Application.Model
{
	/// <summary>
	/// Implements IDisposable, so whoever creates an entity must dispose of it.
	/// </summary>
	public interface IApplicationEntity : IApplicationObject, IDisposable
	{
		/// <summary>
		/// The object can wrap instance (load or result).
		/// </summary>
		SimEntity Entity { get; }

		/// <summary>
		/// This metho is used to bind or unbind a new wrapping object instance.
		/// </summary>
		void BindEntity(SimEntity entity, bool isFirst);

		/// <summary>
		/// Notification about the changes for any entity parameter.
		/// </summary>
		void NotifyChange();

		/// <summary>
		/// makes object an active object in object explorer if applicable
		/// </summary>
		void SetAsActiveObject();

		/// <summary>
		/// Returns a collection of IDs of default geometry objects.
		/// </summary>
		IEnumerable<int> DefaultGeometryIds { get; }

		/// <summary>
		/// Return a default location selection.
		/// </summary>
		ISelectionInfo DefaultScoping { get; }
	}
}
