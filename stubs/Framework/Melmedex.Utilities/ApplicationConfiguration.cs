// Stand-in of the host framework (see README): where the application keeps its files, written from its
// callers. The user data directory is MELMEDEX_USERDATA, else a folder under the user's application data.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        public static ApplicationConfiguration DefaultConfiguration { get; } = new ApplicationConfiguration();

        /// <summary>The release this build is: the newest file version the Engineering Data migrations know.</summary>
        public VersionInfo VersionInfo { get; } = new VersionInfo(18, 2, 0);

        /// <summary>The user interface language: MELMEDEX_LOCALE, else the culture of the process.</summary>
        public static string GetMelmedexLocaleEnvironment()
        {
            string locale = Environment.GetEnvironmentVariable("MELMEDEX_LOCALE");
            return string.IsNullOrEmpty(locale) ? System.Globalization.CultureInfo.CurrentUICulture.Name : locale;
        }

        public string UserDataDirectoryPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("MELMEDEX_USERDATA");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Melmedex");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }
}
