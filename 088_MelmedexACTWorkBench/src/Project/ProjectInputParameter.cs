using System;
using Melmedex.ACT.Core.Utilities;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;
using Melmedex.Core.DataModel;

namespace Melmedex.ACT.WorkBench.Project
{
	/// <summary>
	/// The input parameter for a Workbench project.
	/// </summary>
	///
	public class ProjectInputParameter : ACTMarshalByRefObject
	{
		private Melmedex.Core.DataModel.DataReference _reference;

		public ProjectInputParameter(DataReference r)
		{
			_reference = r;
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{
				string n;

				// The entity is read under the container's read lock; the lock is released before
				// the value is returned.
				using (((IReadLockContainer)Melmedex.Core.Commands.CurrentContext.AsQueryContext).ContainerReadLock(_reference.Container))
				{
					n = Entity.Name;
				}

				return n;
			}
		}

		/// <summary>
		/// Gets the caption.
		/// </summary>
		/// <value>The displayed caption.</value>
		public string Caption
		{
			get
			{
				string c;

				using (((IReadLockContainer)Melmedex.Core.Commands.CurrentContext.AsQueryContext).ContainerReadLock(_reference.Container))
				{
					c = Entity.DisplayText;
				}

				return c;
			}
		}

		/// <summary>
		/// Gets the type.
		/// </summary>
		/// <value>The type as a string.</value>
		public string Type
		{
			get
			{
				string t;

				using (((IReadLockContainer)Melmedex.Core.Commands.CurrentContext.AsQueryContext).ContainerReadLock(_reference.Container))
				{
					t = Entity.ValueSpec.TypeString;
				}

				return t;
			}
		}

		/// <summary>
		/// Rebinds through the current query context on every access, so it needs an active
		/// context.
		/// </summary>
		private Melmedex.ParameterManager.Data.ParameterEntity Entity
		{
			get
			{
				return ((IExecutionContext)Melmedex.Core.Commands.CurrentContext.AsQueryContext).Project.Bind<Melmedex.ParameterManager.Data.ParameterEntity>(_reference);
			}
		}

		public object Value
		{
			get
			{
				return GetParameterValueQuery.InvokeAndWait(_reference);
			}
			set
			{
				// The base design point query runs before every set; its result is not used.
				GetBaseDesignPointQuery.InvokeAndWait(); // hack to get around AQ35587 until it gets fixed

				// The value is sent as its ToString() text; a null value throws here.
				var v = value.ToString();
				SetParameterCommand.InvokeAndWait(_reference, v);
			}
		}
	}
}
