using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

using Microsoft.Office.Interop.Excel;

using Microsoft.Win32;

using ExcelApplication = Microsoft.Office.Interop.Excel.Application;

namespace Melviren.MSExcel.ExcelDriver
{
    /// <summary>
    /// Class that defines methods to get all information about the current office installation in the machine.
    /// </summary>
    public static class ExcelInstallationUtilities
    {
        /// <summary>
        /// Cached for the process lifetime; a null value means the registry has not been read yet.
        /// </summary>
        private static MicrosoftOfficeVersion? _currentVersion = null;

        /// <summary>
        /// Gets the current Office installed version.
        /// </summary>
        /// <value>The current version.</value>
        public static MicrosoftOfficeVersion CurrentVersion
        {
            get
            {
                if (!_currentVersion.HasValue)
                {
                    try
                    {
                        using (RegistryKey classesRootKey = Registry.ClassesRoot.OpenSubKey("Excel.Application"))
                        {
                            if (classesRootKey != null)
                            {
                                string version;
                                using (RegistryKey currentVersionKey = classesRootKey.OpenSubKey("CurVer"))
                                {
                                    version = (string)(currentVersionKey.GetValue(string.Empty));
                                }
                                // CurVer holds a ProgID like "Excel.Application.16"; the third
                                // dot-separated part is cast straight to the enum, so the enum
                                // values must equal the major version numbers.
                                _currentVersion = (MicrosoftOfficeVersion)(int.Parse(version.Split('.')[2]));
                            }
                            else
                            {
                                _currentVersion = MicrosoftOfficeVersion.NotInstalled;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure reading or parsing the registry is treated as no
                        // installation, and the result is cached like a real version, so it is
                        // never retried.
                        _currentVersion = MicrosoftOfficeVersion.NotInstalled;
                    }
                }

                return _currentVersion.Value;
            }
        }

        // VBA installation registry key in Windows (32 bits).
        private const string VbeInstallationPathKey = @"SOFTWARE\Microsoft\VBA";

        // VBA installation registry key in 64-bit Windows.
        private const string VbeWow6432InstallationPathKey = @"SOFTWARE\Wow6432Node\Microsoft\VBA";

        /// <summary>
        /// Gets the installed Office register key name.
        /// </summary>
        /// <value>The name of the register key.</value>
        public static string OfficeRegistryKeyName
        {
            get
            {
                // Builds the per-version key from the enum's numeric value, e.g. version 16 gives
                // SOFTWARE\Microsoft\Office\16.0.
                return string.Format(CultureInfo.InvariantCulture, @"SOFTWARE\Microsoft\Office\{0}.0", Convert.ToInt32(CurrentVersion));
            }
        }

        /// <summary>
        /// Gets the installed Excel register key name (64 bits installation).
        /// </summary>
        /// <value>The name of the register key.</value>
        public static string OfficeWow6432RegistryKeyName
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, @"SOFTWARE\Wow6432Node\Microsoft\Office\{0}.0", Convert.ToInt32(CurrentVersion));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the Office Suite is installed in the computer.
        /// </summary>
        /// <value><c>true</c> if office is installed; otherwise, <c>false</c>.</value>
        public static bool Installed
        {
            get
            {
                return CurrentVersion != MicrosoftOfficeVersion.NotInstalled;
            }
        }

        /// <summary>
        /// Cached after the first read; null means not computed yet.
        /// </summary>
        private static bool? _isVbeInstalled = null;

        /// <summary>
        /// Gets a value indicating whether the VBA for Excel (VBE) environment is installed in the system.
        /// </summary>
        /// <value><c>true</c> if VBA for Excel ins is installed; otherwise, <c>false</c>.</value>
        public static bool IsVbeInstalled
        {
            get
            {
                if (_isVbeInstalled.HasValue)
                {
                    return _isVbeInstalled.Value;
                }

                // Older versions record the VBE library path under a version-specific value name;
                // 2013 and 2016 are assumed to always ship it.
                switch (CurrentVersion)
                {
                    case MicrosoftOfficeVersion.MicrosoftOffice2003:
                    case MicrosoftOfficeVersion.MicrosoftOffice2007:
                        _isVbeInstalled = GetIsVbeInstalled("Vbe6DllPath");
                        break;

                    case MicrosoftOfficeVersion.MicrosoftOffice2010:
                        _isVbeInstalled = GetIsVbeInstalled("Vbe7DllPath");
                        break;

                    case MicrosoftOfficeVersion.MicrosoftOffice2013:
                    case MicrosoftOfficeVersion.MicrosoftOffice2016:
                        _isVbeInstalled = true;
                        break;

                    case MicrosoftOfficeVersion.NotInstalled:
                    default:
                        _isVbeInstalled = false;
                        break;
                }

                return _isVbeInstalled.Value;
            }
        }

        private static string _excelApplicationPath = null;

        private static readonly bool Is64BitsPlatform = IntPtr.Size == 8;

        /// <summary>
        /// Gets the current excel application path.
        /// </summary>
        /// <returns>Path of the Excel.Application or string.empty if not found.</returns>
        public static string GetExcelApplicationPath()
        {
            // Null marks an uncomputed path; empty string is a cached "not found".
            if (_excelApplicationPath == null)
            {
                string excelProgramPath = string.Empty;
                bool isValidPath = false;

                if (Installed)
                {
                    using (RegistryKey extensionKey = Registry.ClassesRoot.OpenSubKey(".xlsx"))
                    if (extensionKey != null)
                    {
                        string[] extensionSubkeys = extensionKey.GetSubKeyNames();

                        foreach (string subKey in extensionSubkeys)
                        {
                            if (subKey.Contains("Excel.Sheet"))
                            {
                                RegistryKey openCommandKey =
                                    Registry.ClassesRoot.OpenSubKey(
                                        subKey + @"\shell\Open\command");
                                 if (openCommandKey == null)
                                {
                                    // Stops searching the remaining subkeys once the first
                                    // matching one lacks an open command, so the later fallbacks
                                    // are used.
                                    break;
                                }

                               
                                using (openCommandKey)
                                {
                                    string excelCommand = (string)openCommandKey.GetValue(string.Empty);
                                    // The open command quotes the executable path, so the text
                                    // between the first pair of quotes is taken; a command without
                                    // quotes gives an empty path and the later fallbacks are used.
                                    string[] commandParts = (excelCommand ?? string.Empty).Split('"');
                                    excelProgramPath = commandParts.Length > 1 ? commandParts[1] : string.Empty;
                                }

                                FileInfo fileInfo = excelProgramPath.Length > 0 ? new FileInfo(excelProgramPath) : null;
                                isValidPath = fileInfo != null && fileInfo.Exists;

                                break;
                            }
                        }
                    }

                    if (!isValidPath)
                    {
                        try
                        {
                            // Path not found using extension registry entries. Try with App Paths.
                            RegistryKey excelAppKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\excel.exe");
                            // The 32-bit registry view is only tried on a 64-bit process, where
                            // the redirected node is visible under this explicit path.
                            if (excelAppKey == null && Is64BitsPlatform)
                            {
                                excelAppKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\App Paths\excel.exe");
                            }

                            if (excelAppKey != null)
                            {
                                using (excelAppKey)
                                {
                                    excelProgramPath = (string)(excelAppKey.GetValue(string.Empty));
                                }
                            }
                        }
                        catch (Exception)
                        {
                            excelProgramPath = string.Empty;
                        }

                        if (!File.Exists(excelProgramPath))
                        {
                            // The class-ID lookup runs when the App Paths lookup found no existing file.
                            try
                            {
                                using (RegistryKey classesRootKey = Registry.ClassesRoot.OpenSubKey("Excel.Application"))
                                {
                                    string clsid;
                                    using (RegistryKey clsidKey = classesRootKey.OpenSubKey("CLSID"))
                                    {
                                        clsid = (string)(clsidKey.GetValue(string.Empty));
                                    }

                                    if (!string.IsNullOrEmpty(clsid))
                                    {
                                        RegistryKey inprocServer32Key = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid);
                                        if (inprocServer32Key == null && Is64BitsPlatform)
                                        {
                                            // Retry registry in the Wow6432Node view.
                                            inprocServer32Key = Registry.ClassesRoot.OpenSubKey(@"Wow6432Node\CLSID\" + clsid);
                                        }

                                        if (inprocServer32Key != null)
                                        {
                                            using (inprocServer32Key)
                                            {
                                                RegistryKey localServerKey = inprocServer32Key.OpenSubKey("LocalServer32");
                                                if (localServerKey == null)
                                                {
                                                    localServerKey = inprocServer32Key.OpenSubKey("LocalServer");
                                                }

                                                if (localServerKey != null)
                                                {
                                                    using (localServerKey)
                                                    {
                                                        string localServer = (string)localServerKey.GetValue(string.Empty);
                                                        // The server command may carry switches after the
                                                        // executable, so the text up to the ".exe" extension
                                                        // is kept, or the first space-separated token when
                                                        // there is none.
                                                        string serverCommand = localServer.Trim();
                                                        int exeEnd = serverCommand.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
                                                        excelProgramPath = (exeEnd >= 0 ? serverCommand.Substring(0, exeEnd + 4) : serverCommand.Split(' ')[0]).Trim('"');
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                excelProgramPath = string.Empty;
                            }
                        }
                    }
                }

                if (string.IsNullOrEmpty(excelProgramPath))
                {
                    _excelApplicationPath = string.Empty;
                }
                else
                {
                    FileInfo fileInfo = new FileInfo(excelProgramPath);
                    // The cached value is a path only when the file exists, otherwise an empty
                    // string; either way the lookup is not repeated.
                    _excelApplicationPath = fileInfo.Exists ? excelProgramPath : string.Empty;
                }
            }

            return _excelApplicationPath;
        }

        /// <summary>
        /// Gets a value indicating whether the VBE environment is installed in the system.
        /// </summary>
        /// <param name="vbeDllPath">Registry key of the VBE library</param>
        /// <returns>Returns true if VBE is installed; false otherwise</returns>
        private static bool GetIsVbeInstalled(string vbeDllPath)
        {
            try
            {
                RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(VbeInstallationPathKey);
                if (registryKey == null && Is64BitsPlatform)
                {
                    registryKey = Registry.LocalMachine.OpenSubKey(VbeWow6432InstallationPathKey);
                }

                if (registryKey != null)
                {
                    using (registryKey)
                    {
                        // True only when the value is a string naming a file that exists on disk.
                        if (registryKey.GetValue(vbeDllPath) is string vbeLibraryPath && File.Exists(vbeLibraryPath))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                /* Intentionally empty */
            }

            return false;
        }

        /// <summary>
        /// Get a new instance of the excel application that is currently running in the Operating System.
        /// </summary>
        /// <returns>A instance of the excel application.</returns>
        public static ExcelApplication GetActiveExcelApplication()
        {
            try
            {
                // Attaches to whichever running instance is registered for the ProgID; any
                // failure, including none running, yields null.
                return (ExcelApplication)Marshal.GetActiveObject("Excel.Application");
            }
            catch (System.Exception)
            {
            }

            return null;
        }
        /// <summary>
        /// Checks if excel is currently running.
        /// </summary>
        /// <param name="workbookFullName">Name of the workbook.</param>
        /// <returns>True if excel is running.</returns>
        public static bool ExcelIsRunning(string workbookFullName)
        {
            ExcelApplication excel;
            // Only the running state is returned, so the COM reference obtained is released here.
            bool isRunning = ExcelIsRunning(workbookFullName, out excel);
            if (excel != null)
            {
                Marshal.ReleaseComObject(excel);
            }

            return isRunning;
        }
        /// <summary>
        /// Checks if excel is currently running.
        /// </summary>
        /// <param name="workbookFullName">Name of the workbook.</param>
        /// <param name="excel">The reference to the excel.</param>
        /// <returns>True if excel is running.</returns>
        public static bool ExcelIsRunning(string workbookFullName, out ExcelApplication excel)
        {
            // The full path is compared against each open workbook's FullName ignoring case, so
            // format differences give no match.
            string excelWorkbookFullPath = string.IsNullOrEmpty(workbookFullName) ? string.Empty : Path.GetFullPath(workbookFullName);

            try
            {
                // With no workbook named, any running instance counts.
                if (string.IsNullOrEmpty(excelWorkbookFullPath))
                {
                    excel = GetActiveExcelApplication();
                    return excel != null;
                }

                foreach (Workbook runnigWorkbook in GetRunningExcelObjects<Workbook>())
                {
                    try
                    {
                        if (string.Equals(excelWorkbookFullPath, runnigWorkbook.FullName, StringComparison.OrdinalIgnoreCase))
                        {
                            excel = runnigWorkbook.Application;
                            return true;
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(runnigWorkbook);
                    }
                }
            }
            catch (System.Exception)
            {
                /* Intentionally empty */
            }

            excel = null;
            return false;
        }

        /// <summary>
        /// Gets the running excel objects.
        /// </summary>
        /// <typeparam name="TInterface">The COM interface type that gets the running excel objects.</typeparam>
        /// <returns>An IEnumerable with the running excel objects.</returns>
        /// <remarks>
        /// Reference: http://support.microsoft.com/kb/238072.
        /// Original name: getObjectsFromROT.
        /// </remarks>
        public static IEnumerable<TInterface> GetRunningExcelObjects<TInterface>() where TInterface : class
        {
            Type interfaceType = typeof(TInterface);

            object[] guidAttributes = interfaceType.GetCustomAttributes(typeof(GuidAttribute), false);
            // The interface GUID is needed to bind each moniker, so only COM interface types with
            // a GuidAttribute are accepted.
            if (guidAttributes.Length == 0)
            {
                throw new InvalidOperationException("GuidAttribute Expected");
            }

            GuidAttribute guidAttribute = (GuidAttribute)guidAttributes[0];
            Guid interfaceGuid = new Guid(guidAttribute.Value);

            System.Runtime.InteropServices.ComTypes.IBindCtx bindCtx = null;
            System.Runtime.InteropServices.ComTypes.IRunningObjectTable runningObjectTable = null;
            System.Runtime.InteropServices.ComTypes.IEnumMoniker enumerateMoniker = null;
            System.Runtime.InteropServices.ComTypes.IMoniker[] monikers = new System.Runtime.InteropServices.ComTypes.IMoniker[1];

            try
            {
                // Each failure to reach the running object table ends the sequence empty rather
                // than throwing.
                if (NativeMethods.CreateBindCtx(0, out bindCtx) != 0 || bindCtx == null)
                {
                    yield break;
                }

                bindCtx.GetRunningObjectTable(out runningObjectTable);
                if (runningObjectTable == null)
                {
                    yield break;
                }

                runningObjectTable.EnumRunning(out enumerateMoniker);
                if (enumerateMoniker == null)
                {
                    yield break;
                }

                enumerateMoniker.Reset();

                IntPtr noWarning = IntPtr.Zero;
                while (enumerateMoniker.Next(1, monikers, noWarning) == 0)
                {
                    try
                    {
                        object objWord;

                        try
                        {
                            // Objects that do not support the requested interface throw on binding
                            // and are skipped.
                            monikers[0].BindToObject(bindCtx, null, ref interfaceGuid, out objWord);
                        }
                        catch (Exception)
                        {
                            objWord = null;
                        }

                        if (objWord != null)
                        {
                            TInterface interfaceObject = objWord as TInterface;
                            // Yielded inside try/finally, so the moniker is released only after
                            // the caller moves to the next item or stops enumerating.
                            yield return interfaceObject;
                        }
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(monikers[0]);
                    }
                }
            }
            finally
            {
                // Runs when enumeration ends or the caller disposes the enumerator, releasing COM
                // objects in reverse order of creation.
                if (enumerateMoniker != null)
                {
                    Marshal.ReleaseComObject(enumerateMoniker);
                }

                if (runningObjectTable != null)
                {
                    Marshal.ReleaseComObject(runningObjectTable);
                }

                if (bindCtx != null)
                {
                    Marshal.ReleaseComObject(bindCtx);
                }
            }
        }

        /// <summary>
        /// Checks if the current culture Office Language Pack is installed.
        /// </summary>
        /// <returns>True if the language pack is installed, otherwise false.</returns>
        public static bool IsOfficeLanguagePackInstalled()
        {
            if (Installed)
            {
                try
                {
                    int currentCultureLCID = Thread.CurrentThread.CurrentCulture.LCID;

                    RegistryKey registryOfficeVersionKey = Registry.LocalMachine.OpenSubKey(
                        OfficeRegistryKeyName + @"\Common\LanguageResources\InstalledUIs",
                        RegistryKeyPermissionCheck.ReadSubTree);

                    if (registryOfficeVersionKey == null && Is64BitsPlatform)
                    {
                        registryOfficeVersionKey = Registry.LocalMachine.OpenSubKey(
                        OfficeWow6432RegistryKeyName + @"\Common\LanguageResources\InstalledUIs",
                        RegistryKeyPermissionCheck.ReadSubTree);
                    }

                    if (registryOfficeVersionKey != null)
                    {
                        using (registryOfficeVersionKey)
                        {
                            foreach (string value in registryOfficeVersionKey.GetValueNames())
                            {
                                // Value names are expected to be decimal culture identifiers; a
                                // non-numeric name throws and the method returns false.
                                int cualtureLCID = int.Parse(value, CultureInfo.InvariantCulture);
                                if (cualtureLCID == currentCultureLCID)
                                    return ((string)registryOfficeVersionKey.GetValue(value)).ToLowerInvariant() == "on";
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    /* Intentionally empty */
                }
            }

            return false;
        }
    }
}
