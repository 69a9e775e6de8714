using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Melmedex.ICEngine.GUI;

using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;

using Melmedex.Core.Commands.Standard;


using Melmedex.UI.Toolkit;

namespace Melmedex.ICEngine
{
    public partial class ICUtility
    {
        #region Reset Crank Angle Files ////////////////////////
        /// <summary>
        /// Deletes the backup folders for one crank angle under "&lt;add-in
        /// directory&gt;\BackupFiles". A folder is deleted only when its name equals the angle's
        /// default string form, which uses the current culture: 30.5 becomes "30.5" (or "30,5"
        /// under a comma-decimal culture) and 30.0 becomes "30", so a folder named "30.0" would not
        /// match.
        /// </summary>
        internal static void ResetCrankAngleBackupFiles(double iCrankAngle, IProtectedContext context = null)
        {
            // Without a supplied or current command context the method returns quietly and nothing
            // is deleted.
            if (context == null) context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            if (context == null) return;

            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, context);

            DataReference lSysRef = Addin.GetSystemReferenceFromContainerReference(context, lSetupDataContainerRef);
            DataContainerReference lICEContainer = null;
            // The out argument replaces the system reference computed just above, so the container
            // queries below use the system that GetSlaveSystem returns.
            KeyGridUpdater.GetSlaveSystem(lSetupDataContainerRef, context, out lSysRef);

            lICEContainer = Melmedex.ProjectSchematic.Queries.GetContainerForSystemComponentQuery.InvokeAndWait(context, lSysRef, "ICE");
            // The setup container is looked up again as the "ICE Solver Setup" component of that
            // system, and the directory name below is taken from this container rather than from
            // the one found at the start.
            lSetupDataContainerRef = Melmedex.ProjectSchematic.Queries.GetContainerForSystemComponentQuery.InvokeAndWait(lSysRef, "ICE Solver Setup");

            string lProjectDir;

            // The system's unique directory name is the input that selects which add-in directory,
            // and so which BackupFiles folder, is used.
            lProjectDir = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, lSetupDataContainerRef);
            string lsampleSTARprojDir = Path.Combine(lProjectDir, lSetupDataContainerRef.BaseName);
            //Get design point directory name
            string lDesignPointWorkDirectoryName = context.Project.FileManager.DesignPointWorkDirectoryName;

            //Get add-in directory related to the specific system id
            string lAddInDirectory = context.Project.FileManager.GetAddinDirectoryPath(lDesignPointWorkDirectoryName, lProjectDir, Melmedex.ICEngine.Addin.AddinName, true);

