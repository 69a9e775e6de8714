using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interop;
using Melmedex.Core.Units;

namespace Melmedex.ACT.Core.SimData
{
	/// <summary>
	/// Simulation load.
	/// </summary>
	[DataModelSimEntityMap("Load")]
	[DataModelSimEntityMap("Object")]
	// The following targets are needed for generic objects such as Thermal Load.
	[TargetObject(ObjectTypeEnum.Face, ObjectLocationEnum.Input, IsDefault = true, ApplyTo = "Object")]
	[TargetObject(ObjectTypeEnum.Face, ObjectLocationEnum.Input, IsDefault = true, ApplyTo = "Load")]
	[TargetObject(ObjectTypeEnum.Face, ObjectLocationEnum.Output, ApplyTo = "Object")]
	[TargetObject(ObjectTypeEnum.Edge, ApplyTo = "Object")]
	[TargetObject(ObjectTypeEnum.Part | ObjectTypeEnum.Body, ApplyTo = "Object")]
	[Serializable]
	public class SimLoad : SimEntity, IAAPLoad
	{
		/// <summary>
		/// Color of 3d graphics.
		/// </summary>
		[DataModelAttributeMap("Color")]
		public string Color
		{
			// This prints at least six uppercase hex digits, so 0x00FF00 gives "#00FF00".
			get { return string.Format("#{0:X6}", IntColor); }
			set
			{
				// Only values starting with '#' are applied; anything else is silently ignored.
				// Text that is not hex after the '#' makes int.Parse throw.
				if(!string.IsNullOrEmpty(value) && value[0] == '#')
					IntColor = int.Parse(value.Substring(1), NumberStyles.HexNumber);
			}
		}

