/*
 * Works out Fluent install paths and executable names, and wraps publishing of error, warning and
 * message events and warning message boxes. Local paths start from FLUENT_WB_ROOT, or from the AWP
 * root plus "fluent", and then add a bin section chosen by platform and architecture. The RSM
 * variants build their text with '/' and a %NAME% reference to the AWP root variable rather than
 * its resolved value. Every message text is passed through Message.Format before it is published
 * or shown.
 */
using System;
using System.IO;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;

namespace Melmedex.Fluent.Common
{
    public static class CommonUtilities
    {
        public const string FluentArchEnvironmentVariableName = "FLUENT_ARCH";
        public const string FluentWBRootEnvironmentVariableName = "FLUENT_WB_ROOT";
        private const string FluentIncEnvironmentVariableName = "FLUENT_INC";
        //This should really be fluent/fluent/fluent, but we have a script that can run fluent from anywhere in the fluent dir,
        //so just calling this fluent/fluent should work
        private const string FluentIncDirectoryName = "fluent";

        //Launcher code was not put into FluentLauncher because a workbench plugin was using these after the refactoring all this code away.
        public static String GetFluentBinDirectory()
        {
            // The bin section is chosen for the current OS. For example, a 64-bit process on
            // Windows with FLUENT_ARCH unset gives <inc>\ntbin\win64.
            return Path.Combine(GetFluentIncDirectory(), GetBinSectionOfPath(Environment.OSVersion.Platform));
        }

        public static String GetFluentIncDirectory()
        {
            string path;
            // FLUENT_WB_ROOT takes precedence when it is set. Otherwise the path falls back to the
            // AWP root value plus "fluent".
            if (Environment.GetEnvironmentVariable(FluentWBRootEnvironmentVariableName) == null)
            {
                string wbroot = ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
                path = Path.Combine(wbroot, FluentIncDirectoryName);
            }
            else
            {
                path = Environment.GetEnvironmentVariable(FluentWBRootEnvironmentVariableName);
            }
            // Side effect: FLUENT_INC is overwritten with the resolved path only when it is
            // already set. If it is absent, it stays unset.
            if (Environment.GetEnvironmentVariable(FluentIncEnvironmentVariableName) != null)
            {
                Environment.SetEnvironmentVariable(FluentIncEnvironmentVariableName, path);
            }
            return path;
        }

        public static string GetWindowsFluentBinDirectoryForRsm(bool arch64Bit)
        {
           // The parts are joined with '/', but the ntbin/arch part that GetBinSectionOfPath
           // returns uses the host's Path.Combine separator.
           return GetFluentIncDirectoryForRsm() + "/" + GetBinSectionOfPath(PlatformID.Win32NT, arch64Bit);
        }

        public static string GetLinuxFluentBinDirectoryForRsm()
        {
            // The result has the form "%<AWP root variable name>%/fluent/bin/fluent".
            return GetFluentIncDirectoryForRsm() + "/" + GetBinSectionOfPath(PlatformID.Unix);
        }

        public static string GetWindowsFluentExecutablePathForRsm(bool arch64Bit)
        {
            return CommonUtilities.GetWindowsFluentBinDirectoryForRsm(arch64Bit) + "/" + GetExecutableName(PlatformID.Win32NT);
        }

        public static string GetLinuxFluentExecutablePathForRsm()
        {
            return CommonUtilities.GetLinuxFluentBinDirectoryForRsm() + "/" + GetExecutableName(PlatformID.Unix);
        }

        public static string GetExecutableName()
        {
            return GetExecutableName(Environment.OSVersion.Platform);
        }

        /// <summary>
        /// Every platform other than Unix, including MacOSX, gets "fluent.exe". The Unix name
        /// reuses the "fluent" directory constant.
        /// </summary>
        public static string GetExecutableName(PlatformID platform)
        {
            if (platform == PlatformID.Unix)
            {
                return FluentIncDirectoryName;
            }
            else
            {
                return "fluent.exe";
            }
        }

        /// <summary>
        /// The fixed label "Error" is the only difference between this method and
        /// PublishStandardWarning.
        /// </summary>
        public static void PublishStandardError(string eventSource, string message, string details)
        {
            EventManager.FrameworkInstance.PublishAndWait(
                new StandardErrorEvent("Error", eventSource,
                    Message.Format(message), Message.Format(details)));
        }

        public static void PublishStandardWarning(string eventSource, string message, string details)
        {
            EventManager.FrameworkInstance.PublishAndWait(
                new StandardErrorEvent("Warning", eventSource,
                    Message.Format(message), Message.Format(details)));
        }

        public static void PublishStandardMessage(MessageType messageType, string eventName, string eventSource,
            string message, string details, string debugDetails, string helpId, MessageType messageVisibility)
        {
            EventManager.FrameworkInstance.PublishAndWait(
                new StandardMessageEvent(messageType, eventName, eventSource, Message.Format(message),
                    Message.Format(details), Message.Format(debugDetails), helpId, messageVisibility));
        }

        /// <summary>
        /// When helpId is null the shorter event constructor is used, so a debugDetails value
        /// passed alone is dropped.
        /// </summary>
        public static void PublishStandardMessage(MessageType messageType, string eventName, string eventSource,
            string message, string details, string debugDetails = null, string helpId = null)
        {
            if (helpId != null)
            {
                EventManager.FrameworkInstance.PublishAndWait(
                new StandardMessageEvent(messageType, eventName, eventSource, Message.Format(message),
                    Message.Format(details), Message.Format(debugDetails), helpId));
            }
            else
            {
                EventManager.FrameworkInstance.PublishAndWait(
                new StandardMessageEvent(messageType, eventName, eventSource, Message.Format(message),
                    Message.Format(details)));
            }
        }

        /// <summary>
        /// The caption is always the formatted "WARNING", whatever messageType is.
        /// </summary>
        public static DialogResult ShowMessageBox(Window window, string message, MessageBoxType messageType,
            MessageBoxButtons messageBoxButtons)
        {
            return MessageBox.Show(window, message, Message.Format("WARNING"), messageType, messageBoxButtons);
        }

        private static String GetFluentIncDirectoryForRsm()
        {
            // The AWP root variable is left as a %NAME% reference in the string instead of being
            // replaced by its value.
            return "%" + ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName + "%/fluent";
        }

        private static string GetBinSectionOfPath(PlatformID platform)
        {
            // The pointer size of the current process decides 64-bit, not the OS. A 32-bit process
            // on 64-bit Windows gets ntx86.
            return GetBinSectionOfPath(platform, IntPtr.Size == 8);
        }

        private static string GetBinSectionOfPath(PlatformID platform, bool arch64bit)
        {
            if (platform == PlatformID.Unix)
            {
                return "bin";
            }
            else
            {
                string ntBinPath = "ntbin";
                // When FLUENT_ARCH is set, it overrides the arch64bit argument, including for the
                // RSM callers.
                string arch = Environment.GetEnvironmentVariable(FluentArchEnvironmentVariableName);
                if (arch == null)
                {
                    if (arch64bit)
                    {
                        arch = "win64";
                    }
                    else
                    {
                        arch = "ntx86";
                    }
                }
                return Path.Combine(ntBinPath, arch);
            }
        }


    }
}