            string lBackupFiles = "BackupFiles";
            string lBackupFilePath = Path.Combine(lAddInDirectory, lBackupFiles);
            string lInputCrankAngle = "" + iCrankAngle;
            // With no BackupFiles folder there is nothing to delete, so the method returns before
            // enumerating.
            if (!Directory.Exists(lBackupFilePath)) return;
            DirectoryInfo lBackupFileDirInfo = new DirectoryInfo(lBackupFilePath);
            // Only the immediate subfolders are compared; nested folders are never matched by
            // name.
            DirectoryInfo[] lArray = lBackupFileDirInfo.GetDirectories();
            foreach (DirectoryInfo lDir in lArray)
            {
                // The name comparison is exact and case-sensitive, and Delete(true) removes the
                // folder together with all of its contents.
                if (lDir.Name == lInputCrankAngle)
                    lDir.Delete(true);
            }
        }
        /// <summary>
        /// Resolves the setup container's system and asks a new KeyGridUpdater, built with that
        /// system for both of its system arguments, to restore the geometry and mesh files for the
        /// given crank angle.
        /// </summary>
        internal static void RestorGeomMeshFiles(double iCrankAngle, IProtectedContext context = null)
        {
            if (context == null) context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            if (context == null) return;

            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, context);
            DataContainerReference lICEDataContainerRef;
            DataReference lICEDataRef;
            GetICEDataRefAndDataContainerRef(out lICEDataContainerRef, out lICEDataRef, context);

            DataReference lSysRef = Addin.GetSystemReferenceFromContainerReference(context, lSetupDataContainerRef);

            // Each call builds a fresh updater for this single operation, and its id is then
            // handed to clearUpdaters once the work is done.
            KeyGridUpdater lKeyGridObj = new KeyGridUpdater(lSysRef, lSysRef, context);
            lKeyGridObj.RestorGeomMeshFiles(iCrankAngle);
            KeyGridUpdater.clearUpdaters(lKeyGridObj.GetUpdaterId());
        }

        /// <summary>
        /// Returns the top-level file in iDirectoryPath with the newest last-write time, or null
        /// when the directory does not exist or holds no files. Subfolders are not searched, and
        /// the context parameter plays no part.
        /// </summary>
        internal static FileInfo GetLatestFileInfo(string iDirectoryPath, IProtectedContext context = null)
        {
            FileInfo latest = null;

            DirectoryInfo dirInfo = new DirectoryInfo(iDirectoryPath);
            // A missing directory yields null instead of an exception from GetFiles.
            if (dirInfo == null || !dirInfo.Exists)
            {
                return latest;
            }

            FileInfo[] files = dirInfo.GetFiles();


            // Starting from DateTime.MinValue lets the first file with any later timestamp replace
            // the null result.
            DateTime lastTime = DateTime.MinValue;

            foreach (FileInfo file in files)
            {
                // The comparison is strict, so on equal timestamps the file enumerated first is
                // kept; GetFiles does not guarantee any particular order.
                if (file.LastWriteTime > lastTime)
                {
                    lastTime = file.LastWriteTime;
                    latest = file;
                }
            }

            return latest;
        }
        /// <summary>
        /// Same resolve, create, call, clear sequence as RestorGeomMeshFiles, but it asks the
        /// updater to save the mesh file for the given crank angle.
        /// </summary>
        internal static void SaveMSHfile(double iCrankAngle, IProtectedContext context = null)
        {
            if (context == null) context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            if (context == null) return;

            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, context);
            DataReference lSysRef = Addin.GetSystemReferenceFromContainerReference(context, lSetupDataContainerRef);

            KeyGridUpdater lKeyGridObj = new KeyGridUpdater(lSysRef, lSysRef, context);
            lKeyGridObj.SaveMSHfile(iCrankAngle);
            KeyGridUpdater.clearUpdaters(lKeyGridObj.GetUpdaterId());
        }

        /// <summary>
        /// Fills oPath with the key-grid directory reported by an updater that CreateUpdaterAsync
        /// builds from the setup container. When no context is available, oPath keeps whatever
        /// value the caller passed in.
        /// </summary>
        internal static void getKeyGridDirectorty(ref string oPath, IProtectedContext context = null)
        {
            if (context == null) context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            if (context == null) return;

            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, context);
            DataReference lSysRef = Addin.GetSystemReferenceFromContainerReference(context, lSetupDataContainerRef);
            KeyGridUpdater.CreateUpdaterAsync(lSetupDataContainerRef, context, out KeyGridUpdater lKeyGridObj, false);
            lKeyGridObj.getKeyGridDirectorty(ref oPath);
            KeyGridUpdater.clearUpdaters(lKeyGridObj.GetUpdaterId());
        }

        /// <summary>
        /// Creates an updater the same way as getKeyGridDirectorty and has it write the mesh info
        /// file, then clears it by id.
        /// </summary>
        internal static void WriteMeshInfoFile(IProtectedContext context = null)
        {
            if (context == null) context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            if (context == null) return;

            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, context);
            DataReference lSysRef = Addin.GetSystemReferenceFromContainerReference(context, lSetupDataContainerRef);

            KeyGridUpdater.CreateUpdaterAsync(lSetupDataContainerRef, context, out KeyGridUpdater lKeyGridObj, false);
            lKeyGridObj.WriteMeshInfoFile();
            KeyGridUpdater.clearUpdaters(lKeyGridObj.GetUpdaterId());
        }

        /// <summary>
        /// Parses each topology string as ';'-separated name/value pairs with '=' between name and
        /// value, then compares only the "Topology Option" and "Chamber Decomposition" entries.
        /// Every other key is ignored, so two strings that differ only in other keys count as
        /// equal.
        /// </summary>
        internal static bool isTopoEqaul(string iPrevAngleTopo, string iCurrentAngleTopo)
        {
            UtilityClass lUtilityObj = new UtilityClass();
            Dictionary<string, string> lPrevAnglePropertyDictionary = new Dictionary<string, string>();
            lUtilityObj.createPropertyDictionaryFromString(iPrevAngleTopo, ref lPrevAnglePropertyDictionary, ';', '=');

            Dictionary<string, string> lCurrentAnglePropertyDictionary = new Dictionary<string, string>();
            lUtilityObj.createPropertyDictionaryFromString(iCurrentAngleTopo, ref lCurrentAnglePropertyDictionary, ';', '=');

            // The dictionary indexer throws KeyNotFoundException when either string lacks one of
            // the two compared keys.
            if (lPrevAnglePropertyDictionary["Topology Option"] != lCurrentAnglePropertyDictionary["Topology Option"])
                return false;

            if (lPrevAnglePropertyDictionary["Chamber Decomposition"] != lCurrentAnglePropertyDictionary["Chamber Decomposition"])
                return false;

            return true;
        }

        /// <summary>
        /// Resolves the setup system and asks a per-call KeyGridUpdater for the current mesh file
        /// name, which it writes through the ref argument. Without a context, the argument is left
        /// unchanged.
        /// </summary>
        internal static void GetCurrentMSHFileName(ref string oCurrentMSHFileName, IProtectedContext context = null)
        {
            if (context == null) context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            if (context == null) return;

            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, context);
            DataReference lSysRef = Addin.GetSystemReferenceFromContainerReference(context, lSetupDataContainerRef);

            KeyGridUpdater lKeyGridObj = new KeyGridUpdater(lSysRef, lSysRef, context);
            lKeyGridObj.GetCurrentMSHFileName(ref oCurrentMSHFileName, true);
            KeyGridUpdater.clearUpdaters(lKeyGridObj.GetUpdaterId());
        }

        #endregion
        #region Profile File Management ////////////////////////
        /// <summary>
        /// Builds the full path of iFileName inside the add-in directory that belongs to the
        /// system's "ICE" container. A null or empty name returns "" without touching the project,
        /// and this method always uses the current command context.
        /// </summary>
        internal static string GetICEFolderFilePath(string iFileName)
        {
            string lPath = "";
            if (string.IsNullOrEmpty(iFileName)) return lPath;

            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, null);

            // Passing null on the line above makes the setup lookup use the current context, and
            // the same current context is used here.
            DataReference lSysRef = Addin.GetSystemReferenceFromContainerReference(Melmedex.Core.Commands.CurrentContext.AsCommandContext, lSetupDataContainerRef);
            DataContainerReference lICEContainer = Melmedex.ProjectSchematic.Queries.GetContainerForSystemComponentQuery.InvokeAndWait(lSysRef, "ICE");

            string lProjectDir;

            // Unlike ResetCrankAngleBackupFiles, the directory name here comes from the "ICE"
            // container, not the setup container.
            lProjectDir = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, lICEContainer);
            string lsampleSTARprojDir = Path.Combine(lProjectDir, Addin.AddinName);
            //Get design point directory name
            string lDesignPointWorkDirectoryName = CurrentContext.AsQueryContext.Project.FileManager.DesignPointWorkDirectoryName;

            //Get add-in directory related to the specific system id
            string lAddInDirectory = CurrentContext.AsQueryContext.Project.FileManager.GetAddinDirectoryPath(lDesignPointWorkDirectoryName, lProjectDir, Melmedex.ICEngine.Addin.AddinName, true);

            // Path.Combine returns iFileName unchanged when it is already a rooted path.
            lPath = Path.Combine(lAddInDirectory, iFileName);
            return lPath;
        }

        /// <summary>
        /// The user profile file always has the fixed name userBCFile.prof inside the folder that
        /// GetICEFolderFilePath resolves.
        /// </summary>
        internal static string GetProfileFilePath()
        {
            string lProfFileName = "userBCFile.prof";
            string lPath = GetICEFolderFilePath(lProfFileName);
            return lPath;
        }


        /// <summary>
        /// Imports the first non-blank header of a transient table. Its first token becomes the
        /// table name, and each token on the next non-blank line becomes a column. Each column is
        /// stored as "&lt;table&gt; &lt;column&gt;" in the "ProfileData" map, and listed with
        /// ";&lt;file&gt;" after it in the "Profiles" list. Errors are reported through lErrorMessage
        /// rather than by exceptions.
        /// </summary>
        internal static void readTransientTable(string iPath)
        {
            // Only the empty string is screened out; a null path reaches the StreamReader
            // constructor.
            if (iPath == "") return;
            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, null);

            StreamReader lReadFile = new StreamReader(iPath);
            List<string> lTempProfNames = new List<string>();
            List<string> lSavedProfNames = new List<string>();
            Dictionary<string, List<double>> lAllProfData = new Dictionary<string, List<double>>();
            // The new names and values are added to the list and map read here, and the whole
            // objects are written back at the end, so profiles from earlier imports stay in them.
            lAllProfData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "ProfileData");

            lTempProfNames = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "Profiles");

            string lText = "";
            double lCount = 0;
            string[] lData = null;
            string lVarName = "";

            while ((lText = lReadFile.ReadLine()) != null)
            {
                if (!ICUtility.IsASCII(lText))
                {
                    ICUtility.lErrorMessage = "Please check the file format.";
                    lReadFile.Close();
                    return;
                }
                // Any '(' met while looking for the header ends the import with no error message;
                // this is how parenthesised profile files are turned away.
                if (lText.Contains("("))
                {
                    lReadFile.Close();
                    return;//This is for profile file. We do not support profile file to Transient table mesh motion
                }
                // Blank or whitespace-only lines split into no tokens and are skipped.
                lData = lText.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (lData.Length > 0)
                {
                    // Only the first token of the header line is kept as the table name; any
                    // further tokens on that line are ignored. Example: "engine\n\nangle lift\n0
                    // 1.2" yields "engine angle" and "engine lift".
                    lVarName = lData[0];
                    //Read next line too
                    while ((lText = lReadFile.ReadLine()) != null)
                    {
                        if (!string.IsNullOrEmpty(lText.Trim()))
                            break;
                    }
                    // A header with no non-blank line after it leaves the count at zero, which is
                    // reported below.
                    if (lText == null) break;
                    lData = lText.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int lIndex = 0; lIndex < lData.Length; lIndex++)
                    {
                        if (!string.IsNullOrEmpty(lData[lIndex].Trim()))
                        {
                            string lProfName = lVarName + " " + lData[lIndex];
                            lSavedProfNames.Add(lProfName);
                            lCount++;
                        }
                    }
                    // The outer loop stops after the first header pair, so a file holding several
                    // tables contributes only its first.
                    break;
                }
            }
            lReadFile.Close();
            if (lCount == 0)
            {
                ICUtility.lErrorMessage = "Unable to find any profile in given transient table file. Please check the file format.";
                return;
            }

            // Only the first column name is validated; the other columns may have any name.
            if (!CheckProfileColumnName(lSavedProfNames[0]))
            {
                ICUtility.lErrorMessage = "First column should contain variable 'angle', 'time', 'x', 'y' or 'z'";
                return;
            }

            List<double> lProfileValues = new List<double>();

            for (int fCounter = 0; fCounter < lSavedProfNames.Count; fCounter++)
            {
                lProfileValues.Clear();
                // The store commands at the end run only if every name passes the duplicate check
                // and every column yields at least one value.
                if (lAllProfData.Keys.ToList().Contains(lSavedProfNames[fCounter]))
                {
                    ICUtility.lErrorMessage = "Profile with name '" + lSavedProfNames[fCounter] + "' already exists";
                    return;
                }

                readProfileDataTrTable(lSavedProfNames[fCounter], iPath, ref lProfileValues);
                lTempProfNames.Add(lSavedProfNames[fCounter] + ";" + iPath);
                if (lProfileValues.Count <= 0)
                {
                    ICUtility.lErrorMessage = "Please check file format";
                    return;
                }
                // A copy is stored because lProfileValues is cleared and reused for the next
                // column.
                lAllProfData[lSavedProfNames[fCounter]] = new List<double>(lProfileValues);
            }

            // "Profiles" is written first and "ProfileData" second, so both always receive the new
            // names together.
            SetEntityPropertyCommand.InvokeAndWait(lSetupDataRef, "Profiles", lTempProfNames);
            SetEntityPropertyCommand.InvokeAndWait(lSetupDataRef, "ProfileData", lAllProfData);
        }

        /// <summary>
        /// Parses a parenthesised profile file. A line where the running counts reach two '(' and
        /// one ')' names a profile, with its first token after the last '('. Later lines that open
        /// a field name it, and each field's data is stored as "&lt;profile&gt; &lt;field&gt;", listed
        /// with ";&lt;file&gt;" after it. The bracket counters carry across lines and reset when they balance.
        /// </summary>
        internal static void readProfileNames(string iPath)
        {
            if (iPath == "") return;
            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, null);

            StreamReader lReadFile = new StreamReader(iPath);
            string lText, lText2;
            int lCount = 0;
            int lCheckOpen = 0;
            int lCheckClose = 0;
            int lIndex = 0;
            string lString = "";
            string lVarName = "";

            List<string> lTempProfNames = new List<string>();
            List<string> lSavedProfNames = new List<string>();
            Dictionary<string, List<double>> lAllProfData = new Dictionary<string, List<double>>();
            lTempProfNames = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "Profiles");

            lAllProfData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "ProfileData");

            while ((lText = lReadFile.ReadLine()) != null)
            {
                if (!ICUtility.IsASCII(lText))
                {
                    ICUtility.lErrorMessage = "Please check the file format.";
                    lReadFile.Close();
                    return;
                }
                // Both counters run across lines, and lTVL ends up at the last '(' on the line, so
                // the name is read from the innermost opening.
                int lSize = lText.Length;
                int lTVL = 0;
                bool lFoundOpening = false;
                for (int i = 0; i < lSize; i++)
                {
                    if (lText[i] == '(')
                    {
                        lCheckOpen++;
                        lTVL = i;
                        lFoundOpening = true;
                    }
                    else if (lText[i] == ')') lCheckClose++;
                }
                // Lines without '(' (data rows and closing lines) name nothing, but their ')'
                // still counts toward balancing.
                if (lFoundOpening)
                {
                    string lTVLParameter = "";
                    // Skips spaces and '(' from the last opening, then takes characters up to the
                    // next space or the end of the line; only that first token is used because
                    // both branches break.
                    for (int i = lTVL; i < lSize; i++)
                    {
                        lText2 = lText.Substring(i, 1);
                        if (lText2 == " " || lText2 == "(") continue;
                        lIndex = lText.IndexOf(" ", i);
                        if (lIndex < 0) lIndex = lText.Length;
                        lText2 = lText.Substring(i, (lIndex - i));
                        lTVLParameter = lText2;
                        // Example: "((inlet point 3)" leaves 2 opens and 1 close, so "inlet"
                        // becomes the profile. The next line "(x" gives 3 and 1 and adds "inlet
                        // x", then a lone ")" makes it 3 and 2, and "(y" adds "inlet y".
                        if (lCheckOpen == 2 && lCheckClose == 1)
                        {
                            lVarName = lTVLParameter;
                            break;
                        }
                        else
                        {
                            lString = lVarName + " " + lTVLParameter;
                            lSavedProfNames.Add(lString);
                            lCount++;
                        }
                        break;
                    }
                }
                // The counters reset only when they balance, which marks the end of a profile
                // block so the next "((" header is counted from zero.
                if (lCheckOpen == lCheckClose)
                {
                    lCheckOpen = 0;
                    lCheckClose = 0;
                }
            }
            lReadFile.Close();
            if (lCount == 0)
            {
                ICUtility.lErrorMessage = "Unable to find any profile in given profile file. Please check the file format";
                return;
            }

            // The same single first-name check applies as in readTransientTable, so the first
            // field of the first profile must be angle, time, x, y or z.
            if (!CheckProfileColumnName(lSavedProfNames[0]))
            {
                ICUtility.lErrorMessage = "First column should contain variable 'angle', 'time', 'x', 'y' or 'z'";
                return;
            }

            List<double> lValues = new List<double>();
            for (int fCounter = 0; fCounter < lSavedProfNames.Count; fCounter++)
            {
                lValues.Clear();
                if (lAllProfData.Keys.ToList().Contains(lSavedProfNames[fCounter]))
                {
                    ICUtility.lErrorMessage = "Profile with name '" + lSavedProfNames[fCounter] + "' already exists";
                    return;
                }
                readProfileDataProfFile(lSavedProfNames[fCounter], iPath, ref lValues);
                lTempProfNames.Add(lSavedProfNames[fCounter] + ";" + iPath);
                if (lValues.Count <= 0)
                {
                    ICUtility.lErrorMessage = "Please check file format";
                    return;
                }
                // The values are copied into a new list because lValues is cleared on the next
                // pass.
                lAllProfData[lSavedProfNames[fCounter]] = new List<double>(lValues);
            }

            SetEntityPropertyCommand.InvokeAndWait(lSetupDataRef, "Profiles", lTempProfNames);
            SetEntityPropertyCommand.InvokeAndWait(lSetupDataRef, "ProfileData", lAllProfData);
        }

        /// <summary>
        /// Takes the text before the first ';', splits it on single spaces, and accepts it only if
        /// the second token is angle, time, x, y or z in any letter case. Example: "engine
        /// Angle;C:\p.csv" passes. "engine  x", with two spaces, fails because the second token is
        /// then empty.
        /// </summary>
        internal static bool CheckProfileColumnName(string lName)
        {
            string[] lData1 = lName.Split(';');
            if (lData1.Length < 1) return false;
            string[] lData = lData1[0].Split(' ');
            if (lData.Length < 2) return false;
            string lSecondName = lData[1];
            string lLower = lSecondName.ToLower();
            // Any name whose second token is something else, or a name with only one token, makes
            // the caller reject the whole import.
            if (lLower != "angle" && lLower != "time" && lLower != "x" && lLower != "y" && lLower != "z") return false;

            return true;
        }

        /// <summary>
        /// Collects column lProfileName from every line after the first header line that contains
        /// it as a separate token. The column position comes from the whitespace-split header.
        /// Tokens that fail
        /// numeric conversion are skipped. An index beyond a short row throws, and the outer catch
        /// ends the read with the values collected so far.
        /// </summary>
        internal static void readProfileDataTrTable(string iProfileName, string iPath, ref List<double> lValues)
        {
            // The text before ';' is split on single spaces; a name without a space throws
            // IndexOutOfRangeException here, before the file is opened and outside the try.
            lValues.Clear();
            string[] lData = iProfileName.Split(';');
            string[] lSplit = lData[0].Split(' ');
            string lTransientName = lSplit[0];
            string lProfileName = lSplit[1];
            string lPath = iPath;
            StreamReader lReadFile = new StreamReader(lPath);

            try
            {
                string lText = "";
                while ((lText = lReadFile.ReadLine()) != null)
                {
                    // The table name is not matched, so the first line in the file holding the
                    // column name as a whole token is taken as the header.
                    if (lText.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Contains(lProfileName))
                    {
                        int lIndex = 0;
                        lData = lText.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < lData.Length; i++)
                        {
                            if (lData[i] == lProfileName)
                            {
                                lIndex = i;
                                break;
                            }
                        }

                        // This inner loop reads to the end of the file, so the outer loop ends
                        // after the first matching header. A blank row has no tokens, so indexing
                        // it throws, and the read stops at that point.
                        while ((lText = lReadFile.ReadLine()) != null)
                        {
                            lData = lText.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            try
                            {
                                double lValue = ICUtility.ConvertToDblICE(lData[lIndex].Trim());
                                lValues.Add(lValue);
                            }
                            catch (FormatException)
                            {

                            }
                        }
                    }
                }
                lReadFile.Close();
            }
            catch
            {
                lReadFile.Close();
            }

        }

        /// <summary>
        /// Imports CSV columns split on ',' or ';'. Columns are taken by position, not by header
        /// text: the first iColumnNames.Count fields of each row. Each column is stored as
        /// "&lt;iProfileName&gt; &lt;column name&gt;".
        /// </summary>
        internal static void readCSVProfile(string iPath, string iProfileName, List<string> iColumnNames)
        {
            if (iPath == "") return;
            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, null);


            List<string> lTempProfNames = new List<string>();
            List<string> lSavedProfNames = new List<string>();
            Dictionary<string, List<double>> lAllProfData = new Dictionary<string, List<double>>();
            lAllProfData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "ProfileData");
            lTempProfNames = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "Profiles");
            StreamReader lReadFile = new StreamReader(iPath);
            List<List<double>> lValues = new List<List<double>>();
            try
            {
                string lText = "";
                lText = lReadFile.ReadLine();

                if (string.IsNullOrEmpty(lText) || !ICUtility.IsASCII(lText))
                {
                    ICUtility.lErrorMessage = "Please check the file format.";
                    lReadFile.Close();
                    return;
                }

                // When the caller supplies no names, the first two header fields are added to the
                // caller's own list and used as the names. When names are supplied, the header
                // line is read and otherwise ignored.
                if (iColumnNames.Count == 0)
                {
                    // Header fields are not trimmed, so "angle, lift" gives " lift" and the name
                    // "p  lift". A header such as "Crank Angle" gives "p Crank Angle", which then
                    // fails CheckProfileColumnName on "Crank".
                    string[] lData = lText.Split(new[] { ',', ';' });
                    if (lData.Length < 2)
                    {
                        ICUtility.lErrorMessage = "Incomplete data";
                        lReadFile.Close();
                        return;
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        iColumnNames.Add(lData[i]);
                    }
                }

                for (int i = 0; i < iColumnNames.Count; i++)
                {
                    lSavedProfNames.Add(iProfileName + " " + iColumnNames[i]);
                    List<double> lTVals = new List<double>();
                    lValues.Add(lTVals);
                }
                // Every data row must be ASCII, hold at least as many fields as there are names,
                // and convert to numbers in each used field; the first bad row stops the import.
                while ((lText = lReadFile.ReadLine()) != null)
                {
                    if (!ICUtility.IsASCII(lText))
                    {
                        ICUtility.lErrorMessage = "Please check the file format.";
                        lReadFile.Close();
                        return;
                    }
                    string[] lData = lText.Split(new[] { ',', ';' });
                    // A short row is reported through a message box rather than lErrorMessage, so
                    // lErrorMessage is not set for this case.
                    if (lData.Length < iColumnNames.Count)
                    {
                        MessageBox.Show("Incomplete data");
                        lReadFile.Close();
                        return;
                    }
                    double lTempVal = 0;
                    for (int i = 0; i < iColumnNames.Count; i++)
                    {
                        try
                        {
                            // Unlike the other readers, a field that fails to convert aborts the
                            // whole import instead of being skipped.
                            lTempVal = ICUtility.ConvertToDblICE(lData[i]);
                        }
                        catch
                        {
                            ICUtility.lErrorMessage = "Non numeric value in data";
                            lReadFile.Close();
                            return;
                        }
                        lValues[i].Add(lTempVal);
                    }
                }
                lReadFile.Close();
            }
            catch
            {
                // After a caught exception the method goes on to the checks below with whatever
                // rows had been read by then.
                lReadFile.Close();
            }

            // This is reached only when no column names were set, for example when an exception
            // occurred before the names were added.
            if (lSavedProfNames.Count == 0)
            {
                ICUtility.lErrorMessage = "Unable to find any profile in given profile file. Please check the file format";
                return;
            }

            List<double> lProfileValues = new List<double>();

            // Every name is checked for duplicates before any is appended, so a clash is found
            // before the list changes.
            for (int i = 0; i < lSavedProfNames.Count; i++)
            {
                lProfileValues.Clear();
                if (lAllProfData.Keys.ToList().Contains(lSavedProfNames[i]))
                {
                    ICUtility.lErrorMessage = "Profile with name '" + lSavedProfNames[i] + "' already exists";
                    return;
                }
            }

            if (!CheckProfileColumnName(lSavedProfNames[0]))
            {
                ICUtility.lErrorMessage = "First column should contain variable 'angle', 'time', 'x', 'y' or 'z'";
                return;
            }

            // iColumnNames.Count equals lSavedProfNames.Count here, because one name was added for
            // each column.
            for (int i = 0; i < iColumnNames.Count; i++)
            {
                lTempProfNames.Add(lSavedProfNames[i] + ";" + iPath);
                if (lValues[i].Count <= 0)
                {
                    ICUtility.lErrorMessage = "Please check file format";
                    return;
                }
                // Each column's list is copied before it is stored in the map.
                lAllProfData[lSavedProfNames[i]] = new List<double>(lValues[i]);
            }

            SetEntityPropertyCommand.InvokeAndWait(lSetupDataRef, "Profiles", lTempProfNames);
            SetEntityPropertyCommand.InvokeAndWait(lSetupDataRef, "ProfileData", lAllProfData);
        }

        /// <summary>
        /// Returns the second space-separated token of the part before ';'. For example, "engine
        /// lift;C:\a.csv" gives "lift". Null or empty input is returned as is, and a name without a
        /// space throws IndexOutOfRangeException.
        /// </summary>
        internal static string GetQntyNameFromProfie(string iProfileName)
        {
            if (string.IsNullOrEmpty(iProfileName)) return iProfileName;
            string[] lData = iProfileName.Split(';');
            string[] lSplit = lData[0].Split(' ');
            string lTransientName = lSplit[0];
            string lProfileName = lSplit[1];
            return lProfileName;
        }



        /// <summary>
        /// Replaces the values of the first ProfileData key that contains iProfileName anywhere in
        /// it, then writes the map back. Because this is a substring match, "engine x" also matches
        /// "engine xpos", and which key wins depends on the dictionary's enumeration order.
        /// </summary>
        internal static void SetProfileDataFromName(string iProfileName, List<double> iList)
        {
            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, null);

            Dictionary<string, List<double>> lAllProfData = new Dictionary<string, List<double>>();
            lAllProfData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "ProfileData");

            foreach (string lKey in lAllProfData.Keys)
            {
                // Returning right after the assignment means enumeration never continues over the
                // changed map; when nothing matches, nothing is written.
                if (lKey.Contains(iProfileName))
                {
                    lAllProfData[lKey] = new List<double>(iList);
                    SetEntityPropertyCommand.InvokeAndWait(lSetupDataRef, "ProfileData", lAllProfData);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes one profile from both properties and always writes both back, even when neither
        /// contained it.
        /// </summary>
        internal static void RemoveProfileDataFromName(string iProfileName)
        {
            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, null);

            List<string> lTempProfNames = new List<string>();
            Dictionary<string, List<double>> lAllProfData = new Dictionary<string, List<double>>();
            lAllProfData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "ProfileData");
            lTempProfNames = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "Profiles");

            // Both removals use exact matching. The map is keyed "<profile> <column>", while
            // entries in "Profiles" added by the importers end in ";<path>".
            if (lAllProfData.ContainsKey(iProfileName))
            {
                lAllProfData.Remove(iProfileName);
            }

            if (lTempProfNames.Contains(iProfileName))
            {
                lTempProfNames.Remove(iProfileName);
            }
            SetEntityPropertyCommand.InvokeAndWait(lSetupDataRef, "Profiles", lTempProfNames);
            SetEntityPropertyCommand.InvokeAndWait(lSetupDataRef, "ProfileData", lAllProfData);
        }
        /// <summary>
        /// Returns, through the ref argument, a copy of the values of the first ProfileData key
        /// that contains iProfileName as a substring, or an empty list when no key matches.
        /// </summary>
        internal static void GetProfileDataFromName(string iProfileName, ref List<double> oList)
        {
            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, null);

            // This clears the list object the caller passed in. On a match the ref variable is
            // then pointed at a new list, so the original object stays empty.
            oList.Clear();
            Dictionary<string, List<double>> lAllProfData = new Dictionary<string, List<double>>();
            lAllProfData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "ProfileData");
            foreach (string lKey in lAllProfData.Keys)
            {
                if (lKey.Contains(iProfileName))
                {
                    // A new list is returned so that later edits by the caller do not reach the
                    // stored values.
                    oList = new List<double>(lAllProfData[lKey]);
                    return;
                }
            }
        }

        /// <summary>
        /// Finds the first line containing the profile name, then the next line containing the
        /// field name, and collects every number on the following lines up to and including the
        /// first line with ')'. Example: "((inlet point 3)", "(x", "1 2 3", ")" gives 1, 2 and 3
        /// for "inlet x".
        /// </summary>
        internal static void readProfileDataProfFile(string iProfileName, string iPath, ref List<double> lValues)
        {
            lValues.Clear();
            string[] lDataSplit = iProfileName.Split(';');
            string[] lData = lDataSplit[0].Split(new[] { ' ', '\t' });
            string lProfileName = lData[0];
            string lVarName = lData[1];
            string lPath = iPath;
            StreamReader lReadFile = new StreamReader(lPath);

            try
            {
                string lText = "";
                while ((lText = lReadFile.ReadLine()) != null)
                {
                    // Matching is by substring, so any line containing the profile name, such as
                    // one for "inlet2" when looking for "inlet", starts a search.
                    if (lText.Contains(lProfileName))
                    {
                        bool lProfilefound = false;
                        while ((lText = lReadFile.ReadLine()) != null)
                        {
                            if (lText.Contains(lVarName))
                            {
                                lProfilefound = true;
                                break;
                            }
                        }

                        // The outer loop keeps scanning after a field is read, so each later line
                        // containing the profile name starts another search and can add more
                        // values.
                        if (lProfilefound)
                        {
                            while ((lText = lReadFile.ReadLine()) != null)
                            {
                                bool lFoundClosing = false;
                                // The closing line is parsed too, with its ')' turned into spaces,
                                // so values sitting on that line are kept.
                                if (lText.Contains(")"))
                                {
                                    lFoundClosing = true;
                                }
                                if (lFoundClosing)
                                {
                                    // Tokens that still fail conversion, such as "(x", are skipped
                                    // by the FormatException handler below.
                                    lText = lText.Replace(')', ' ');
                                }
                                lData = lText.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                                for (int i = 0; i < lData.Length; i++)
                                {
                                    try
                                    {
                                        double lValue = ICUtility.ConvertToDblICE(lData[i].Trim());
                                        lValues.Add(lValue);
                                    }
                                    catch (FormatException)
                                    {

                                    }
                                }
                                if (lFoundClosing) break;
                            }
                        }
                    }
                }
                lReadFile.Close();
            }
            catch
            {
                lReadFile.Close();
            }
        }
        /// <summary>
        /// Returns the stored list of file names for one file kind; iOption 1 selects
        /// "ProfileFileNames" and any other value selects "TransientTableFileNames".
        /// </summary>
        internal static List<string> GetProfileFileList(int iOption = 1)
        {
            List<string> lList = new List<string>();
            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, null);

            // The list is the value returned by the query, cast to List<string>, not a newly built
            // list.
            if (iOption == 1)
            {
                lList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "ProfileFileNames");
            }
            else
            {
                lList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "TransientTableFileNames");
            }
            return lList;
        }

        /// <summary>
        /// Returns the "Profiles" entries as stored, each still carrying its ";&lt;path&gt;"
        /// suffix.
        /// </summary>
        internal static List<string> GetProfileList()
        {
            List<string> lList = new List<string>();
            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, null);

            lList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "Profiles");

            return lList;
        }

        /// <summary>
        /// Returns each distinct profile or table name once, in order of first appearance, taken as
        /// the first space-separated token of each "Profiles" entry. Example: "engine angle;p",
        /// "engine lift;p" and "valve time;q" give "engine" and "valve".
        /// </summary>
        internal static List<string> GetOnlyProfileList()
        {
            List<string> lList = new List<string>();
            List<string> lUniqueProfNames = new List<string>();
            DataContainerReference lSetupDataContainerRef;
            DataReference lSetupDataRef;
            GetICESetupDataRefAndDataContainerRef(out lSetupDataContainerRef, out lSetupDataRef, null);

            lList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lSetupDataRef, "Profiles");

            for (int i = 0; i < lList.Count; i++)
            {
                string lStrProf = lList[i];
                string[] lEntryDataProfUserDef = lStrProf.Split(';');
                string lTrProfName = lEntryDataProfUserDef[0];
                // The whole entry, path included, is split, but only the first token is used, so
                // the path does not affect the result.
                string[] lTrProfNames = lList[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (!lUniqueProfNames.Contains(lTrProfNames[0]))
                {
                    lUniqueProfNames.Add(lTrProfNames[0]);
                }
            }

            return lUniqueProfNames;
        }
        #endregion
    }

}
