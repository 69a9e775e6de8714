using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
	/// <summary>
	/// Box-Behnken DOE method. 
	/// </summary>
	[DataEntity("BBDMethod",
		ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:DOE",
		MemberApplicabilityHandler = typeof(BaseSamplingMethodDataObjectMemberApplicabilityHandler),
		IsParameterizable = false,
		Exposure = ExposureLevel.Exposed)]
	public class BBDMethodDataObject : BaseDOEMethodDataObject
	{
		/// <summary>
		/// The type of this entity.
		/// </summary>
		public const string EntityType = "BBDMethod";

		/// <summary>
		/// One shared, stateless definition per method object, returned by GetSamplingDefinition.
		/// </summary>
		private readonly BBDSamplingDefinition _samplingDefinition = new BBDSamplingDefinition();

		/// <summary>
		/// Constructs an object of type BBDMethodDataObject.
		/// </summary>
		public BBDMethodDataObject(
			string name,
			DataObjectContainer owningContainer)
			: base(name, owningContainer)
		{
		}

		/// <summary>
		/// Constructs an object of type BBDMethodDataObject.
		/// </summary>
		public BBDMethodDataObject(
			DOEModelDataObject modelObj,
			string name,
			DataObjectContainer owningContainer)
			: base(modelObj, name, owningContainer)
		{
		}

		public override int Version => 1;

		/// <summary>
		/// Method read property Caption.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string Caption()
		{
			return Message.Format("Box-Behnken Design");
		}

		/// <summary>
		/// Refresh state when object is inserted.
		/// </summary>
		public override void RefreshState_OnInsert()
		{
			// Both the model and its parametric context may be absent at insert time, and then the
			// check is skipped.
			if (null != ModelObj)
			{
				if (null != ModelObj.ParametricContext)
				{
					ModelObj.State.CheckCannotRunReasons(
						CannotRunReasons.DOE_BBDTooManyInputParameters,
						ModelObj.ParametricContext.ParameterDataCache);
				}
			}
		}

		/// <summary>
		/// Refresh state when the parameter data cache changes.
		/// </summary>
		public override void RefreshState_OnParameterDataCacheChanged(object sender,
			PropertiesChangedEventArgs e)
		{
			// The base handler runs first so its reasons are refreshed before the BBD-specific
			// one.
			base.RefreshState_OnParameterDataCacheChanged(sender, e);

			var parameterDataCache = sender as ParameterDataCache;
			if (null != parameterDataCache)
			{
				Dictionary<string, object> changedProperties = e.ChangedProperties;

				string propertyName =
					PropertiesChangedEventArgs.GetPropertyName(
						() => parameterDataCache.EnabledInputCount);

				// Only a change in the enabled input count can change the BBD limit, so other
				// cache changes are ignored.
				if (changedProperties.ContainsKey(propertyName))
				{
					if (null != ModelObj)
					{
						// Unlike the insert path, ParametricContext is not null-checked here; the
						// cache event implies it exists.
						ModelObj.State.CheckCannotRunReasons(
							CannotRunReasons.DOE_BBDTooManyInputParameters,
							ModelObj.ParametricContext.ParameterDataCache);
					}
				}
			}
		} // RefreshState_OnParameterDataCacheChanged

		/// <summary>
		/// Get a list of members that are active for given setting name.
		/// </summary>
		public override IEnumerable<string> GetActiveProperties(
			IDictionary<string, object> data)
		{
			return GetApplicableMembers(data);
		}

		/// <summary>
		/// Set-up properties in the model log file.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="modelProperties"></param>
		public override void PushNewProperties(
			IFullContext context,
			List<Pair<string, string>> modelProperties)
		{
			ModelObj.InitLogFile(context, false);
			// Must match MethodType so the log file and the method agree on the method id.
			ModelObj.AdaptedObject.put_Setting("ID_MethodID", "MELMEDEX_BBD");
		}

		/// <summary>
		/// Get access to the {@link BaseSamplingDefinition} object
		/// that represent this sampling type definition.
		/// </summary>
		/// <returns></returns>
		public override BaseSamplingDefinition GetSamplingDefinition()
		{
			return _samplingDefinition;
		}

		/// <summary>
		/// Method Type
		/// </summary>
		public override string MethodType => "MELMEDEX_BBD";

		/// <summary>
		/// Method returns all CannotRunReasons that should be checked
		/// after this object changes.
		/// </summary>
		/// <returns></returns>
		public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
		{
			// The only reason this method adds; base reasons are handled through the default
			// branch of CheckCannotRunReasons.
			yield return CannotRunReasons.DOE_BBDTooManyInputParameters;
		}

		/// <summary>
		/// Check given type of reason to run object. 
		/// </summary>
		/// <param name="reason">Type of reason check.</param>
		/// <param name="cannotRun">true if object cannot run.</param>
		/// <param name="data">Detail data which will be used to check cannot-run reason.</param>
		public override bool CheckCannotRunReasons(
			CannotRunReasons reason,
			object[] data,
			out bool cannotRun)
		{
			switch (reason)
			{
				case CannotRunReasons.DOE_BBDTooManyInputParameters:
					{
						// data[0] must be the ParameterDataCache; both callers above pass it as
						// the only item.
						var parameterDataCache = (ParameterDataCache) data[0];
						int inputCount = parameterDataCache.EnabledInputCount;
						// Box-Behnken is limited to 12 enabled inputs: 12 can run, 13 cannot.
						cannotRun = inputCount > 12;
						// Returning true means the reason was handled here and cannotRun is valid.
						return true;
					}
				default:
					return base.CheckCannotRunReasons(reason, data, out cannotRun);
			}
		}

		/// <summary>
		/// Update and return quick-help-id using given reasons.
		/// </summary>
		/// <param name="reasons"></param>
		/// <returns>quick-help-id.</returns>
		public override string UpdateQuickHelpId(
			IEnumerable<CannotRunReasons> reasons)
		{
			// The first recognised reason wins; an empty string means no specific help topic
			// applies.
			foreach (CannotRunReasons reason in reasons)
			{
				switch (reason)
				{
					case CannotRunReasons.DOE_BBDTooManyInputParameters:
						{
							return "wb2qh_DXDOEcustombb";
						}
				}
			}

			return string.Empty;
		}
	}
}
