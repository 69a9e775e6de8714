using Melmedex.Utilities;
using System;
using Melmedex.EngineeringData.VersionPreProcess;

namespace Melmedex.EngineeringData.Utilities
{
    /// <summary>
    /// Common Version constants and conversion utilties. 
    /// </summary>
    /// <remarks>
    /// These utilities are designed to convert text strings representing MELMEDEX version numbers into strongly
    /// typed instances of <see cref="System.Version"/>. 
    /// </remarks>
    public static class VersionUtils
    {
        #region State

        // Hand update these constants for stubbing purposes with every new version:

        /// <summary>
        /// String representation of the current version
        /// </summary>
        /// <remarks>
        /// This value is hand set and is used for stubbing purposes.
        /// </remarks>
        public const string TMP_CURRENT_VERSION_STR = "18.2.0.126";

        /// <summary>
        /// The revision numerical value of the current version.
        /// </summary>
        /// <remarks>
        /// This value is used as the revision in the "Version" class instance returned by the static property <see cref="CurrentVersion"/>.
        /// </remarks>
        private const int REVISION = 126;

        /// <summary>
        /// The revision date numerical value of the versioned item, in the form yyyyMMddHHmm.
        /// </summary>
        /// <remarks>
        /// This value is used to support the static property <see cref="RevisionDate"/>.
        /// </remarks>
        private const ulong REVISION_DATE = 201707261401UL;
        #endregion
        
        #region Public API

        /// <summary>
        /// Returns a read-only instance of <see cref="System.Version"/> holding the current Version.
        /// </summary>
        /// <remarks>
        /// This static property is preferred over hard coding a <see cref="System.Version"/> instance for maintanence purposes.
        /// </remarks>
        public static Version CurrentVersion
        {
            get
            {
                // Major, minor and build come from the default application configuration on every
                // read. Only the revision is hard coded here.
                VersionInfo versionInfo = ApplicationConfiguration.DefaultConfiguration.VersionInfo;
                // Because the revision constant is not tied to the configured numbers, it has to
                // be updated alongside the configuration for each release. Otherwise the reported
                // version mixes two releases.
                return new Version(versionInfo.MajorVersion, versionInfo.MinorVersion, versionInfo.BuildVersion, REVISION);
            }
        }

        /// <summary>
        /// Returns a read-only <see cref="System.DateTime"/> object holding the read-only revision value of the current Version.
        /// </summary>
        /// <remarks>
        /// This static property is used in conjunction with the static property <see cref="CurrentVersion"/> to support
        /// non-internval versioning styles. This method post manipulates <see cref="REVISION_DATE"/> into a <see cref="System.DateTime"/>
        /// object.
        /// </remarks>
        public static DateTime RevisionDate
        {
            get
            {
                // The conversion uses the culture-default ToString, which is fine for an unsigned
                // integer because it has no sign or group separators.
                string revision = REVISION_DATE.ToString();
                // Fixed character offsets are valid only because the constant always has exactly
                // 12 digits in the form yyyyMMddHHmm. For example, 201707261401 gives year 2017,
                // month 07, day 26, hour 14, minute 01. Seconds are always zero.
                return new DateTime(int.Parse(revision.Substring(0, 4)),
                                    int.Parse(revision.Substring(4, 2)),
                                    int.Parse(revision.Substring(6, 2)),
                                    int.Parse(revision.Substring(8, 2)),
                                    int.Parse(revision.Substring(10, 2)),
                                    0);
            }
        }

        /// <summary>
        /// Returns a read-only <see cref="System.UInt64"/> numeric value of the current version
        /// </summary>
        /// <remarks>
        /// This static property is used in conjunction with the static property <see cref="CurrentVersion"/> to support
        /// non-internval versioning styles and provides the revision value as a numeric value, if required,
        /// subverting adding to the <see cref="RevisionDate"/> overhead.
        /// </remarks>
        public static ulong RevisionDateAsUnsignedLong
        {
            get
            {
                // This returns the raw yyyyMMddHHmm number so callers can compare or sort
                // revisions numerically without building a DateTime.
                return REVISION_DATE;
            }
        }

        /// <summary>
        /// String utility method to convert an MELMEDEX Version text string into a strongly typed instance
        /// of <see cref="System.Version"/>.
        /// </summary>
        /// <param name="version">
        /// The String representation of an MELMEDEX Version taking a form similar to: 12.1.0.007.
        /// </param>
        /// <returns>
        /// A <see cref="System.Version"/> object representing the passed <paramref name="version"/>. 
        /// </returns>
        public static Version StringToVersion(String version)
        {
            // Parsing is delegated unchanged, so null, empty or malformed input behaves however
            // VersionHelpers handles it.
            return VersionHelpers.StringToVersion(version);
        }
        #endregion
    }
}
