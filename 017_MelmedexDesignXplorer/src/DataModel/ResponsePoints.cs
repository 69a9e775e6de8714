using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Utilities;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Commands.Standard;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.DataModel
{
	/// <summary>
	///  <para>This class defines the DataObject/Entity class for a Response Point,
	/// a point evaluated on the response surface of a design exploration study.
	///</para>
	/// </summary>
	[DataEntity(ResponsePointDataObject.EntityType,
						  Label = "Response Point",
						  MemberApplicabilityHandler = typeof(ResponsePointDataObjectMemberApplicabilityHandler),
						  Exposure = ExposureLevel.None)]
	public class ResponsePointDataObject :
		TypedAdapterDataObject<IDesignSet>, IUpdatableEntity, IRefreshableEntity, IPostLoadableEntity
	{
		public const string EntityType = "ResponsePoint";

		/// <summary>
		/// Returns true if the data reference designates a response point.
		/// </summary>
		/// <param name="dref"></param>
		/// <returns></returns>
		public static bool IsResponsePointDataRef(DataReference dref)
		{
			return dref.Type == EntityType;
		}

		#region Constructors

		/// <summary>
		/// Response Point entity constructor used while loading from database
		/// </summary>
		public ResponsePointDataObject(string name, EvaluationContainer container) : 
			base((IDesignSet)null, name, container, false, true)
		{
		}

		public ResponsePointDataObject(IDesignSet designset, string name, string dxcontextname, DataObjectContainer owningContainer) : 
			base(designset, name, owningContainer, false, true)
		{
			this.DXContextName = dxcontextname;
			// The base constructor may alter the requested name, for example to make it unique, so
			// the adapted object is given the final Name afterwards.
			AdaptedObject.Name = Name;   // after Name is set it may be changed, for example to uniquify
		}

		#endregion


		#region Overrides

		protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
		{
			switch (propertyName)
			{
				case "IsUpToDate":
					propertyValue = GetIsUpToDate();
					break;

				case "DXContextName":
					propertyValue = this.DXContextName;
					break;

				case "Expressions":
					propertyValue = this.Expressions;
					break;

				case "Note":
					propertyValue = AdaptedObject.Comments;
					break;

				default:
					return base.DoPropertyLookup(propertyName, out propertyValue);
			}

			return true;
		}

		protected override bool DoPropertyChange(string propertyName, object propertyValue)
		{
			switch (propertyName)
			{
				case "DisplayText":
					AdaptedObject.Caption = (string)propertyValue;
					break;

				case "Note":
					AdaptedObject.Comments = (string)propertyValue;
					break;

				case "IsUpToDate":
					// Setting IsUpToDate here changes both _state and the IsUpToDate field,
					// like the State setter, which keeps both in step.
					_state = (bool)propertyValue ? UpdatableEntityState.UpToDate : UpdatableEntityState.OutOfDate;
					IsUpToDate = (bool)propertyValue;
					break;

				default:
					return base.DoPropertyChange(propertyName, propertyValue);
			}

			return true;
		}

		private bool _isdisposed;

		public override void Dispose()
		{
			// Repeated Dispose calls are ignored so base.Dispose runs only once.
			if (_isdisposed)
				return;
			base.Dispose();
			_isdisposed = true;
		}
		
		public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
		{
			// The design set ID is written only when the adapted object is loaded; on restore, its
			// absence means RestoreAdaptedObject is not called.
			if (IsLoaded)
				dataPairs.Add("DesignSetID", AdaptedObject.ID);

			dataPairs.Add("State", Convert.ToInt32(_state));
			// An empty error message is not persisted, so on load _errorMessage keeps its empty
			// default.
			if (!string.IsNullOrEmpty(_errorMessage))
				dataPairs.Add("ErrorMessage", _errorMessage);
		}

		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
		{
			object val;
			if (dataPairs.TryGetValue("DesignSetID", out val))
			{
				var id = (string)val;
				var ads = Addin.GetObject<IDesignSet>(id);
				RestoreAdaptedObject(ads);
			}

			// Older data without a stored State falls back to deriving it from the persisted
			// IsUpToDate flag.
			if (dataPairs.TryGetValue("State", out val))
				_state = (UpdatableEntityState)val;
			else
				_state = (IsUpToDate) ? UpdatableEntityState.UpToDate : UpdatableEntityState.OutOfDate;

			if (dataPairs.TryGetValue("ErrorMessage", out val))
				_errorMessage = (string)val;

			// this is needed and not it is for example left in HandledByUndo if the point is removed due to a picked MM upgrade
			if (!IsLoaded)
			{
				var container = Container as EvaluationContainer;
				container.RecordEntityFailingToLoad(GetDataReference());
			}
		}

		#endregion


		#region Helper Method

		/// <summary>
		/// This method constructs a IDXSettings parameters object composed of
		/// names and values.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public IDXSettings GetExpressionsAsDXSettings(IProtectedContext context)
		{
			IDXSettings settings = new DXSettings();
			
			foreach (var item in Expressions)
			{
				var parameter = context.Project.Bind<DXParameterDataObject>(item.Key);
				var inputparameter = parameter as InputParameterDataObject;
				// Discrete parameters are passed as the index of their level rather than the level
				// value itself; all other values are parsed with the invariant culture so the
				// decimal separator never depends on the user's locale.
				if (inputparameter != null && inputparameter.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
				{
					settings.put_Setting(inputparameter.ID, (double)inputparameter.GetIndexOfLevel(item.Value));
				}
				else
				{
					settings.put_Setting(parameter.ID, Convert.ToDouble(item.Value,CultureInfo.InvariantCulture));
				}
			}

			return settings;
		}

		/// <summary>
		/// Creates a dictionary where all keys are the parameter IDs and the corresponding item is
		/// the value.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public Dictionary<string, Double> GetExpressionsAsDictionary(IProtectedContext context)
		{
			var expressions = new Dictionary<string, Double>(Expressions.Count);
			
			foreach (var item in Expressions)
			{
				var parameter = context.Project.Bind<DXParameterDataObject>(item.Key);
				var inputparameter = parameter as InputParameterDataObject;
				// Same conversion as GetExpressionsAsDXSettings. Keys are parameter IDs, so two
				// expressions binding to the same ID would make Add throw.
				if (inputparameter != null && inputparameter.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
				{
					expressions.Add(inputparameter.ID, inputparameter.GetIndexOfLevel(item.Value));
				}
				else
				{
					expressions.Add(parameter.ID, Convert.ToDouble(item.Value, CultureInfo.InvariantCulture));
				}
			}

			return expressions;
		}

		/// <summary>
		/// Copy the value of each parameter into the DataEntity
		/// </summary>
		/// <param name="context"></param>
		public void CopyFromAdaptedObject(IProtectedContext context)
		{
			// The keys are snapshotted first because assigning Expressions[item] inside the loop
			// would invalidate an enumerator over the live dictionary.
			var keys = new DataReference[Expressions.Count];
			this.Expressions.Keys.CopyTo(keys, 0);
			
			lock (Addin.Locker)
			{
				foreach (var item in keys)
				{
					var dbparam = context.Project.TryBind<IParameterItf>(item);
					// Parameters that no longer bind or are disabled keep their previous stored
					// value instead of being overwritten.
					if (dbparam != null && !dbparam.Disabled) // parameter could have been deleted
						Expressions[item] = AdaptedObject.GetParameterValue(dbparam.ID);
				}
			}
		}

		/// <summary>
		/// Query to know if a point is out of date or not
		/// </summary>
		/// <returns></returns>
		public bool GetIsUpToDate()
		{
			return IsUpToDate;
		}

		public bool GetIsOutOfDate()
		{
			return !IsUpToDate;
		}

		/// <summary>
		/// Both the persisted flag and _state are set, because assigning _state alone would leave
		/// IsUpToDate unchanged.
		/// </summary>
		public void ForceOutOfDate()
		{
			this.IsUpToDate = false;
			_state = UpdatableEntityState.OutOfDate;
		}

		public UpdatableEntityState State
		{
			get { return _state; }
			set
			{
				_state = value;
				// UpdatableEntityState is tested as a flag, so UpToDateWithError also counts as up
				// to date while OutOfDateWithError does not.
				IsUpToDate = (_state & UpdatableEntityState.UpToDate) == UpdatableEntityState.UpToDate;
			}
		}

		public string ErrorMessage
		{
			get { return _errorMessage; }
			set { _errorMessage = value; }
		}

		/// <summary>
		/// This must be called with the project container locked and the design point model locked.
		/// </summary>
		/// <param name="context">Cannot be a IReadContext, must be a IWriteContext or IFullContext</param>
		public bool Refresh(IFullContext context, IDataChange change)
		{
			var c1 = change as InputParameterPropertiesDataChange;
			if (c1 != null)
			{
				var ip = c1.InputParameter;
				var properties = new List<string>(c1.ModifiedProperties);

				// the use of manufacturable values, the number of levels or the manufacturable values themselves might have changed 
				// without actually being detected as being modified above
				// we therefore check each NewResponsePoint if it is still conform to the current manufacturable values, otherwise it is deleted
				if (ip.UseManufacturableValues)
				{
					// Only these three property changes trigger the check; any other change to an
					// input parameter using manufacturable values leaves the point untouched.
					if (properties.Contains("UseManufacturableValues") ||
						properties.Contains("NumberOfLevels") ||
						properties.Contains("ManufacturableValues"))
					{
						var container = Container as EvaluationContainer;
						DataReference dr = container.GetParameterDataReference(context, ip.ID);
						if (Expressions.ContainsKey(dr))
						{
							double targetValue, snappedValue;
							int snappedLevel;
							double valueToBeChecked = Convert.ToDouble(Expressions[dr], CultureInfo.InvariantCulture);
							// A point whose stored value no longer matches a manufacturable value
							// is deleted, and the info message is published only after the delete
							// command has completed.
							if (!ip.ValueMatchesManufacturableValue(valueToBeChecked, null, out targetValue, out snappedLevel))
							{
								var m = EventBuilder.BuildStandardMessageEvent(
									MessageType.Info,
									"PointDeleted",
									"Refresh",
									Message.Format("The response point '{0}' has been deleted because the manufacturable value {1} is not defined anymore for {2}.",
										DisplayText, Addin.GetDisplayString(valueToBeChecked), ip.IMID),
									this.Container.ContainerReference
								);

								DeleteResponsePointCommand.InvokeAndWait(context, container.Model, new DataReference[] { GetDataReference() });
								context.EventManager.PublishAndWait(m);
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// This must be called with the project container locked and the design point model locked.
		/// </summary>
		/// <param name="context">Cannot be a IReadContext, must be a IWriteContext or IFullContext</param>
		public bool Refresh(IFullContext context, IEnumerable<IDataChange> changes)
		{
			// The result of each individual refresh is ignored; this overload always returns true.
			foreach (var dataChange in changes)
			{
				this.Refresh(context, dataChange);
			}

			return true;
		}

		/// <summary>
		/// This must be called with the project container locked and the design point model locked.
		/// </summary>
		/// <param name="context">Cannot be a IReadContext, must be a IWriteContext or IFullContext</param>
		public void Update(IFullContext context)
		{
			try
			{
				// The previous error is cleared at the start so that a successful update leaves no
				// stale message.
				ErrorMessage = string.Empty;

				var drPoint = GetDataReference();
				var drmm = Addin.GetMetaModelFromContainerNoLock(context, Container.ContainerReference);

				var linkedObjectsDataReferences = new List<Melmedex.Core.DataModel.DataReference>();

				// handle parametric tables
				var par_table = Addin.GetParametricTable(context, drmm, "ResponsePoints", null);
				if (par_table != null)
				{
					linkedObjectsDataReferences.Add(par_table);
				}

				// handle charts, we only need to update if the response point has been solved
				var container = Addin.GetEvaluationContainerObject(context, drPoint);
				Melmedex.DesignXplorer.MetaModelManager.enumMMSolveStatus solveStatus = 
					(enumMMSolveStatus) Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(context, drmm, "SolveStatus");
				
				// Linked charts are collected only when the model solve finished, valid or failed;
				// otherwise only the parametric table is refreshed.
				if ((solveStatus == enumMMSolveStatus.SOLVE_STATUS_VALID) || (solveStatus == enumMMSolveStatus.SOLVE_STATUS_FAILED))
				{
					Addin.UpdateResults(context, drPoint, null, true);
					foreach (var item in this.Expressions)
					{
						if (item.Value is double)
						{
							var value = (double)item.Value;
							// double.MaxValue in an evaluated result marks an unrepresentable
							// value; the point stays up to date but is flagged with an error. If
							// several parameters hit it, only the last message is kept.
							if (value == double.MaxValue)
							{
								this.State = UpdatableEntityState.UpToDateWithError;
								this.ErrorMessage = Message.Format("Evaluation of parameter {0} in Response Point {1} has returned an unrepresentable value.", item.Key.Name, this.DisplayText);
							}
						}
					}

					// The container is read-locked while its charts are scanned for ones pointing
					// at this response point.
					using (((IReadLockContainer)context).ContainerReadLock(container.ContainerReference))
					{
						foreach (var item in container.GetDataObjectsByType<SpiderChartDataObject>())
						{
							if (item.ResponsePoint == drPoint) linkedObjectsDataReferences.Add(item.GetDataReference());
						}

						foreach (var item in container.GetDataObjectsByType<ResponseChartDataObject>())
						{
							if (item.ResponsePoint == drPoint) linkedObjectsDataReferences.Add(item.GetDataReference());
						}

						foreach (var item in container.GetDataObjectsByType<LocalSensitivityChartDataObject>())
						{
							if (item.ResponsePoint == drPoint) linkedObjectsDataReferences.Add(item.GetDataReference());
						}

						foreach (var item in container.GetDataObjectsByType<LocalSensitivityCurvesChartDataObject>())
						{
							if (item.ResponsePoint == drPoint) linkedObjectsDataReferences.Add(item.GetDataReference());
						}
					}
				}

				{
					foreach (var dataRef in linkedObjectsDataReferences)
					{
						// A linked object may have been deleted since it was collected, so dead
						// references are skipped rather than updated.
						if (!dataRef.IsAlive)
						continue;

						Addin.UpdateResults(context, dataRef, null, true);
					}
				}
			}
			catch (Exception e)
			{
				// On any failure the point is marked out of date with the exception text before
				// the exception is rethrown to the caller.
				this.State = UpdatableEntityState.OutOfDateWithError;
				this.ErrorMessage = e.Message;

				TraceWriter.WriteLine(e.ToString());
				
				throw;    // should not throw under normal circumstances, always update the state instead
			}
		}

		/// <summary>
		/// This must be called with the project container locked and no read lock on the response point.
		/// </summary>
		/// <param name="context">Cannot be a IReadContext, must be a IFullContext</param>
		public void PostLoad(IFullContext context)
		{
			// Expressions is iterated over a copy so that its values can be replaced during the
			// loop without invalidating the enumerator. Categorical discrete values become Int32
			// and other non-discrete or unbound parameters become Double; non-categorical discrete
			// values keep their loaded type.
			var newExpressions = new Dictionary<DataReference, object>(Expressions);
			foreach (var item in newExpressions)
			{
				var par = context.Project.TryBind<InputParameterDataObject>(item.Key);
				if ((par != null) && (par.Nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete))
				{
					if (par.DiscreteType == InputParameterDataObject.enumDiscreteType.eInteger)
					{
						Expressions[item.Key] = Convert.ToInt32(item.Value, CultureInfo.InvariantCulture);
					}
				}
				else
				{
					Expressions[item.Key] = Convert.ToDouble(item.Value, CultureInfo.InvariantCulture);
				}
			}

		}
		#endregion


		#region Implementation

		[Spec(Group = "Internal", Access = SpecAccess.Read, Exposure = ExposureLevel.Internal)]
		public bool IsUpToDate;
		[Spec(Exposure = ExposureLevel.None)]
		public Dictionary<DataReference, object> Expressions;
		[Spec(Label = "Note", Group = "Response Point", Exposure = ExposureLevel.None)]
		public string Note;

		/// <summary>
		/// This field and ErrorMessage can be set in the model thread.
		/// </summary>
		private UpdatableEntityState _state = UpdatableEntityState.OutOfDate;

		/// <summary>
		/// This field can be set in the model thread.
		/// </summary>
		private string _errorMessage = String.Empty;

		[Spec(Label = "DXContextName", Access = SpecAccess.Read, Group = "Internal", Exposure = ExposureLevel.Internal)]
		public string DXContextName;
		#endregion
	}



	public static class ResponsePointDataObjectMemberApplicabilityHandler
	{
		/// <summary>
		/// Used by the properties to know which member is applicable
		/// </summary>
		/// <param name="typeSpec"></param>
		/// <param name="data"></param>
		/// <param name="obj"></param>
		/// <param name="context"></param>
		/// <returns></returns>
		public static string[] GetApplicableMembers(TypeSpec typeSpec,
																							 object obj,
																							 Dictionary<string, object> data,
																							 IQueryContext context)
		{
			// Note is the only member reported as applicable, whatever the object or context.
			return new List<string>
			{
				"Note"
			}.ToArray();
		}
	}
}
