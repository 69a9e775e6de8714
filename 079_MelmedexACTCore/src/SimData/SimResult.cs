using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interop;
using Melmedex.Core.Units;
using Melmedex.Utilities;

namespace Melmedex.ACT.Core.SimData
{
    /// <summary>
    /// Result defined by user.
    /// </summary>
    [Serializable]
    [TargetObject(ObjectTypeEnum.Post, ObjectLocationEnum.Result, IsDefault = true)]
    [DataModelSimEntityMap("Result")]
    public class SimResult : SimEntity, IAAPResult
    {
        /// <summary>
        /// Callback delegate to get result values.
        /// </summary>
        /// <param name="result">User result</param>
        /// <param name="entityId">Mesh entity Id</param>
        ///<returns>Vector field per mesh entity</returns>
        public delegate System.Collections.Generic.IEnumerable<double> GetValueCB(SimResult result, int entityId);

        /// <summary>
        /// Version
        /// </summary>
        private const int VersionObj = 1;
        /// <summary>
        /// Backing fields raise change notifications only when a setter receives a value that
        /// differs from the stored one.
        /// </summary>
        private ResultLocationEnum _resultLocation;
        private ResultTypeEnum _resultType;
        private ResultAveragingEnum _resultAveraging;
        private string _unit;
        private bool _hasImaginary;
        private bool _postStarted;
        private bool _isContactResult;

        /// <summary>
        /// Defaults to true, so a new result computes a time history until a caller turns it off.
        /// </summary>
        private bool _calculateTimeHistory = true;

        #region Callbacks

        /// <summary>
        /// Callback for get value
        /// </summary>
        [DataModelCallbackMap("GetValue")]
        protected Callbacks.GetValue GetValueCallback;

        /// <summary>
        /// Callback for OnStartEval()
        /// </summary>
        [DataModelCallbackMap("OnStartEval")]
        protected StartEndEval OnStartEvalCallback;

        /// <summary>
        /// Callback for OnEndEval()
        /// </summary>
        [DataModelCallbackMap("OnEndEval")]
        protected StartEndEval OnEndEvalCallback;

        /// <summary>
        /// Callback for Evaluate()
        /// </summary>
        [DataModelCallbackMap("Evaluate")]
        protected Evaluate EvaluateCallback;

        /// <summary>
        /// Callback for GetFieldCount()
        /// </summary>
        [DataModelCallbackMap("GetFieldCount")]
        protected GetFieldCount GetFieldCountCallback;

        /// <summary>
        /// Callback for OnStartPost()
        /// </summary>
        [DataModelCallbackMap("OnStartPost")]
        protected ActionCallback<IUserResult> OnStartPostCallback;

        /// <summary>
        /// Callback for OnEndPost()
        /// </summary>
        [DataModelCallbackMap("OnEndPost")]
        protected ActionCallback<IUserResult> OnEndPostCallback;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SimResult"/> class.
        /// </summary>
        /// <param name="manager">Data model manager</param>
        public SimResult(SimDataManager manager)
            : base(manager)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimResult"/> class with ID.
        /// </summary>
        /// <param name="manager">Data model manager</param>
        /// <param name="id">ID</param>
        public SimResult(SimDataManager manager, int id)
            : base(manager, id)
        {
        }

        /// <summary>
        /// Gets or sets the location of the category.
        /// </summary>
        /// <value>The location.</value>
        [DataModelAttributeMap("Location")]
        public ResultLocationEnum ResultLocation
        {
            get { return _resultLocation; }
            internal set
            {
                if (value == _resultLocation)
                {
                    return;
                }

                _resultLocation = value;
                // The notification name differs from the property name, so listeners must watch
                // "LocationType", not "ResultLocation".
                OnPropertyChanged("LocationType");
            }
        }

        /// <summary>
        /// Gets or sets the result type.
        /// </summary>
        /// <value>The type of the result.</value>
        [DataModelAttributeMap("Type")]
        public ResultTypeEnum ResultType
        {
            get { return _resultType; }
            set
            {
                if (value == _resultType)
                {
                    return;
                }

                _resultType = value;
                OnPropertyChanged("ResultType");
            }
        }

        /// <summary>
        /// Gets or sets the averaging.
        /// </summary>
        /// <value>The averaging.</value>
        [DataModelAttributeMap("Averaging")]
        public ResultAveragingEnum ResultAveraging
        {
            get { return _resultAveraging; }
            set
            {
                if (value == _resultAveraging)
                {
                    return;
                }

                _resultAveraging = value;
                OnPropertyChanged("ResultAveraging");
            }
        }

        /// <summary>
        /// Provides information whether the result has complex values
        /// </summary>
        /// <value>True - has complex values, False - otherwise</value>
        [DataModelAttributeMap("HasImaginary")]
        public bool HasImaginary
        {
            get { return _hasImaginary; }
            set
            {
                if (value == _hasImaginary)
                {
                    return;
                }

                _hasImaginary = value;
                OnPropertyChanged("HasImaginary");
            }
        }

