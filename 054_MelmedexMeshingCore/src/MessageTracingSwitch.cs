namespace Melmedex.Meshing.Core
{
    /// <summary>
    /// Custom trace switch, use to enable/disable code tracing (messages printing).
    /// </summary>
    public class MessageTracingSwitch : AddinSwitch
    {
        /// <summary>
        /// Starts at the enum's zero value until SetSwitchLevel runs.
        /// </summary>
        private MessageTracingSwitchLevel _messageLevel;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="description">Switch description</param>
        public MessageTracingSwitch(string description) : base("MessageTracing", description)
        {
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Set the switch level
        /// </summary>
        /// <param name="value">Value</param>
        protected override void SetSwitchLevel(int value)
        {
            // Out-of-range settings are clamped rather than rejected, so the stored level always
            // lies between 0 and Verbose. For example, -3 becomes 0 and 99 becomes Verbose.
            if (value < 0)
            {
                value = 0;
            }
            else if (value > (int)MessageTracingSwitchLevel.Verbose)
            {
                value = (int)MessageTracingSwitchLevel.Verbose;
            }
            _messageLevel = (MessageTracingSwitchLevel)value;
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Indicates if the trace level includes error trace
        /// </summary>
        public bool Error
        {
            get
            {
                // A category is on when the stored level is at or above its enum value. A higher
                // level therefore also turns on every category with a lower value. The three
                // accessors below use the same test.
                if (_messageLevel < MessageTracingSwitchLevel.Error)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Indicates if the trace level includes warning trace
        /// </summary>
        public bool Warning
        {
            get
            {
                if (_messageLevel < MessageTracingSwitchLevel.Warning)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Indicates if the trace level includes informational trace
        /// </summary>
        public bool Info
        {
            get
            {
                if (_messageLevel < MessageTracingSwitchLevel.Info)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Indicates if the trace level includes verbose trace
        /// </summary>
        public bool Verbose
        {
            get
            {
                // Clamping caps the level at Verbose, so this is true only when the level equals
                // Verbose.
                if (_messageLevel < MessageTracingSwitchLevel.Verbose)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

    }
}
