// Stand-in of the host framework (see README): more of the application configuration, written from the
// EngineeringData callers.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>The release this build is: the newest file version the Engineering Data migrations know; installed programs and their AWP_ROOT&lt;version&gt; setting carry its VersionString.</summary>
        public VersionInfo VersionInfo { get; } = new VersionInfo(18, 2, 0);

        /// <summary>The user interface language: MELMEDEX_LOCALE, else the culture of the process.</summary>
        public static string GetMelmedexLocaleEnvironment()
        {
            string locale = Environment.GetEnvironmentVariable("MELMEDEX_LOCALE");
            return string.IsNullOrEmpty(locale) ? System.Globalization.CultureInfo.CurrentUICulture.Name : locale;
        }

        /// <summary>The user's settings directory: MELMEDEX_USERDATA, else the application data directory.</summary>
        public string UserDataDirectoryPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("MELMEDEX_USERDATA");
                if (string.IsNullOrEmpty(dir))
                    dir = MelmedexApplicationDataDirectoryPath;
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }
}