        /// <summary>
        /// String that specifies the result's unit
        /// </summary>
        /// <value>Unit string</value>
        [DataModelAttributeMap("Unit")]
        public string Unit
        {
            // Callers never see null: both a null and an empty unit read back as an empty string.
            get { return string.IsNullOrEmpty(_unit) ? "" : _unit; }
            set
            {
                // Values that are not in the unit manager's quantity names are dropped silently
                // and the old unit is kept; null is rejected the same way.
                ReadOnlyCollection<string> units = UnitsManager.GetQuantityNames();

                // Make sure the specified value is a unit quantity name  
                if (!units.Contains(value))
                {
                    return;
                }

                if (value == _unit)
                {
                    return;
                }

                _unit = value;
                OnPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [calculate time history].
        /// </summary>
        /// <value>
        /// <c>true</c> if [calculate time history]; otherwise, <c>false</c>.
        /// </value>
        [DataModelAttributeMap("TimeHistory")]
        public bool TimeHistory
        {
            get { return _calculateTimeHistory; }
            set
            {
                // Equals on a bool gives the same result as ==; an unchanged value returns without
                // raising a notification.
                if (value.Equals(_calculateTimeHistory))
                {
                    return;
                }

                _calculateTimeHistory = value;
                OnPropertyChanged("TimeHistory");
            }
        }

        [DataModelAttributeMap("IsContactResult")]
        public bool IsContactResult
        {
            get { return _isContactResult; }
            set
            {
                if( value.Equals(_isContactResult) )
                    return;

                _isContactResult = value;
                OnPropertyChanged("IsContactResult");
            }
        }
        
        /// <summary>
        /// Gets the UserResult object that represents the user
        /// interface representation of this data model object when the object is
        /// created by the ACT script API.
        /// </summary>
        /// <value></value>
        public new IUserResult UserEntity
        {
            get { return (IUserResult)base.UserEntity; }
        }

        /// <summary>
        /// Gets the <see cref="IApplicationResult"/> this object, which
        /// is the application object associated with this simulation data object.
        /// </summary>
        /// <value></value>
        public new IApplicationResult ApplicationEntity
        {
            get { return (IApplicationResult)base.ApplicationEntity; }
        }

        /// <summary>
        /// Gets the count of the result components.
        /// </summary>
        /// <value>The count of components.</value>
        public int ComponentCount
        {
            get
            {
                // Component count per entity: scalar 1, vector 3, and tensor 6 (the symmetric
                // components); any other type gives 0.
                switch (ResultType)
                {
                    case ResultTypeEnum.Scalar:
                        return 1;
                    case ResultTypeEnum.Vector:
                        return 3;
                    case ResultTypeEnum.Tensor:
                        return 6;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Gets <see cref="IApplicationObject.UnitType"></see> of this object.
        /// </summary>
        /// <value></value>
        public int UnitType
        {
            get
            {
                // Returns -1 when no application object is bound, so callers can tell "no unit
                // type" apart from a real one.
                if (!BoundWithApplication)
                {
                    return -1;
                }

                return ApplicationEntity.UnitType;
            }
        }

        public bool WithDisp
        {
            // Always false for user-defined results.
            get { return false; }
        }

        /// <summary>
        /// Flag indicating whether the result has custom field count callback available.
        /// </summary>
        /// <value>True - custom field count callback available, False - otherwise</value>
        public bool HasCustomFieldCount
        {
            get { return GetFieldCountCallback != null; }
        }

        #region Methods

        protected override IUserObject CreateUserEntity()
        {
            return new UserResult(this);
        }

        /// <summary>
        /// Gets the number of vectors that should be evaluated for the given result mesh ID.
        /// </summary>
        /// <param name="id">The result mesh ID.</param>
        /// <returns>The number of values per result mesh entity ID.</returns>
        public int GetFieldCount(int id)
        {
            // Without a field-count callback this returns 0; use HasCustomFieldCount to tell that
            // case apart from a real count of zero.
            if( GetFieldCountCallback == null )
                return 0;
            return GetFieldCountCallback.Invoke(UserEntity, id);
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <param name="meshId">The mesh id.</param>
        /// <returns></returns>
        private IEnumerable<double> GetValue(int meshId)
        {
            // A controller that implements SimResultCallbacks takes precedence, and
            // GetValueCallback is then never consulted.
            IEnumerable<double> res = null;

            // If this is a script-defined result, check if the PostController has GetValue
            // implemented
            SimResultCallbacks resultCallbacks = Controller as SimResultCallbacks;
            if( resultCallbacks != null )
            {
                try
                {
                    res = resultCallbacks.getvalue( UserEntity, meshId ); // Calls the implemented GetValue(user object, mesh entity ID) in the controller object
                }
                catch(Exception e)
                {
                    // Script exceptions from the controller are logged and swallowed, so one
                    // failing entity does not abort the whole evaluation and yields no values.
                    Log.WriteError(e, LogMessageVisibility.Always);
                }
            }
            else if (GetValueCallback != null)
            {
                res = GetValueCallback.Invoke(UserEntity, meshId);
            }

            // Always returns a sequence: null from either source becomes an empty array.
            return res ?? new double[0];
        }

        #region IAAPResult
        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <param name="stepInfo">The step info.</param>
        /// <param name="times">The result times.</param>
        /// <param name="collector">The collector receiving the real and imaginary values per mesh entity.</param>
        public void GetValues(StepInfo stepInfo, IList<double> times, ResultCollector collector)
        {
            // The post-start callback runs once per post-processing session; OnEndPost clears the
            // flag so the next GetValues starts a new session.
            if (!_postStarted)
            {
                OnStartPost();
                _postStarted = true;
            }

            // Determine set
            int set = stepInfo.Set;
            // For time-based steps, the set is the 1-based index of the nearest result time.
            // Example: with times {0.5, 1.0, 2.0} and Time 1.2, the set is 2. Ties keep the
            // earlier time. If the times list is empty, the set falls back to 1.
            if (stepInfo.DefineBy == StepDefineByEnum.Time)
            {
                set = 1;
                double minDiff = Double.MaxValue;
                for (int i = 0; i < times.Count; i++)
                {
                    double diff = System.Math.Abs(stepInfo.Time - times[i]);
                    if (diff < minDiff)
                    {
                        minDiff = diff;
                        set = i + 1; // + 1 because set is 1 based
                    }
                }
            }
            
            // Start evaluation
            OnStartEval(set);

            if (EvaluateCallback != null)
            {
                // A custom Evaluate callback fills the collector itself, including any imaginary
                // part; the per-entity GetValue path is skipped.
                EvaluateCallback.Invoke(UserEntity, stepInfo, collector);
            }
            else
            {
                // Set the '@step' and '@imag' attributes.
                // They need to be added to the attributes here so that each individual evaluation for the real part
                // and complex parts have identical attribute hashes.
                SetInfo(set, false);
                foreach (var meshId in collector.Ids)
                {
                    var res = GetValue(meshId);
                    collector.SetValues(meshId, res);
                }
                
                if (collector.HasImaginary)
                {
                    SetInfo(set, true);
                    foreach (var meshId in collector.Ids)
                    {
                        var res = GetValue(meshId);
                        collector.SetImaginaryValues(meshId, res);
                    }
                }
            }

            OnEndEval(set);
        }

        /// <summary>
        /// These attributes are how script callbacks read the current set and whether the real or
        /// imaginary part is wanted.
        /// </summary>
        private void SetInfo(int step, bool imag)
        {
            Attributes.SetValue("@step", step);
            Attributes.SetValue("@imag", imag);
        }

        private void OnStartPost()
        {
            // Call OnStartPost callback
            if( !_postStarted && OnStartPostCallback != null )
            {
                OnStartPostCallback.Invoke(UserEntity);
            }

            _postStarted = true;
        }

        /// <summary>
        /// Called after source result post processing is finished.
        /// </summary>
        public void OnEndPost()
        {
            // The end callback fires only if a session was started, so calling this without a
            // prior GetValues invokes no script.
            if( _postStarted && OnEndPostCallback != null )
            {
                OnEndPostCallback.Invoke(UserEntity);
            }

            _postStarted = false;
        }

        /// <summary>
        /// Called by ACT when the post processing is beginning for a new evaluation, the step value is the current setpoint.
        /// </summary>
        public void OnStartEval(int step)
        {
            if( OnStartEvalCallback != null )
            {
                OnStartEvalCallback.Invoke(UserEntity, step);
            }
        }

        /// <summary>
        /// Called by ACT when the post processing is finished for an evaluation.
        /// </summary>
        /// <param name="step">Setpoint for the current result handling request.</param>
        public void OnEndEval(int step)
        {
            if( OnEndEvalCallback != null )
            {
                OnEndEvalCallback.Invoke(UserEntity, step);
            }
        }

        #endregion

        #endregion

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="SimResult"/> class.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        protected SimResult(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            int version = info.GetInt32("ResultVersion");
            // Older streams carry no result-specific data, and this version adds no fields yet, so
            // both paths currently end the same way.
            if( version < VersionObj )
            {
                return;
            }

        }

        /// <summary>
        /// Sets the object data for serialization.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Streaming context</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Stored alongside the base data so that the deserializing constructor can branch on
            // the format version.
            info.AddValue("ResultVersion", VersionObj);

        }

        #endregion
    }
}
