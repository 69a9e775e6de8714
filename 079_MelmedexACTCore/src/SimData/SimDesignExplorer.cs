namespace Melmedex.ACT.Core.SimData
{
    using System;
    using System.Runtime.Serialization;

    using Melmedex.ACT.Interfaces.UserObject;
    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Core.Callbacks;

    #region SimOptimizer
    /// <summary>
    /// Represents a design optimization simulation entity.
    /// </summary>
    [Serializable()]
    public class SimDesignExplorer : SimEntity, ISerializable
    {
        //----------------------------------------------------------------
        #region constants
        //----------------------------------------------------------------

        private const int _versionObj = 1; //V1.0

        #endregion
        //----------------------------------------------------------------
        #region dataMembers
        //----------------------------------------------------------------

        /// <summary>
        /// Use this callback to get a user-created object for the external solver attached to this solver
        /// </summary>
        [DataModelCallbackMap("OnCreate")]
        protected FuncCallback<IUserObject, object> OnCreateCallback = null;

        /// <summary>
        /// Use this callback to clean up any resources for the external solver attached to this solver
        /// </summary>
        [DataModelCallbackMap("OnRelease")]
        protected ActionCallback<IUserObject> OnReleaseCallback = null;

        /// <summary>
        /// Use this callback to indicate whether the external should run 
        /// </summary>
        [DataModelCallbackMap("CanRun")]
        protected FuncCallback<IUserObject, bool> CanRunCallback = null;


        /// <summary>
        /// Use this callback to customize the "Description" tab for your external optimizer
        /// </summary>
        [DataModelCallbackMap("Description")]
        protected FuncCallback<IUserObject, string> DescriptionCallback = null;

        /// <summary>
        /// Use this callback to customize the "Configuration" tooltip for your external optimizer
        /// </summary>
        [DataModelCallbackMap("Configuration")]
        protected FuncCallback<IUserObject, string> ConfigurationCallback = null;

        /// <summary>
        /// Use this callback to customize the "Status" tab for your external optimizer
        /// </summary>
        [DataModelCallbackMap("Status")]
        protected FuncCallback<IUserObject, string> StatusCallback = null;

        /// <summary>
        /// Use this callback to customize the "Quick Help" tab for your external optimizer
        /// </summary>
        [DataModelCallbackMap("QuickHelp")]
        protected FuncCallback<IUserObject, string> QuickHelpCallback = null;


        /// <summary>
        /// Use this callback to customize the behavior when the input parameters of the optimization are edited in the design space setup. E.g. when the allowed parameter range is changed.
        /// </summary>
        [DataModelCallbackMap("InputParametersEdited")]
        protected ActionCallback<IUserObject> InputParametersEditedCallback = null;

        /// <summary>
        /// Use this callback to customize the behavior when the method properties of the optimization are edited in the Method Properties pane. E.g. when the design pool size or initialization method is changed.
        /// </summary>
        [DataModelCallbackMap("MethodPropertiesEdited")]
        protected ActionCallback<IUserObject> MethodPropertiesEditedCallback = null;

        #endregion
        //----------------------------------------------------------------
        #region properties
        //----------------------------------------------------------------

        /// <summary>
        /// The maximum number of Input Parameters this optimizer supports. Use -1 if unlimited.
        /// </summary>
        [DataModelAttributeMap("MaximumNumberOfInputParameters")]
        public int MaximumNumberOfInputParameters { get; set; }

        /// <summary>
        /// if MaximumNumberOfInputParameters is greater than 0, this property gets or sets the maximum number of Input Parameters these optimizer supports for double parameter type.
        /// Use -1 if unlimited.
        /// </summary>
        [DataModelAttributeMap("MaximumNumberOfDoubleParameters")]
        public int MaximumNumberOfDoubleParameters { get; set; }

        /// <summary>
        /// if MaximumNumberOfInputParameters is greater than 0, this property gets or sets the maximum number of Input Parameters these optimizer supports for double list parameter type.
        /// Use -1 if unlimited.
        /// </summary>
        [DataModelAttributeMap("MaximumNumberOfDoubleListParameters")]
        public int MaximumNumberOfDoubleListParameters { get; set; }

        /// <summary>
        /// if MaximumNumberOfInputParameters is greater than 0, this property gets or sets the maximum number of Input Parameters these optimizer supports for integer list parameter type.
        /// Use -1 if unlimited.
        /// </summary>
        [DataModelAttributeMap("MaximumNumberOfIntegerListParameters")]
        public int MaximumNumberOfIntegerListParameters { get; set; }


        /// <summary>
        /// Gets a value indicating whether design optimization simulation entity is generating a log file.
        /// </summary>
        /// <value><c>true</c> if log file; otherwise, <c>false</c>.</value>
        [DataModelAttributeMap("Logfile")]
        public bool LogFile { get; set; }
        #endregion
        //----------------------------------------------------------------
        #region constructors
        //----------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="SimDesignExplorer"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public SimDesignExplorer(SimDataManager manager) : base(manager)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimDesignExplorer"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="id">The id.</param>
        public SimDesignExplorer(SimDataManager manager, int id) : base(manager, id)
        {
        }

        #endregion
        //----------------------------------------------------------------
        #region methods
        //----------------------------------------------------------------
        /// <summary>
        /// Gets a user-created object for the external optimizer attached to this solver
        /// </summary>
        /// <returns>A user-created object for the external solver</returns>
        public object OnCreate()
        {
            // With no OnCreate callback mapped this returns null, so callers cannot tell "no
            // callback" from "callback returned null". Whatever object the callback returns is
            // passed through unchanged.
            return OnCreateCallback == null ? null : OnCreateCallback.Invoke(UserEntity);
        }

        /// <summary>
        /// Cleans up any resources for the external optimizer attached to this solver
        /// </summary>
        public void OnRelease()
        {
            // Without a mapped OnRelease callback this does nothing. When one is mapped it is
            // invoked on every call, with no check that OnCreate ran first.
            if (OnReleaseCallback != null)
            {
                OnReleaseCallback.Invoke(UserEntity);
            }
        }

        /// <summary>
        /// Gets whether the external optimizer should run 
        /// </summary>
        /// <returns></returns>
        public bool CanRun()
        {
            // An unmapped CanRun callback yields false, so an optimizer must define CanRun to be
            // runnable. The && short-circuits, so the callback is never invoked when it is null.
            return CanRunCallback != null && CanRunCallback.Invoke(UserEntity);
        }

        /// <summary>
        /// Gets a user-created string describing this solver. If no function is specified, an empty string is returned.
        /// </summary>
        /// <returns>A description of the optimization method</returns>
        public string Description()
        {
            // This method and the three text methods below share one rule: they never return null.
            // They give an empty string when the callback is unmapped or returns null.
            if (DescriptionCallback == null)
            {
                return string.Empty;
            }
            // The result is held as object and converted with ToString, so a non-null string comes
            // back as the same text.
            object result = DescriptionCallback.Invoke(UserEntity);
            return result == null ? string.Empty : result.ToString();
        }

        /// <summary>
        /// Gets a user-created string describing this solver configuration. If no function is specified, an empty string is returned.
        /// </summary>
        /// <returns>A description of the current solver configuration</returns>
        public string Configuration()
        {
            if (ConfigurationCallback == null)
            {
                return string.Empty;
            }
            object result = ConfigurationCallback.Invoke(UserEntity);
            return result == null ? string.Empty : result.ToString();
        }

        /// <summary>
        /// Gets a user-created string showing the current status of the optimizer.
        /// </summary>
        /// <returns>A description of the current solver status</returns>
        public string Status()
        {
            if (StatusCallback == null)
            {
                return string.Empty;
            }
            object result = StatusCallback.Invoke(UserEntity);
            return result == null ? string.Empty : result.ToString();
        }

        /// <summary>
        /// Gets a user-created string showing helpful information about the current state of the optimizer.
        /// </summary>
        /// <returns>Quick help text</returns>
        public string QuickHelp()
        {
            if (QuickHelpCallback == null)
            {
                return string.Empty;
            }
            object result = QuickHelpCallback.Invoke(UserEntity);
            return result == null ? string.Empty : result.ToString();
        }

        /// <summary>
        /// Optimizer's instruction when input parameters is called/edited.
        /// </summary>
        public void InputParametersEdited()
        {
            // This does nothing when the callback is unmapped. The callback receives UserEntity
            // and returns nothing, so any reaction to the edited range lives inside it.
            if (InputParametersEditedCallback != null)
            {
                InputParametersEditedCallback.Invoke(UserEntity);
            }
        }
        /// <summary>
        /// Optimizer's instruction when method properties is called/edited.
        /// </summary>
        public void MethodPropertiesEdited()
        {
            // As with input parameter edits, this does nothing without a mapped callback, and
            // there is no return value to check.
            if (MethodPropertiesEditedCallback != null)
            {
                MethodPropertiesEditedCallback.Invoke(UserEntity);
            }
        }

        #endregion

        //----------------------------------------------------------------
        #region Serialization
        //----------------------------------------------------------------

        /// <summary>
        /// Initializes the specified info.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected SimDesignExplorer(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // GetInt32 throws SerializationException when the entry is absent. Only streams that
            // contain OptimizerVersion, as GetObjectData below writes it, can be read back into
            // this type.
            info.GetInt32("OptimizerVersion");
        }

        /// <summary>
        /// GetObjectData
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base entries are written first and the version is added after them. AddValue throws
            // SerializationException if the base has already added an entry named
            // OptimizerVersion.
            base.GetObjectData(info, context);
            // The constant is written rather than per-instance state, so every instance stores 1
            // until _versionObj changes. The serialization constructor above requires this entry
            // to be present.
            info.AddValue("OptimizerVersion", SimDesignExplorer._versionObj);
        }
        #endregion

    }

    #endregion
}