		/// <summary>
		/// Gets or sets unit name or quantity name.
		/// </summary>
		[DataModelAttributeMap("Unit")]
		public string Unit
		{
			get { return QuantityName; }
			set
			{
				// Only known quantity names are accepted. Any other value, including null, leaves
				// QuantityName unchanged and raises no change notification.
				var names = UnitsManager.GetQuantityNames();
				if(names.Contains(value))
				{
					QuantityName = value;
					OnPropertyChanged("Unit");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether is defined load.
		/// </summary>
		[DataModelAttributeMap("IsLoad")]
		public bool IsLoad
		{
			get { return _isLoad; }
			set
			{
				// Setting the same value again raises no change notification.
				if (value.Equals(_isLoad))
					return;
				_isLoad = value;
				OnPropertyChanged("IsLoad");
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether is defined support.
		/// </summary>
		[DataModelAttributeMap("IsSupport")]
		public bool IsSupport
		{
			get { return _isSupport; }
			set
			{
				if (value.Equals(_isSupport))
					return;
				_isSupport = value;
				OnPropertyChanged("IsSupport");
			}
		}

		#region Construction / Destruction

		/// <summary>
		/// Construct.
		/// </summary>
		/// <param name="manager">Data manager.</param>
		public SimLoad(SimDataManager manager) : base(manager)
		{
		}

		/// <summary>
		/// Construct.
		/// </summary>
		/// <param name="manager">Data manager.</param>
		/// <param name="id">Entity identifier.</param>
		public SimLoad(SimDataManager manager, int id) : base(manager, id)
		{
		}

		/// <summary>
		/// Creates user entity for current simulation entity.
		/// </summary>
		/// <returns>Created user entity.</returns>
		protected override IUserObject CreateUserEntity()
		{
			return new UserLoad(this);
		}

		/// <summary>
		/// Gets user object.
		/// </summary>
		public new IUserLoad UserEntity
		{
			get { return (IUserLoad)base.UserEntity; }
		}

		/// <summary>
		/// Gets application object.
		/// </summary>
		public new IApplicationLoad ApplicationEntity
		{
			get { return (IApplicationLoad)base.ApplicationEntity; }
		}

		#endregion

		#region Generation

		/// <summary>
		/// Gets a value indicating whether can generate object for current simulation entity.
		/// </summary>
		/// <returns>True if can generate object, false otherwise.</returns>
		public bool CanGenerate()
		{
			return OnGenerateCallback != null;
		}

		/// <summary>
		/// Returns true iff all input objects have been generated.
		/// </summary>
		public bool OnGenerate()
		{
            // A load without a generate hook counts as fully generated.
            if(OnGenerateCallback == null)
                return true;

            ExtensionAPI actApi = Extension.ExtensionAPI;
            ProgressHelper helper = actApi.CreateProgressHelper();
            // The hook gets the progress helper's SetProgress, so it can report progress while it
            // generates.
            return OnGenerateCallback.Invoke(UserEntity, helper.SetProgress);
		}

		/// <summary>
		/// Called after object was generated.
		/// </summary>
		public void OnAfterGenerate()
		{
			if (OnAfterGenerateCallback != null)
				OnAfterGenerateCallback.Invoke(UserEntity);
		}

		#endregion

		#region Border condiotions

		/// <summary>
		/// OnGenerateCallback.
		/// </summary>
		[DataModelCallbackMap("OnGenerate")]
		protected OnGenerate OnGenerateCallback;

		/// <summary>
		/// OnAfterGenerateCallback.
		/// </summary>
		[DataModelCallbackMap("OnAfterGenerate")]
		protected OnDataStateChanged OnAfterGenerateCallback;

		/// <summary>
		/// Call back for getting pre-commands.
		/// </summary>
		[DataModelCallbackMap("GetPreCommands")]
		protected GetSolveCommands GetPreCommandsCallback;

		/// <summary>
		/// Call back for getting solve commands. Valid for static analysis, see time dependent method<see cref="GetSolveTimeDependentCommandsCallback"/> for transient analysis.
		/// </summary>
		[DataModelCallbackMap("GetSolveCommands")]
		protected GetSolveCommands GetSolveCommandsCallback;

		/// <summary>
		/// Call back for getting time dependent solve commands. This is used instead of <see cref="GetSolveCommandsCallback"/> in transient analysis.
		/// </summary>
		[DataModelCallbackMap("GetSolveCommands")]
		protected GetSolveTimeDependentCommands GetSolveTimeDependentCommandsCallback;

		/// <summary>
		/// Call back for getting post-commands.
		/// </summary>
		[DataModelCallbackMap("GetPostCommands")]
		protected GetSolveCommands GetPostCommandsCallback;

		/// <summary>
		/// Callback to get nodal values for display purposes.
		/// </summary>
		[DataModelCallbackMap("GetNodalValuesForDisplay")]
		protected GetNodeValues GetNodalValuesForDisplayCallback;

		/// <summary>
		/// Returns true iff we have any pre-commands.
		/// </summary>
		public bool HasPreCommands
		{
			get { return GetPreCommandsCallback != null; }
		}

		/// <summary>
		/// Returns true iff we have any solve-commands.
		/// </summary>
		public bool HasSolveCommands
		{
			get { return GetSolveCommandsCallback != null || GetSolveTimeDependentCommandsCallback != null; }
		}

		/// <summary>
		/// Returns true iff we have any post-commands.
		/// </summary>
		public bool HasPostCommands
		{
			get { return GetPostCommandsCallback != null; }
		}

		/// <summary>
		/// Returns commands for preprocessing.
		/// </summary>
		/// <returns>A string with commands; lines are separated with newline.</returns>
		public string GetPreCommands()
		{
			if (GetPreCommandsCallback == null)
				return "";

			// A "\n" newline keeps the command text independent of the platform's line ending.
			using (var writer = new StringWriter { NewLine = "\n" })
			{
				GetPreCommandsCallback.Invoke(UserEntity, writer);
				return writer.ToString();
			}
		}

		/// <summary>
		/// Returns solve commands. Only steady state currently supported.
		/// </summary>
		/// <returns>A string with commands; lines are separated with newline.</returns>
		public string GetSolveCommands(int step)
		{
			// If both solve hooks exist, the static one wins and the time-dependent one is never
			// called.
			if (GetSolveCommandsCallback == null && GetSolveTimeDependentCommandsCallback == null)
				return "";

			using (var writer = new StringWriter { NewLine = "\n" })
			{
				if (GetSolveCommandsCallback != null)
				{
					// Static commands are emitted only for step 1; every other step gets an empty
					// string.
					if (step != 1)
						return "";
					GetSolveCommandsCallback.Invoke(UserEntity, writer);
				}
				else
				{
					GetSolveTimeDependentCommandsCallback.Invoke(UserEntity, step, writer);
				}

				return writer.ToString();
			}
		}

		/// <summary>
		/// Returns commands for postprocessing.
		/// </summary>
		/// <returns>A string with commands; lines are separated with newline.</returns>
		public string GetPostCommands()
		{
			if (GetPostCommandsCallback == null)
			return "";

			using (var writer = new StringWriter { NewLine = "\n" })
			{
				GetPostCommandsCallback.Invoke(UserEntity, writer);
				return writer.ToString();
			}
		}

		/// <summary>
		/// Returns true if we have callback for getting nodal values.
		/// </summary>
		/// <returns>True iff we have callback for getting nodal values.</returns>
		public bool HasNodeValues()
		{
			return GetNodalValuesForDisplayCallback != null;
		}

		/// <summary>
		/// Computes values in interested nodes.
		/// </summary>
		/// <param name="dim">Dimension of arrays.</param>
		/// <param name="pNodeIds">Pointer to int array of node ids. In act python what comes in here is ct.POINTER(ct.c_int * len(node.ids))().</param>
		/// <param name="values">Pointer to a array of doubles; values for nodal results.</param>
		/// <returns>Number of nodes computed.</returns>
		public int NodeValues(int dim, IntPtr pNodeIds, IntPtr values)
		{
			int version = 0;

			// The node ids are copied out of native memory before the hook check, so pNodeIds must
			// point to at least dim ints even when no hook is set.
			var nodeIds = new int[dim];
			System.Runtime.InteropServices.Marshal.Copy(pNodeIds, nodeIds, 0, dim);

			if (GetNodalValuesForDisplayCallback == null)
				return 0;

			try
			{
				var valuesresult = GetNodalValuesForDisplayCallback.Invoke(UserEntity, nodeIds);
				// The return value counts doubles copied, not nodes. The hook must not return more
				// values than the native buffer can hold, because Marshal.Copy writes all of them.
				if (valuesresult == null) return 0;
				double[] valuesArray = valuesresult.ToArray();

				// Copy data to the destination passed by pointer.
				System.Runtime.InteropServices.Marshal.Copy(valuesArray, 0, values, valuesArray.Length);
				version = valuesArray.Length;
			}
			catch (Exception e)
			{
				// Any hook or copy failure is logged and 0 is returned, so native callers never
				// see a managed exception.
				Messages.Log.WriteError(e, Messages.LogMessageVisibility.Always);
			}

			return version;
		}
		#endregion

		#region Callbacks

		/// <summary>
		/// Used to collect commands. There is a method for adding commands into collection.
		/// </summary>
		[DataModelCallbackMap("GetCommands")]
		protected readonly List<GetCommands> GetCommandsCallbackList = new List<GetCommands>();

		/// <summary>
		/// Returns all command callbacks for specific location.
		/// </summary>
		/// <param name="location">Location for which return callbacks.</param>
		public IEnumerable<GetCommands> GetCommandsCallbacks(string location)
		{
			// This is lazily evaluated, so callbacks added after the call still show up when the
			// result is enumerated.
			return GetCommandsCallbackList.Where(c => c.Location == location);
		}

		/// <summary>
		/// Returns all command callbacks.
		/// </summary>
		public IEnumerable<GetCommands> GetAllCommandsCallbacks()
		{
			return GetCommandsCallbackList.AsEnumerable();
		}

		/// <summary>
		/// Returns command callback by id.
		/// </summary>
		/// <param name="id">Identifier of callback.</param>
		/// <returns>Callback with specified id or null.</returns>
		public GetCommands GetCommandsCallbackById(string id)
		{
			// If several callbacks share an id, the first one added is returned.
			return GetCommandsCallbackList.FirstOrDefault(c => c.Id == id);
		}

		#endregion

		#region Color

		/// <summary>
		/// Color of load in 24bit decimal form.
		/// </summary>
		public int IntColor
		{
			get { return _color; }
			set
			{
				if (value == _color)
					return;
				_color = value;
				OnPropertyChanged("Color");
			}
		}

		/// <summary>
		/// Sorting pre order.
		/// </summary>
		public int OrderPre
		{
			// Loads without a pre-command hook sort with order 1.
			get { return GetPreCommandsCallback == null ? 1 : GetPreCommandsCallback.Order; }
		}

		/// <summary>
		/// Sorting solve order.
		/// </summary>
		public int OrderSolve
		{
			get
			{
				// This follows the same precedence as GetSolveCommands: the static hook's order is
				// used when both hooks exist.
				if (GetSolveCommandsCallback != null)
					return GetSolveCommandsCallback.Order;
				return GetSolveTimeDependentCommandsCallback != null ? GetSolveTimeDependentCommandsCallback.Order : 1;
			}
		}

		/// <summary>
		/// Sorting post order.
		/// </summary>
		public int OrderPost
		{
			get { return GetPostCommandsCallback == null ? 1 : GetPostCommandsCallback.Order; }
		}

		/// <summary>
		/// Quantity name of unit with which generate this load.
		/// </summary>
		public string QuantityName { get; private set; }

		/// <summary>
		/// Gets unit type of current quantity.
		/// </summary>
		public int QuantityType
		{
			get
			{
				// An entity not bound to an application object reports -1.
				if (!BoundWithApplication)
					return -1;
				return ((IApplicationLoad)ApplicationEntity).QuantityType;
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected SimLoad(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			// The version is read but nothing beyond the base data is restored, so all load fields
			// fall back to their defaults after loading.
			int version = info.GetInt32("LoadVersion");
			if (version < 1)
				return;
		}

		/// <summary>
		/// Gets serialization object data.
		/// This should be overridden to serialize object.
		/// </summary>
		/// <param name="info">All information which should be serialized.</param>
		/// <param name="context">Streaming context.</param>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("LoadVersion", _versionObj);
		}

		/// <summary>
		/// Object version.
		/// </summary>
		private const int _versionObj = 1;

		#endregion

		private bool _isLoad;
		private bool _isSupport;
		/// <summary>
		/// The default color is pure green, which Color shows as "#00FF00".
		/// </summary>
		private int _color = 0x00FF00;
	}
}
