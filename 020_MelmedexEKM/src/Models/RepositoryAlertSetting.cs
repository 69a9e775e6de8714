using System.Linq;

namespace Melmedex.EKM.Models
{
    /// <summary>
    /// Class representing a set of settings for receiving alerts from a repository.
    /// Also, contains static strings for representing different alert setting options
    /// bitwise operators for subscription to the different alert options.
    /// </summary>
    public class RepositoryAlertSetting
    {
        #region Alert Options
        /// <summary>
        /// Alert notification option when items are modified.
        /// </summary>
        public static string Modified = Core.Locale.Message.Format("Modified");
        
        /// <summary>
        /// Alert notification option when items are downloaded.
        /// </summary>
        public static string Downloaded = Core.Locale.Message.Format("Downloaded");

        /// <summary>
        /// Alert notification option when items are checked out/checked in.
        /// </summary>
        public static string Versioned = Core.Locale.Message.Format("Checked In/Checked Out");
        
        /// <summary>
        /// Alert notification option when lifecycle state changes for files.
        /// </summary>
        public static string LifeCycleChanged = Core.Locale.Message.Format("Lifecycle State Changed");

        #endregion

        #region Bitwise Operators
        /// <summary>
        /// Bitwise operator for child added alert.
        /// </summary>
        public static int CHILD_ADDED = 1;

        /// <summary>
        /// Bitwise operator for child removed alert.
        /// </summary>
        public static int CHILD_REMOVED = 2;

        /// <summary>
        /// Bitwise operator for property modified alert.
        /// </summary>
        public static int PROPERTY_CHANGED = 4;

        /// <summary>
        /// Bitwise operator for versioning alert.
        /// </summary>
        public static int CHECKIN_CHECKOUT = 8;
        
        /// <summary>
        /// Bitwise operator for lifecycle state changed alert.
        /// </summary>
        public static int LIFECYCLE_CHANGED = 16;

        /// <summary>
        /// Bitwise operator for download alert.
        /// </summary>
        public static int DOWNLOAD = 32;

        /// <summary>
        /// Bitwise operator for all options.
        /// </summary>
        public static int ALL = CHILD_ADDED | CHILD_REMOVED | PROPERTY_CHANGED | CHECKIN_CHECKOUT | LIFECYCLE_CHANGED | DOWNLOAD;

        /// <summary>
        /// The value of the settings mask.
        /// </summary>
        private int subscriptions;

        #endregion

        /// <summary>
        /// Email address for alerts.
        /// </summary>
        public string Email = string.Empty;

        /// <summary>
        /// Gets the settings mask value.
        /// </summary>
        public int getSubscriptionValue() { return subscriptions; }

        /// <summary>
        /// Sets whether or not alerts are sent regarding modified files.
        /// </summary>
        /// <param name="receiveAlerts">True if Modified option should be set.</param>
        public void SetReceiveModifiedAlerts(bool receiveAlerts)
        {
            // Toggle the Modified option only if it differs from the requested state
            if (GetReceiveModifiedAlerts() != receiveAlerts)
            {
                // XOR flips the bit, so it is only correct because the guard above runs it when
                // the current state differs; an unguarded XOR would turn the option off when asked
                // to turn it on twice.
                subscriptions ^= PROPERTY_CHANGED;
            }
        }

        /// <summary>
        /// Returns true if alerts should be sent regarding modified files, otherwise false.
        /// </summary>
        /// <returns>True if Modified option should be set.</returns>
        public bool GetReceiveModifiedAlerts()
        {
            // The "Modified" option is stored in the PROPERTY_CHANGED bit (value 4); CHILD_ADDED
            // and CHILD_REMOVED have no setter here and are only set through ALL or a raw mask.
            return (0 != (subscriptions & PROPERTY_CHANGED));
        }

        /// <summary>
        /// Sets whether or nto alerts are sent regarding downloaded files.
        /// </summary>
        /// <param name="receiveAlerts">True if Download option should be set.</param>
        public void SetReceiveDownloadAlerts(bool receiveAlerts)
        {
            // Toggle the Download option only if it differs from the requested state
            if (GetReceiveDownloadAlerts() != receiveAlerts)
            {
                // Flips the DOWNLOAD bit (32); the guard makes repeated calls with the same value
                // leave the mask unchanged.
                subscriptions ^= DOWNLOAD;
            }
        }
        /// <summary>
        /// Returns true if alerts should be sent regarding downloaded files, otherwise false.
        /// </summary>
        /// <returns>True if Download option should be set.</returns>
        public bool GetReceiveDownloadAlerts()
        {
            // Any nonzero result means the bit is set, e.g. a mask of 36 (4 | 32) reports both
            // Modified and Download.
            return (0 != (subscriptions & DOWNLOAD));
        }

        /// <summary>
        /// Sets whether or not alerts are sent regarding versioned (checked out) files.
        /// </summary>
        /// <param name="receiveAlerts">True if Versioned option should be set.</param>
        public void SetReceiveVersionControlAlerts(bool receiveAlerts)
        {
            // Toggle the Versioned option only if it differs from the requested state
            if (GetReceiveVersionControlAlerts() != receiveAlerts)
            {
                // Flips the CHECKIN_CHECKOUT bit (8) only when the requested state differs from
                // the current one.
                subscriptions ^= CHECKIN_CHECKOUT;
            }


        }
        /// <summary>
        /// Returns true if alerts should be sent regarding versioned (checked out) files, otherwise false.
        /// </summary>
        /// <returns>True if Versioned option should be set.</returns>
        public bool GetReceiveVersionControlAlerts()
        {
            // Tests only bit 8, so other bits in the mask do not affect the result.
            return (0 != (subscriptions & CHECKIN_CHECKOUT));
        }

        /// <summary>
        /// Sets whether or not alerts are sent regarding Lifecycle state changes.
        /// </summary>
        /// <param name="receiveAlerts">True if LifecycleChanged option should be set.</param>
        public void SetReceiveLifecycleAlerts(bool receiveAlerts)
        {
            // Toggle the life cycle changed option only if it differs from the requested state
            if (GetReceiveLifecycleAlerts() != receiveAlerts)
            {
                // Flips the LIFECYCLE_CHANGED bit (16); with all setters on, the mask is 4 | 8 |
                // 16 | 32 = 60, not ALL (63).
                subscriptions ^= LIFECYCLE_CHANGED;
            }

        }
        /// <summary>
        /// Returns true if alerts should be sent regarding lifecycle state changes, otherwise false.
        /// </summary>
        /// <returns>True if LifecycleChanged option should be set.</returns>
        public bool GetReceiveLifecycleAlerts()
        {
            // Tests only bit 16 of the mask.
            return (0 != (subscriptions & LIFECYCLE_CHANGED));
        }
    }
}
