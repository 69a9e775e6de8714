/*
 * Reports whether BladeGen is installed by building the executable path BGAppInfo would launch for
 * the current platform, expanding any %VAR% tokens, and checking that the file exists. Nothing is
 * cached, so each read of Installed recomputes the path.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Utilities;

namespace Melmedex.CFX.Foundation.Utils
{
    /// <summary>
    /// BGApp provides read only access to the attributes of BladeGen per system.
    /// </summary>
    public static class BGApp
    {
        public static Boolean Installed
        {
            get
            {
                Boolean installed = false;

                try
                {
                    BGAppInfo appInfo = new BGAppInfo(".", "BladeGen");

                    string exeLocation = appInfo.GetExecutablePath(System.Environment.OSVersion.Platform);
                    string convertedExeLocation = System.Environment.ExpandEnvironmentVariables(exeLocation);
                    installed = File.Exists(convertedExeLocation);
                }
                catch (InvalidOperationException)
                {
                    // Only InvalidOperationException becomes false here; any other exception
                    // propagates to the caller.
                    installed = false;
                }

                return installed;

            }
        }
    }
}
