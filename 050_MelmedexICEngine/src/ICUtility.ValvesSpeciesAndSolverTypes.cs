/*
 * Reads and maintains setup state for the ICE add-in: profile lists on the setup entity,
 * solution-control defaults, valve rows parsed from the solver settings file, species lists parsed
 * from three kinds of data file, integer codes for the simulation options, and the schematic state
 * of the setup component. Most methods first resolve the ICE or setup data reference, then read
 * properties through GetEntityPropertyQuery and write them back with SetEntityPropertyCommand.
 * Static fields of the partial class are shared between calls: a cached installation directory,
 * the error message set by the species readers, the key-grid dialog state, and the variable,
 * quantity and unit tables. Codes from getsolutionType decide which initializers do any work.
 */
namespace Melmedex.ICEngine
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Units;
    using Melmedex.ICEngine;
    using Melmedex.ICEngine.Commands;
    using Melmedex.ICEngine.Data;
    using Melmedex.ProjectSchematic;
    using Melmedex.UI.Toolkit;
    using Melmedex.Utilities;
    using System.Collections.ObjectModel;
    using Microsoft.Win32;
    using Melmedex.Core.Commands;
    using Melmedex.ProjectSchematic.Queries;
using System.Linq;

    /// <summary>
    /// This class is an utility for ICEngine
    /// </summary>
    public partial class ICUtility
    {
        /// <summary>
        /// Get the corresponding variables list according to profile name
        /// </summary>
        /// <param name="iProfileName">The given profile name</param>
        /// <returns>The corresponding variables list</returns>
        internal static List<string> GetQntyListFromProfileName( string iProfileName)
        {
            List<string> proFilesList = new List<string>();
            List<string> retList = new List<string>();
            DataContainerReference setupDataContainerRef;
            DataReference setupDataRef;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out setupDataContainerRef, out setupDataRef, null);

            // The cast expects the Profiles property to hold a List<string>; any other type makes
            // the cast throw.
            proFilesList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(setupDataRef, "Profiles");
            // Each entry is read as the text before its first ';', whose first space-separated
            // word is the profile name and whose remainder is returned. Example: entry "p1 valve
            // lift;dir/lift.prof" with iProfileName "p1" gives "p1 valve lift", then "p1" and
            // "valve lift", so "valve lift" is added. Matching is exact and case-sensitive, and
            // entries with a single word are skipped.
            for (int i = 0; i < proFilesList.Count; i++)
            {
                char[] splitter = { ';' };
                string[] firSplit = proFilesList[i].Split(splitter);
                string firSplitStr = firSplit[0];
                char[] charSeparators = new char[] { ' ' };
                // A split count of 2 keeps everything after the first word as one piece, so a
                // multi-word remainder stays intact.
                firSplit = firSplitStr.Split(charSeparators, 2, System.StringSplitOptions.RemoveEmptyEntries);
                if (firSplit.Length >= 2 && firSplit[0] == iProfileName)
                {
                    retList.Add(firSplit[1]);
                }
            }

            return retList;
        }

        /// <summary>
        /// Get the corresponding profile name list according to file name
        /// </summary>
        /// <param name="iFileName">The given file name</param>
        /// <returns>The corresponding profile name list</returns>
        internal static List<string> GetProfileListWithFileName(string iFileName, int iOperation = 1)
        {
            List<string> proFilesList = new List<string>();
            List<string> retList = new List<string>();
            List<string> proFilesList1 = new List<string>();
            DataContainerReference setupDataContainerRef;
            DataReference setupDataRef;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out setupDataContainerRef, out setupDataRef, null);

            proFilesList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(setupDataRef, "Profiles");
            // The second list is read from ProfileFileNames when iOperation is 1 and from
            // TransientTableFileNames for any other value.
            if (iOperation == 1)
            {
                proFilesList1 = (List<string>)GetEntityPropertyQuery.InvokeAndWait( setupDataRef, "ProfileFileNames");
            }
            else
            {
                proFilesList1 = (List<string>)GetEntityPropertyQuery.InvokeAndWait(setupDataRef, "TransientTableFileNames");
            }

            // Matching compares only the file-name part of the path after the first ';', trimmed
            // on both sides and case-sensitive, so the same file name in different folders also
            // matches. Example: entry "p1 lift;dir/valve.prof" with iFileName "valve.prof" adds
            // "p1 lift", the whole text before ';'.
            for (int i = 0; i < proFilesList.Count; i++)
            {
                char[] charSeparators = new char[] { ';' };
                string[] firSplit = proFilesList[i].Split(charSeparators);

                if (firSplit.Length >= 2 && iFileName.Trim() == Path.GetFileName(firSplit[1]).Trim())
                {
                    retList.Add(firSplit[0]);
                }
            }

            return retList;
        }

        /// <summary>
        /// Remove profile files
        /// </summary>
        /// <param name="iFileName">The given file name</param>
        internal static void removeProfileFile(string iFileName, int iOperation)
        {
            List<string> proFilesList = new List<string>();
            List<string> newproFilesList = new List<string>();
            List<string> proFilesList1 = new List<string>();
            List<string> newproFilesList1 = new List<string>();

            DataContainerReference setupDataContainerRef;
            DataReference setupDataRef;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out setupDataContainerRef, out setupDataRef, null);

            // Both lists are read first and filtered copies are built; nothing is written back
            // until the local file has been deleted.
            proFilesList = (List<string>)GetEntityPropertyQuery.InvokeAndWait( setupDataRef, "Profiles");
            if (iOperation == 1)
            {
                proFilesList1 = (List<string>)GetEntityPropertyQuery.InvokeAndWait( setupDataRef, "ProfileFileNames");
            }
            else {
                proFilesList1 = (List<string>)GetEntityPropertyQuery.InvokeAndWait( setupDataRef, "TransientTableFileNames");            
            }
            for (int i = 0; i < proFilesList.Count; i++)
            {

                char[] charSeparators = new char[] { ';' };
                string[] firSplit = proFilesList[i].Split(charSeparators);

                // Entries whose file name differs are kept; matching ones have their profile data
                // dropped through RemoveProfileDataFromName, using the text before ';'. Entries
                // without a ';' satisfy neither branch, so they are not carried into the new list.
                if (firSplit.Length >= 2 && iFileName.Trim() != Path.GetFileName(firSplit[1]).Trim())
                {
                    newproFilesList.Add(proFilesList[i]);
                }
                else if (firSplit.Length >= 2)
                {
                    RemoveProfileDataFromName(firSplit[0]);
                }
            }

            // The file-name list, chosen by iOperation as when it was read, is filtered by the
            // same trimmed, case-sensitive file-name comparison.
            for (int i = 0; i < proFilesList1.Count; i++)
            {
                if (iFileName.Trim() != Path.GetFileName(proFilesList1[i]).Trim())
                {
                    newproFilesList1.Add(proFilesList1[i]);
                }
            }

            // Only the copy inside the ICE folder is deleted, located by file name alone; the path
            // given in iFileName itself is not touched, and a missing file is skipped.
            string lFilePath = ICUtility.GetICEFolderFilePath(Path.GetFileName(iFileName));

            if (File.Exists(lFilePath))
            {
                File.Delete(lFilePath);
            }

            // The filtered lists replace the stored ones; the file-name list is written back to
            // the same property it was read from.
            SetEntityPropertyCommand.InvokeAndWait( setupDataRef, "Profiles", newproFilesList);
            if (iOperation == 1)
            {
                SetEntityPropertyCommand.InvokeAndWait(setupDataRef, "ProfileFileNames", newproFilesList1);
            }
            else {
                SetEntityPropertyCommand.InvokeAndWait(setupDataRef, "TransientTableFileNames", newproFilesList1);
            }
        }

        /// <summary>
        /// read default profile files
        /// </summary>
        internal static void readDefaultProfileFiles()
        {
            DataContainerReference iceDataContainerRef;
            DataReference iceDataRef;
            ICUtility.GetICEDataRefAndDataContainerRef(out iceDataContainerRef, out iceDataRef, null);

            DataContainerReference setupDataContainerRef;
            DataReference setupDataRef;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out setupDataContainerRef, out setupDataRef, null);

            // Each of the three paths stored on the ICE data entity is reduced to its file name
            // and re-rooted in the ICE folder, so the copies there are read rather than the
            // original locations.
            string liftCurvePath = (string)GetEntityPropertyQuery.InvokeAndWait( iceDataRef, "LiftCurvePath");
            liftCurvePath = ICUtility.GetICEFolderFilePath(Path.GetFileName(liftCurvePath));

            string userBCProfileFile = (string)GetEntityPropertyQuery.InvokeAndWait( iceDataRef, "UserBCProfileFile");
            userBCProfileFile = ICUtility.GetICEFolderFilePath(Path.GetFileName(userBCProfileFile));

            string lIcEngineProfileFile = (string)GetEntityPropertyQuery.InvokeAndWait( iceDataRef, "IcEngineProfileFile");
            lIcEngineProfileFile = ICUtility.GetICEFolderFilePath(Path.GetFileName(lIcEngineProfileFile));

            // Profiles are loaded into the setup container in this order: lift curve,
            // UserBCProfileFile, engine profile.
            ICEReadProfileFile.InvokeAndWait(setupDataContainerRef, liftCurvePath, 0, null, null);
            ICEReadProfileFile.InvokeAndWait(setupDataContainerRef, userBCProfileFile, 0, null, null);
            ICEReadProfileFile.InvokeAndWait(setupDataContainerRef, lIcEngineProfileFile, 0, null, null);
        }

        /// <summary>
        /// initialize solution control enw entity
        /// </summary>
        internal static void InitializeSolutionControls()
        {
            // Each initializer queries the SolutionControl dictionary afresh and writes it back
            // itself, so later calls see keys added by earlier ones; each returns without writing
            // when its marker key is already present.
            InitializeCaseSaveAngles();
            InitializeControlEqn();
            InitializeAdaptiveTS();
        }

        /// <summary>
        /// Initialize "AdaptiveTS" if not existed
        /// </summary>
        internal static void InitializeAdaptiveTS()
        {
            DataContainerReference setupDataContainerRef;
            DataReference setupDataRef;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out setupDataContainerRef, out setupDataRef, null);
            Dictionary<string, string> solContResDisct = new Dictionary<string, string>();
            solContResDisct = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait( setupDataRef, "SolutionControl");
            // The presence of "AdaptiveTSEnabled" marks the whole group as initialized, so
            // existing settings, including user edits, are kept and the defaults below are written
            // only once.
            if (solContResDisct.ContainsKey("AdaptiveTSEnabled"))
            {
                return;
            }

            // Defaults are stored as strings because SolutionControl maps strings to strings; the
            // whole dictionary is then written back, carrying along every other key it already
            // had.
            solContResDisct["AdaptiveTSEnabled"] = "No";
            solContResDisct["maxCAStepSize"] = "0.25";
            solContResDisct["minCAStepSize"] = "0.0625";
            solContResDisct["TSIncThreshold"] = "5";
            solContResDisct["TSDecThreshold"] = "1";
            SetEntityPropertyCommand.InvokeAndWait( setupDataRef, "SolutionControl", solContResDisct);

        }

        /// <summary>
        /// Check "EQN|Species" for chemical kinetics simulation
        /// </summary>
        internal static void InitializeControlEqn()
        {
            // Only combustion setups, solution type 3 from getsolutionType, reach the
            // SolutionControl lookup; all others return at once.
            if (getsolutionType() != 3)   //check "Reacting Flow Simulation" or not
            {
                return;
            }

            DataContainerReference setupDataContainerRef;
            DataReference setupDataRef;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out setupDataContainerRef, out setupDataRef, null);
            Dictionary<string, string> solContResDisct = new Dictionary<string, string>();
            solContResDisct = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait( setupDataRef, "SolutionControl");
            if (solContResDisct.ContainsKey("EQN|Species"))
            {
                return;
            }
        }

        /// <summary>
        /// initialize case save angles if not exists
        /// </summary>
        internal static void InitializeCaseSaveAngles()
        {
            // Port-flow setups, solution type 2, get no save angles; cold-flow, combustion and
            // unmapped types (code 0) continue.
            if (getsolutionType() == 2)
            {
                return;
            }

            DataContainerReference setupDataContainerRef;
            DataReference setupDataRef;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out setupDataContainerRef, out setupDataRef, null);
            Dictionary<string, string> solContResDisct = new Dictionary<string, string>();
            solContResDisct = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait( setupDataRef, "SolutionControl");

            // Save angles are built only when the key is absent, so an existing list is never
            // regenerated from the valve table.
            if (!solContResDisct.ContainsKey("SaveAngles"))
            {
                List<double> opensangels = new List<double>();
                List<double> closangels = new List<double>();
                List<double> saveangels = new List<double>();
                List<string> typeangles = new List<string>();
                // Both lists are filled from the valve rows of the solver settings file. An angle
                // already collected is skipped, so an angle shared by an opening and a closing
                // keeps the "Valve Open" label.
                getVlaveOpenAndCloseAngles(ref opensangels, ref closangels);

                for (int i = 0; i < opensangels.Count; i++)
                {
                    if (!saveangels.Contains(opensangels[i]))
                    {
                        saveangels.Add(opensangels[i]);
                        typeangles.Add("Valve Open");
                    }
                }

                for (int i = 0; i < closangels.Count; i++)
                {
                    if (!saveangels.Contains(closangels[i]))
                    {
                        saveangels.Add(closangels[i]);
                        typeangles.Add("Valve Close");
                    }
                }

                string angels = "";
                // 720 is appended with the label "TDC" after the duplicate checks above.
                saveangels.Add(720);
                typeangles.Add("TDC");

                double[] sortedangels = saveangels.ToArray();
                string[] sortedtypes = typeangles.ToArray();
                // Array.Sort with a keys array and an items array reorders the labels together
                // with the angles, so each angle stays paired with its type.
                Array.Sort(sortedangels, sortedtypes);

                // Entries are joined as angle|type; with a trailing ';', numbers formatted by the
                // current culture. Example: opens [340, 480] and closes [590, 340] give 340 and
                // 480 as Valve Open, 590 as Valve Close, then 720 TDC, stored as "340|Valve
                // Open;480|Valve Open;590|Valve Close;720|TDC;".
                for (int i = 0; i < sortedangels.Length; i++)
                {
                    angels = angels + "" + sortedangels[i].ToString() + "|" + sortedtypes[i] + ";";
                }

                solContResDisct["SaveAngles"] = angels;
                SetEntityPropertyCommand.InvokeAndWait( setupDataRef, "SolutionControl", solContResDisct);
            }
        }


        /// <summary>
        /// Get the names of all the valve profile from setup file
        /// </summary>
        /// <param name="lProfileNames">The names of all the valve profile</param>
        internal static void getVlaveProfileNames(ref List<string> lProfileNames)
        {
            string lpath = "";
            getsolversettingFilePath(ref lpath);

            // The settings file path comes from getsolversettingFilePath; a missing or unreadable
            // file throws out of this method, since there is no catch.
            using (StreamReader reader = new StreamReader(lpath))
            {
                // The caller's list is cleared first, so the result holds only names from this
                // read.
                lProfileNames.Clear();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Any line containing "setup_valve_list" opens a block; each following line is
                    // split on spaces and tabs and its token at index 3 is collected, until a line
                    // with fewer than 6 tokens ends the block. The outer loop then keeps scanning,
                    // so a later "setup_valve_list" line starts another block.
                    if (line.IndexOf("setup_valve_list") >= 0)
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            string[] lsplit = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (lsplit.Length < 6)
                            {
                                break;
                            }

                            lProfileNames.Add(lsplit[3]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the valve's axises from setup file
        /// </summary>
        /// <param name="oDictionary"></param>
        /// <param name="oDictionary2"></param>
        internal static void getValveAxes(ref Dictionary<string, List<double>> oDictionary, ref Dictionary<string, string> oDictionary2)
        {
            string lpath = "";
            getsolversettingFilePath(ref lpath);

            using (StreamReader reader = new StreamReader(lpath))
            {
                // Only oDictionary is cleared; oDictionary2 keeps any entries it already held,
                // with matching keys overwritten.
                oDictionary.Clear();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.IndexOf("setup_valve_list") >= 0)
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            string[] lsplit = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (lsplit.Length < 6)
                            {
                                break;
                            }

                            // Tokens 8, 9 and 10 become the three components stored per valve,
                            // keyed by the trimmed token at index 2; a repeated key overwrites the
                            // earlier row. The same key maps in oDictionary2 to the token at index
                            // 3, the one getVlaveProfileNames collects.
                            List<double> values = new List<double>();
                            values.Add(ConvertToDblICE(lsplit[8]));
                            values.Add(ConvertToDblICE(lsplit[9]));
                            values.Add(ConvertToDblICE(lsplit[10]));
                            oDictionary[lsplit[2].Trim()] = values;
                            oDictionary2[lsplit[2].Trim()] = lsplit[3].Trim();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Get the valve's Opening and Closing angels from setup file
        /// </summary>
        /// <param name="oDictionaryOpen"></param>
        /// <param name="oDictionaryClose"></param>
        internal static void getValveAngles(ref Dictionary<string, double> oDictionaryOpen, ref Dictionary<string, double> oDictionaryClose)
        {
            string lpath = "";
            getsolversettingFilePath(ref lpath);

            using (StreamReader reader = new StreamReader(lpath))
            {
                // Only oDictionaryOpen is cleared; oDictionaryClose keeps existing entries apart
                // from keys overwritten here.
                oDictionaryOpen.Clear();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.IndexOf("setup_valve_list") >= 0)
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            string[] lsplit = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (lsplit.Length < 6)
                            {
                                break;
                            }

                            List<double> values = new List<double>();
                            values.Add(ConvertToDblICE(lsplit[8]));
                            values.Add(ConvertToDblICE(lsplit[9]));
                            values.Add(ConvertToDblICE(lsplit[10]));
                            // Per valve key, the trimmed token at index 2, token 4 is stored as
                            // the opening angle and token 5 as the closing angle, both converted
                            // by ConvertToDblICE.
                            oDictionaryOpen[lsplit[2].Trim()] = ConvertToDblICE(lsplit[4]);
                            oDictionaryClose[lsplit[2].Trim()] = ConvertToDblICE(lsplit[5]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the valve's Opening and Closing angels from setup file
        /// </summary>
        /// <param name="lOpenAngle"></param>
        /// <param name="lCloseAngle"></param>
        internal static void getVlaveOpenAndCloseAngles(ref List<double> lOpenAngle, ref List<double> lCloseAngle)
        {
            string lpath = "";
            getsolversettingFilePath(ref lpath);

            using (StreamReader reader = new StreamReader(lpath))
            {
                lOpenAngle.Clear();
                lCloseAngle.Clear();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.IndexOf("setup_valve_list") >= 0)
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            string[] lsplit = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            // This reader ends the block on rows with fewer than 2 tokens; rows
                            // too short to index 4 or 5 throw inside the try and are skipped.
                            if (lsplit.Length < 2)
                            {
                                break;
                            }

                            double values;
                            // A row is skipped when conversion fails. If only the closing angle
                            // fails, the opening angle has already been added, so the two lists
                            // can differ in length and are not index-aligned.
                            try
                            {
                                values = ConvertToDblICE(lsplit[4]);
                                lOpenAngle.Add(values);
                                values = ConvertToDblICE(lsplit[5]);
                                lCloseAngle.Add(values);

                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the list of species from thermal database file
        /// </summary>
        /// <param name="iPath">the given file path</param>
        /// <returns>the list of species</returns>
        internal static List<string> GetSpceiesListFromThermal(string iPath)
        {
            List<string> retlist = new List<string>();
            try
            {
                using (StreamReader reader = new StreamReader(iPath))
                {
                string content;

                content = reader.ReadLine();
                // The first line must read "thermo" after trimming and lowering; otherwise, or for
                // an empty file, the empty list is returned.
                if (content != null)
                {
                    if (content.Trim().ToLower() != "thermo")
                    {
                        return retlist;
                    }
                }
                else {
                    return retlist;
                }
                // The line after the header is skipped, so counting starts at the file's third
                // line.
                content = reader.ReadLine();

                int lcount = 0; string[] splitVec;
                while ((content = reader.ReadLine()) != null)
                {
                    if (lcount % 4 == 0)
                    {
                        splitVec = content.Split(new char[] { ' ', '\t' });
                        if (splitVec[0].ToLower() != "end")
                        {
                            retlist.Add(splitVec[0].ToLower());
                        }
                    }
                    ++lcount;
                }
                }
            }
            catch
            {
                // Any read or parse failure is caught here; the message goes to the shared
                // lErrorMessage field and the species gathered before the failure are still
                // returned.
                lErrorMessage = "Unable to read thermal data file";
            }
            return retlist;
        }


        /// <summary>
        /// Get the list of species from chemical kin file
        /// </summary>
        /// <param name="iPath">the given file path</param>
        /// <returns>the list of species</returns>
        internal static List<string> GetSpceiesListFromChemKin(string iPath)
        {
            List<string> retlist = new List<string>();

            try
            {
                using (StreamReader reader = new StreamReader(iPath))
                {
                string content;
                while ((content = reader.ReadLine()) != null)
                {
                    // Only the first line equal to "species", trimmed and case-insensitive, is
                    // used; non-empty tokens on the lines after it are collected until a line
                    // equal to "end", and the break after the block stops further scanning.
                    if (content.Trim().ToLower() == "species")
                    {
                        while ((content = reader.ReadLine()) != null)
                        {
                            content = content.Trim();
                            if (content.ToLower() == "end")
                            {
                                break;
                            }

                            string[] splitVec = content.Split(new char[] { ' ', '\t' });
                            for (int i = 0; i < splitVec.Length; i++)
                            {
                                string lstemp = splitVec[i].Trim();
                                if (lstemp != "")
                                {
                                    retlist.Add(splitVec[i].Trim());
                                }
                            }
                        }
                        break;
                    }
                }

                // When more than one token was collected, the last one is removed. Example: lines
                // "species", "h2 o2", "h2o n2", "end" collect h2, o2, h2o, n2 and return h2, o2,
                // h2o; a single token is returned unchanged.
                if (retlist.Count > 1)
                {
                    retlist.RemoveAt(retlist.Count - 1);
                }
                }
            }
            catch
            {
                // Failures are caught and recorded in lErrorMessage, and the tokens collected so
                // far are returned.
                lErrorMessage = "Unable to read chemkin file";
            }
            return retlist;
        }

        /// <summary>
        /// Get the directory of fluent
        /// </summary>
        /// <returns>the directory of fluent</returns>
        internal static string GetFluentDirectory()
        {
            // The first lookup is cached in the static _fluentDirectory, so later calls skip the
            // directory scan and return the same path for the life of the process.
            if (!string.IsNullOrEmpty(_fluentDirectory))
            {
                return _fluentDirectory;
            }
            else
            {
                string path;
                ApplicationConfiguration lconf = ApplicationConfiguration.DefaultConfiguration;
                // The search root is a fixed subfolder of the folder given by the configuration's
                // root environment variable value; GetDirectories throws if that folder is
                // missing.
                path = lconf.AwpRootEnvironmentVariableValue;

                string lVersion = lconf.VersionInfo.MajorVersionString;
                path = Path.Combine(path, "fluent");

                DirectoryInfo childrensOfRootDirectory = new DirectoryInfo(path);
                string islotionName = "";

                foreach (DirectoryInfo childDirectory in childrensOfRootDirectory.GetDirectories())
                {
                    // A child folder matches when its name contains the subfolder name followed by
                    // the major version string; if several match, the last one enumerated wins.
                    if (childDirectory.Name.IndexOf("fluent" +lVersion) >= 0)
                    {
                        islotionName = childDirectory.Name;
                    }
                }

                // If nothing matched, islotionName stays empty and Path.Combine returns the search
                // root itself, which is then cached like any other result.
                path = Path.Combine(path, islotionName);

                _fluentDirectory = path;

                return path;
            }
        }

        /// <summary>
        /// Get the thermal db file path in fluent installation folder
        /// </summary>
        /// <returns>the thermal db file path in fluent installation folder</returns>
        internal static string GetFluentThermalDBFilePath()
        {
            // Builds cpropep/data/thermo.db under the cached installation directory; the file's
            // existence is not checked here.
            string lpath = ICUtility.GetFluentDirectory();
            lpath = Path.Combine(lpath, "cpropep");
            lpath = Path.Combine(lpath, "data");
            lpath = Path.Combine(lpath, "thermo.db");

            return lpath;
        }


        /// <summary>
        /// Get the propdb.scm file path in fluent instalation folder
        /// </summary>
        /// <returns>the propdb.scm file path in fluent instalation folder</returns>
        internal static string GetFluentDatabaseFilePath()
        {
            // Builds cortex/lib/propdb.scm under the same directory;
            // GetSpceiesListFromFluentDataBase reads this path.
            string lpath = ICUtility.GetFluentDirectory();
            lpath = Path.Combine(lpath, "cortex");
            lpath = Path.Combine(lpath, "lib");
            lpath = Path.Combine(lpath, "propdb.scm");

            return lpath;
        }

        /// <summary>
        /// Get the list of species from fluent database propdb.scm
        /// </summary>
        /// <param name="iMaterial">the given material</param>
        /// <returns>the list of species</returns>
        internal static List<string> GetSpceiesListFromFluentDataBase(string iMaterial)
        {
            List<string> species = new List<string>();

            string path = "";

            path = GetFluentDatabaseFilePath();

            // There is no catch here, so a missing database file or read error propagates to the
            // caller.
            using (StreamReader reader = new StreamReader(path))
            {
            string line;
            bool lbool = false;
            while ((line = reader.ReadLine()) != null)
            {
                // The first line containing iMaterial anywhere, as a plain substring, starts the
                // search; the next line containing "species" is parsed, and only that one line, so
                // tokens on later lines are not read.
                if (line.IndexOf(iMaterial) >= 0)
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.IndexOf("species") >= 0)
                        {
                            // get rid of some noise characters and whitespace
                            string content = line;
                            // Parentheses become spaces and whitespace runs collapse to one space,
                            // so the split yields plain tokens. Example: "(species (names h2 o2
                            // n2))" becomes "species names h2 o2 n2".
                            content = content.Replace("(", " ");
                            content = content.Replace(")", " ");
                            content = System.Text.RegularExpressions.Regex.Replace(content, @"\s+", " ");
                            content = content.Trim();
                            string[] splitVec = content.Split(' ');

                            bool parse = false;
                            for (int i = 0; i < splitVec.Length; i++)
                            {
                                if (parse)
                                {
                                    species.Add(splitVec[i]);
                                }

                                // The flag is set after the check above, so the word "names"
                                // itself is skipped and only the tokens following it are added.
                                if (splitVec[i] == "names")
                                {
                                    parse = true;
                                }
                            }
                            lbool = true; break;
                        }
                    }
                    // lbool is set only when a species line was parsed; if the material line had
                    // no later species line, the inner loop has read to end of file and the outer
                    // loop ends as well.
                    if (lbool)
                    {
                        break;
                    }
                }
            }
            }

            // As in GetSpceiesListFromChemKin, the last token is dropped when more than one was
            // found, so the example above returns h2 and o2.
            if (species.Count > 1)
            {
                species.RemoveAt(species.Count - 1);
            }

            return species;
        }
        
        /// <summary>
        /// Get the current solution type
        /// </summary>
        /// <returns>The solution type</returns>
        internal static int getsolutionType()
        {
            DataContainerReference iceDataContainerRef;
            DataReference iceDataRef;
            ICUtility.GetICEDataRefAndDataContainerRef(out iceDataContainerRef, out iceDataRef, null);

            enumICSimulationType ICStype = (enumICSimulationType )GetEntityPropertyQuery.InvokeAndWait( iceDataRef, "ICSimulationType");

            // Codes: 1 cold flow, 2 port flow, 3 combustion, 0 for any other enum value.
            // InitializeCaseSaveAngles, InitializeControlEqn and getCombustionSolutionType compare
            // against these codes.
            int solutType = 0;
            if (ICStype == enumICSimulationType.eICSimulationColdFlow)
            {
                solutType = 1;
            }
            else if (ICStype == enumICSimulationType.eICSimulationPortFLow)
            {
                solutType = 2;
            }
            else if (ICStype == enumICSimulationType.eICSimulationCombustion)
            {
                solutType = 3;
            }

            return solutType;
        }

        /// <summary>
        /// Get the current solver type
        /// </summary>
        /// <returns>The solver type</returns>
        public static int getsolverType()
        {
            DataContainerReference iceDataContainerRef;
            DataReference iceDataRef;
            ICUtility.GetICEDataRefAndDataContainerRef(out iceDataContainerRef, out iceDataRef, null);

            ICESolverType solverType = (ICESolverType)GetEntityPropertyQuery.InvokeAndWait( iceDataRef, "ICSolver");

            // Returns 1 for the pressure-based solver and 2 for every other value.
            int solverT = 0;
            if (solverType == ICESolverType.eICPressureBased)
            {
                solverT = 1;
            }
            else
            {
                solverT = 2;
            }
            return solverT;
        }

        /// <summary>
        /// Get the current forte type
        /// </summary>
        /// <returns>The forte type</returns>
        internal static int getForteType()
        {
            DataContainerReference iceDataContainerRef;
            DataReference iceDataRef;
            ICUtility.GetICEDataRefAndDataContainerRef(out iceDataContainerRef, out iceDataRef, null);

            enumICForteSimulationType forteType = (enumICForteSimulationType)GetEntityPropertyQuery.InvokeAndWait( iceDataRef, "ICForteSimulation");

            // Returns 1 for eICForteNo and 2 for any other value.
            int solverType = 0;
            if (forteType == enumICForteSimulationType.eICForteNo)
            {
                solverType = 1;
            }
            else 
            {
                solverType = 2;
            }
            return solverType;
        }

        /// <summary>
        /// Get the current combustion solution type
        /// </summary>
        /// <returns>The combustion solution type</returns>
        internal static int getCombustionSolutionType()
        {
            // Non-combustion setups return 0 without reading the combustion type.
            if (getsolutionType() != 3)
            {
                return 0;
            }

            DataContainerReference iceDataContainerRef;
            DataReference iceDataRef;
            ICUtility.GetICEDataRefAndDataContainerRef(out iceDataContainerRef, out iceDataRef, null);

            enumICCombustionSimulationType ICtype = (enumICCombustionSimulationType)GetEntityPropertyQuery.InvokeAndWait( iceDataRef, "ICCombustionSimulationType");

            // Codes: 1 partial engine, 2 full engine full cycle, 3 full engine closed valves, 0
            // for any other value.
            int solutType = 0;
            if (ICtype == enumICCombustionSimulationType.eICPartialEngine)
            {
                solutType = 1;
            }
            else if (ICtype == enumICCombustionSimulationType.eICFullEngineFullCycle)
            {
                solutType = 2;
            }
            else if (ICtype == enumICCombustionSimulationType.eICFullEngineClosedValves)
            {
                solutType = 3;
            }

            return solutType;
        }

        /// <summary>
        /// Get the current IVC to EVO option
        /// </summary>
        /// <returns>The IVC to EVO option</returns>
        internal static int getIVCtoEVOOption()
        {
            DataContainerReference iceDataContainerRef;
            DataReference iceDataRef;
            ICUtility.GetICEDataRefAndDataContainerRef(out iceDataContainerRef, out iceDataRef, null);

            enumICIVCandEVOoption ICtype = (enumICIVCandEVOoption)GetEntityPropertyQuery.InvokeAndWait( iceDataRef, "ICIVCandEVOOption");

            // Returns 1 for eICNoIVCandEVO, 2 for eICIVCandEVO and 0 for any other value.
            int solutType = 0;
            if (ICtype == enumICIVCandEVOoption.eICNoIVCandEVO)
            {
                solutType = 1;
            }
            else if (ICtype == enumICIVCandEVOoption.eICIVCandEVO)
            {
                solutType = 2;
            }

            return solutType;
        }

        /// <summary>
        /// Get the current RPM
        /// </summary>
        /// <returns></returns>
        internal static double getRPM()
        {
            DataContainerReference iceDataContainerRef;
            DataReference iceDataRef;
            ICUtility.GetICEDataRefAndDataContainerRef(out iceDataContainerRef, out iceDataRef, null);

            // The cast expects EngineSpeed to hold a Quantity; its value is converted to "rev
            // min^-1", so callers get revolutions per minute whatever unit it was stored in.
            Quantity lRPM = (Quantity)GetEntityPropertyQuery.InvokeAndWait( iceDataRef, "EngineSpeed");

            return lRPM.GetConvertedValue("rev min^-1");
        }

        /// <summary>
        /// Get the required state of ICE simulation component for project schematic
        /// </summary>
        /// <param name="requireState"></param>
        /// <param name="context"></param>
        internal static void getRequiredStateOfICESetuComponent(out ProjectSchematic.State requireState, IProtectedContext context = null)
        {
            // NeedsAttention is the default result, returned unchanged when no command context is
            // available or when the checks below do not all pass.
            requireState = ProjectSchematic.State.NeedsAttention;
            if (context == null)
            {
                context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
            }
            if (context == null)
            {
                return;
            }
            DataContainerReference setupDataContainerRef;
            DataReference setupDataRef;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out setupDataContainerRef, out setupDataRef, context);
            DataReference lSystemRef = null;
            DataContainerReference containerRef = null;
            // The mesh container is found through the system that owns the setup container; if no
            // system is found, containerRef stays null and is passed to the components query as
            // is.
            lSystemRef = Addin.GetSystemReferenceFromContainerReference(context, setupDataContainerRef);
            if (lSystemRef != null)
            {
                containerRef = GetContainerForSystemComponentQuery.InvokeAndWait(lSystemRef, "Mesh");
            }

            ReadOnlyCollection<DataReference> meshComponents = GetComponentsForContainerQuery.InvokeAndWait(context, containerRef, false);
            // Only the first mesh component is inspected; the query result must hold at least one
            // component, or the indexing throws.
            SystemComponentState systemComponentState = GetSystemComponentStateQuery.InvokeAndWait(context, meshComponents[0]);



            ProjectSchematic.State retState = systemComponentState.State;
            // A mesh component that is not FullyDefined yields NeedsDataTransfer before any
            // crank-angle checks.
            if (retState != ProjectSchematic.State.FullyDefined)
            {
                requireState = ProjectSchematic.State.NeedsDataTransfer;
                return;
            }

            bool lallmeshgenerated = true;

            List<double> selectedCA = new List<double>();
            Dictionary<double, string> CAMeshStatus = new Dictionary<double, string>();

            enumYN lICKeyGridOption = enumYN.eICNo;
            selectedCA = (List<double>)GetEntityPropertyQuery.InvokeAndWait(context, setupDataRef, "SelectedCrankAngles");
            CAMeshStatus = (Dictionary<double, string>)GetEntityPropertyQuery.InvokeAndWait(context, setupDataRef, "CAMeshStatus");
            lICKeyGridOption = (enumYN)GetEntityPropertyQuery.InvokeAndWait(context, setupDataRef, "ICKeyGridOption");
            int lICKeyGridSytemType = (int)GetEntityPropertyQuery.InvokeAndWait(context, setupDataRef, "KeyGridSytemType");


            DataReference lComponetDataRef = Addin.GetSystemReferenceFromContainerReference(context, setupDataContainerRef);
            DataContainerReference lComponetContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(lComponetDataRef, "ICE");

            enumICSimulationType solutType = enumICSimulationType.eICSimulationColdFlow;
            DataContainerReference iceDataContainerRef;
            DataReference iceDataRef;
            ICUtility.GetICEDataRefAndDataContainerRef(out iceDataContainerRef, out iceDataRef, context);
            solutType = (enumICSimulationType)GetEntityPropertyQuery.InvokeAndWait(context, iceDataRef, "ICSimulationType");

            if (solutType == enumICSimulationType.eICSimulationColdFlow ||
                solutType == enumICSimulationType.eICSimulationCombustion)
            {
                // Per-angle mesh status is checked only for cold-flow or combustion setups with
                // the key-grid option off and KeyGridSytemType other than 1; selected angles with
                // no status entry are ignored.
                if (lICKeyGridOption == enumYN.eICNo && lICKeyGridSytemType != 1)
                {
                    for (int i = 0; i < selectedCA.Count; ++i)
                    {
                        if (CAMeshStatus.ContainsKey(selectedCA[i]))
                        {
                            // Any status containing "Failed" ends the method at once with
                            // ErrorEncountered. A status other than "Mesh Generated" or "Imported"
                            // clears lallmeshgenerated, but the loop keeps going, so a later
                            // failure still yields ErrorEncountered.
                            if (CAMeshStatus[selectedCA[i]].IndexOf("Failed") >= 0)
                            {
                                requireState = ProjectSchematic.State.ErrorEncountered;
                                return;
                            }
                            if (CAMeshStatus[selectedCA[i]] != "Mesh Generated" && CAMeshStatus[selectedCA[i]] != "Imported")
                            {
                                lallmeshgenerated = false;
                            }
                        }
                    }
                }
            }

            // When getbcfileSaved returns false the result stays NeedsAttention even if every mesh
            // is ready.
            if (!getbcfileSaved())
            {
                lallmeshgenerated = false;
            }

            // FullyDefined is reported only when the mesh checks passed or did not apply to this
            // setup, and getbcfileSaved returned true.
            if (lallmeshgenerated)
            {
                requireState = ProjectSchematic.State.FullyDefined;
            }
        }

        /// <summary>
        /// Set the selected value according to the control type
        /// </summary>
        /// <param name="lTempControl">the given control</param>
        /// <param name="lValue">The given value</param>
        internal static void setSelectedValue(Melmedex.UI.Toolkit.Control lTempControl, string lValue)
        {
            // TextBox controls get the raw text; ComboBox controls are cast to GUI.ICEComboBox, so
            // a ComboBox of another type throws InvalidCastException; any other control is left
            // unchanged.
            if (lTempControl is TextBox)
            {
                TextBox lTextBox = (TextBox)lTempControl;
                lTextBox.Text = lValue;
            }
            else if (lTempControl is ComboBox)
            {
                GUI.ICEComboBox lComboBox = (GUI.ICEComboBox)lTempControl;
                lComboBox.setItem(lValue);
            }
        }

        /// <summary>
        /// Get the static flag for checking whether the keygrid dialog state is open or not
        /// </summary>
        /// <returns>The flag for checking whether the keygrid dialog state is open or not</returns>
        internal static bool getKeyGridPanelOpenFlag()
        {
            return _keyGridPanelOpenFlag;
        }

        /// <summary>
        /// Set the static flag for checking whether the keygrid dialog state is open or not
        /// </summary>
        /// <param name="Value">the flag for checking whether the keygrid dialog state is open or not</param>
        internal static void setKeyGridPanelOpenFlag(bool Value, GUI.CrankAngleSelectionDialog iDoalog=null)
        {
            // Flag and dialog are stored together; a call without a dialog clears the stored one,
            // leaving FocusCADialog nothing to fall back on.
            _keyGridPanelOpenFlag = Value;
            _CADialog = iDoalog;
        }

        /// <summary>
        /// Set the keygrid dialog
        /// </summary>
        /// <param name="iDialog">The given dialog</param>
        internal static void FocusCADialog(GUI.CrankAngleSelectionDialog iDialog = null)
        {
            // Without an argument, the dialog last stored by setKeyGridPanelOpenFlag is used;
            // nothing happens if none is stored.
            if (iDialog == null)
            {
                iDialog = _CADialog;
            }

            // The window state is set to Normal before focusing, so a minimized dialog is restored
            // when brought to the front.
            if (iDialog != null)
            {
                ((GUI.CrankAngleSelectionDialog)(iDialog)).WindowState = WindowState.Normal;
                ((Melmedex.UI.Toolkit.Control)(iDialog)).Focus();
                ((Melmedex.UI.Toolkit.Control)(iDialog)).BringToFront();
            }
        }

        /// <summary>
        /// Get the unit from variables
        /// </summary>
        /// <param name="iVariable">The given variables</param>
        /// <returns>The corresponding units</returns>
        internal static string getUnitFromVariable(string iVariable)
        {
            string retVal = "";
            // Two-step lookup through the shared tables, variable to quantity and then quantity to
            // unit; an empty string is returned when either key is missing.
            if (_variableToQauntity.ContainsKey(iVariable))
            {
                string lQuantity = _variableToQauntity[iVariable];
                if (_qauntityToUnit.ContainsKey(lQuantity))
                {
                    retVal = _qauntityToUnit[lQuantity];
                }
            }

            return retVal;
        }

        /// <summary>
        /// Convert the iQuantity into the corresponding writing format
        /// </summary>
        /// <param name="iQuantity">The given quantity</param>
        /// <returns>The converted quantity</returns>
        internal static string GetQaunityWriteName(string iQuantity)
        {
            string retVal = "";
            // Species mass fractions bypass the name table: the first 17 characters, the
            // 16-character phrase plus the following space, are cut and the rest is trimmed.
            // Example: "Mass fraction of h2o" returns "h2o".
            if (iQuantity.Contains("Mass fraction of"))
            {
                retVal = iQuantity.Substring(17).Trim();
                return retVal;
            }

            Dictionary<string, string> lwritenames = new Dictionary<string, string>();
            // The name table is rebuilt on every call by getQaunityWriteNameDictionary.
            getQaunityWriteNameDictionary(ref lwritenames);

            // Keys are normalized to lowercase with a capital first letter before lookup. Example:
            // "TOTAL PRESSURE" becomes "Total pressure"; if that key is absent, the lowercase form
            // "total pressure" is returned instead.
            iQuantity = iQuantity.ToLower();

            iQuantity = FirstCharToUpper(iQuantity);

            if (lwritenames.ContainsKey(iQuantity))
            {
                retVal = lwritenames[iQuantity];
            }
            else
            {
                retVal = iQuantity.ToLower();
            }

            return retVal;
        }

        /// <summary>
        /// Make the first letter upper
        /// </summary>
        /// <param name="input">The given input string</param>
        /// <returns>The converted string</returns>
        internal static string FirstCharToUpper(string input)
        {
            // Null and empty input both return an empty string, so the indexing below always has a
            // character; only the first character changes.
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            return char.ToUpper(input[0]) + input.Substring(1);
        }
    }
}
