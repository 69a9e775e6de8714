/*
 * Writes the engine setup's stored settings out as text files for the downstream solver.
 * updateSettingFiles is the entry point. It writes per-profile CSV files, then picks a branch from
 * the solver, combustion and Forte type values. One branch hands the setup to ForteJournalHandler.
 * The other writes the BC settings file, rewrites the solver settings file, writes the combined
 * profile file and writes the meshing data. Each method fetches the setup reference again and
 * reads named properties such as ProfileData, SolutionControl and MonitorSettings.
 * saveBCSettingFile runs the section writers in a fixed order into one StreamWriter, and each
 * writer skips the solution types it does not handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Toolkit;
using System.IO;
using Microsoft.Win32;
using Melmedex.Core.Units;

using Melmedex.Core;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.ICEngine.GUI;


namespace Melmedex.ICEngine
{
    public partial class ICUtility
    {
        /// <summary>
        /// The three calls to getsolverType and the others decide the path. Only the last four
        /// calls run when the solver type is not 2, and both Forte branches return early after
        /// writing XML and report settings.
        /// </summary>
        internal static void updateSettingFiles()
        {
            // Called before the branch so the Forte CSV profiles exist for both Forte paths; for
            // other solver types, and for combustion type 3, it returns without writing anything.
            WriteCSvForForte();

            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);
            setbcFileSaved(true);
            // This narrower case must be tested before the plain solver-type-2 test below,
            // otherwise it would reach WriteForteXML instead of the sector writer.
            if (getCombustionSolutionType() == 1 && getsolverType() == 2 && getForteType() == 2)
            {
                ForteJournalHandler.WriteForteXMLSector(lSetupRef);
                ForteJournalHandler.WriteReportSettings(lSetupRef);
                return;
            }
            if (getsolverType() == 2)
            {
                ForteJournalHandler.WriteForteXML(lSetupRef);
                ForteJournalHandler.WriteReportSettings(lSetupRef);
                return;
            }
            // The order keeps the files consistent: appendToSolverSettingFile adds a profile-file
            // entry naming ice_master_profile.prof, and writeCombinedProfileFile writes that file
            // right after.
            saveBCSettingFile();
            appendToSolverSettingFile();
            writeCombinedProfileFile();
            writeSolverMeshingData();
        }

        /// <summary>
        /// Returns an empty string for any solver type other than 2; otherwise it returns a path
        /// chosen by the same type tests as updateSettingFiles, so the mesh location matches the
        /// branch that wrote the Forte files.
        /// </summary>
        public static string getForteMeshFilePath()
        {
            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);
            string lResult = "";
            if (getCombustionSolutionType() == 1 && getsolverType() == 2 && getForteType() == 2)
            {
                string lTempFolderPath = GetICEFolderFilePath("temp");
                // FileInfo is used so that Directory gives the folder holding the "temp" entry. If
                // that entry were C:\p\ICE\temp, Directory is C:\p\ICE, Parent is C:\p, and the
                // result is C:\p\Forte\smg--out.fmsh.
                FileInfo lInfo = new FileInfo(lTempFolderPath);
                DirectoryInfo lPInfo = lInfo.Directory.Parent;
                string lFortePath = Path.Combine(lPInfo.FullName, "Forte");
                lResult = Path.Combine(lFortePath, "smg--out.fmsh");
            }
            else if (getsolverType() == 2)
            {
                lResult = GetICEFolderFilePath("ice-surface-mesh.msh");
            }
            return lResult;
        }

        /// <summary>
        /// Rewrites an existing icSolverSettings.txt in place rather than creating one. It keeps
        /// every line except profile and transient-table entries, swaps in the current engine
        /// speed, and then appends a single master profile entry.
        /// </summary>
        internal static void appendToSolverSettingFile()
        {
            string SetPath = "";

            // solver settings file
            string oppendFile = "icSolverSettings.txt";
            SetPath = GetICEFolderFilePath(oppendFile);

            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

            IDictionary<string, string> BasicSettings = new Dictionary<string, string>();
            // The cast requires the BasicSettings property to hold string pairs. "Engine Speed"
            // must be a key whenever any kept line contains "rpm", or the indexer throws
            // KeyNotFoundException.
            BasicSettings = (IDictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "BasicSettings");

            // When the settings file is missing, nothing is written and no file is created.
            if (!File.Exists(SetPath))
            {
                return;
            }

            IList<string> oProprtyLine = File.ReadAllLines(SetPath).ToList();

            List<string> oProprtyLineNew = new List<string>();

            // NOTE: profile options are now appended before writing to original solver setting file
            for (int i = 0; i < oProprtyLine.Count; i++)
            {
                // for valve, the profiles names are hardcoded in ICE settings file. So remove those

                if (!oProprtyLine[i].Contains("profile-file") &&
                    !oProprtyLine[i].Contains("transient-table-file"))
                {

                    // also we need to replace the entried that needs user input
                    if (oProprtyLine[i].Contains("rpm"))
                    {
                        // The test is a substring match, so any kept line containing "rpm"
                        // anywhere is replaced whole. With Engine Speed "1500" the new line is
                        // "rpm" followed by four tabs and 1500.
                        string line = string.Format("rpm \t\t\t\t{0}", BasicSettings["Engine Speed"]);
                        oProprtyLineNew.Add(line);
                    }
                    else
                    {
                        oProprtyLineNew.Add(oProprtyLine[i]);
                    }
                }
            }

            // Appended after filtering, so the rewritten file holds exactly one profile-file entry
            // because every earlier one was dropped above.
            createFilePathVariables(ref oProprtyLineNew);

            // WriteAllLines replaces the whole file with the filtered list.
            File.WriteAllLines(SetPath, oProprtyLineNew);
        }

        internal static void createFilePathVariables(ref List<string> oProprtyLine)
        {
            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

            IList<string> qntyList = new List<string>();
            IList<string> userqntyList = new List<string>();
            qntyList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "ProfileFileNames");
            userqntyList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "TransientTableFileNames");
            string userBC = (string)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "UserBCProfileFile");

            // NOTE: Now if profile file names are not provided (because of valve profiles), then atleast
            //       we need to add the master profile file in settings file

            string filePath = "ICE/ICE/ice_master_profile.prof";
            // Adds a line such as profile-file, a tab, then ("ICE/ICE/ice_master_profile.prof").
            // The name matches the file that writeCombinedProfileFile produces.
            oProprtyLine.Add("profile-file\t(\"" + filePath + "\")");
        }

        /// <summary>
        /// Overwrites ice_master_profile.prof with one block per profile, except TIMESTEP profiles.
        /// A profile "exh valve" with quantities angle and lift of 3 points each gives "((exhvalve
        /// transient 3 1 0)", then "(angle", three values, ")", then "(lift", three values, ")",
        /// and a closing ")". Spaces are stripped from the header name only.
        /// </summary>
        internal static void writeCombinedProfileFile()
        {
            string SetPath;
            // Now we can remove the individaul profile list and write just one file with all the profiles

            SetPath = ""; 
            // The StreamWriter below truncates any existing file at this path before the profiles
            // are read.
            SetPath = GetICEFolderFilePath("ice_master_profile.prof");

            using (System.IO.StreamWriter file = new System.IO.StreamWriter(SetPath))
            {
                DataContainerReference lContainer;
                DataReference lSetupRef;
                GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

                //-----------------reading profile data for furthur write into profiles--------------------
                List<string> lProfileList = GetOnlyProfileList();
                for (int i = 0; i < lProfileList.Count; i++)
                {
                    // TIMESTEP profiles are left out here; writeTimeStepData writes them into the
                    // BC settings file instead.
                    if (lProfileList[i].Contains("TIMESTEP"))
                        continue;

                    List<string> pQntyList = GetQntyListFromProfileName(lProfileList[i]);
                    // Each data name is the profile name, a space, and a quantity name. pQntyList
                    // must hold at least one entry, or indexing [0] throws.
                    string pDataName = lProfileList[i] + " " + pQntyList[0];
                    List<double> pDataVal = new List<double>();
                    GetProfileDataFromName(pDataName, ref pDataVal);
                    // The point count in the header comes from the first quantity only, so all
                    // quantities of a profile are expected to have this many values.
                    int pDataCount = pDataVal.Count;

                    // write profile headers
                    file.WriteLine("(({0} transient {1} 1 0)", lProfileList[i].Replace(" ", ""), pDataCount);
                    // start writing the profiles one by one
                    for (int iQ = 0; iQ < pQntyList.Count; iQ++)
                    {
                        file.WriteLine("({0}", pQntyList[iQ]);
                        pDataName = lProfileList[i] + " " + pQntyList[iQ];

                        // The list is cleared so each quantity starts from an empty list before
                        // GetProfileDataFromName fills it.
                        pDataVal.Clear();
                        GetProfileDataFromName(pDataName, ref pDataVal);

                        for (int idata = 0; idata < pDataVal.Count; idata++)
                        {
                            // Values are written one per line with double.ToString(), so the
                            // decimal separator follows the current culture.
                            file.WriteLine(pDataVal[idata].ToString());
                        }
                    
                        file.WriteLine(")");
                    }

                    file.WriteLine(")");
                }
            }
        }

        /// <summary>
        /// Adjusts the stored valve lift profiles, only when the solver type is 2, the combustion
        /// type is not 1 and the Forte type is not 2. Each valve's lift curve is clamped against a
        /// minimum lift inside its opening angle window and set to zero outside it. The result is
        /// written back to ProfileData in a single command.
        /// </summary>
        internal static void AlterValveProfiles()
        {
            if (getsolverType() != 2) return;

            if(getCombustionSolutionType() == 1) return;

            if (getForteType() == 2) return;

            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

            // do not profile profile if user changed the default value

            string strMinValLift = "";
            // The minimum lift comes from the min_valve_lift entry of the setting file as text and
            // is converted by ConvertToDblICE.
            GetValueFromDysettingFile("min_valve_lift", ref strMinValLift);

            double minLift = ConvertToDblICE(strMinValLift);

            IList<string> checkedValves = new List<string>();
            Dictionary<string, List<double>> valveCenters = new Dictionary<string, List<double>>();
            Dictionary<string, string> valveAxes = new Dictionary<string, string>();

            // valveAxes, angStart and angEnd must hold an entry for every key of valveCenters, or
            // the lookups in the loop throw KeyNotFoundException.
            getValveAxes(ref valveCenters, ref valveAxes);

            Dictionary<string, double> angStart = new Dictionary<string,double>();
            Dictionary<string,double> angEnd = new Dictionary<string,double>();
            getValveAngles(ref angStart, ref angEnd);

            Dictionary<string, List<double>> profileData = new Dictionary<string, List<double>>();
            // ProfileData is read once and updated in memory, so every valve's change lands in the
            // same dictionary.
            profileData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "ProfileData");


            foreach (string s in valveCenters.Keys)
            {
                if (!checkedValves.Contains(s))
                {
                    // The axis name is lowercased and stripped of double quotes to build the
                    // profile keys. An axis of "IV1" gives "iv1 lift" and "iv1 angle".
                    string valveRef = valveAxes[s].ToLower().Replace("\"", "");
                    string liftKey = valveRef + " lift";
                    string angKey = valveRef + " angle";

                    List<double> lifts = new List<double>();
                    List<double> angles = new List<double>();
                    GetProfileDataFromName(liftKey, ref lifts);
                    GetProfileDataFromName(angKey, ref angles);
                    // The lift list must be at least as long as the angle list, since lifts is
                    // indexed by the angle position.
                    for(int iA = 0;iA < angles.Count;iA++)
                    {
                        // With start 10, end 200 and minimum 0.5: at angle 100 a lift of 0.2
                        // becomes 0.5 and a lift of 3 stays 3; at angle 5 or 250 the lift becomes
                        // 0. At exactly angle 10, a lift of 0.2 is raised to 0.5 by the first
                        // test, while a lift of 3 falls to the second test and becomes 0.
                        if(angles[iA] >= angStart[s] && lifts[iA] < minLift && angles[iA] <= angEnd[s])
                        {
                            lifts[iA] = minLift;
                        }
                        else if(angles[iA] <= angStart[s] || angles[iA] >= angEnd[s])
                        {
                            lifts[iA] = 0;
                        }
                    }

                    // Angles are stored back unchanged, and only lifts are altered.
                    profileData[liftKey] = lifts;
                    profileData[angKey] = angles;
                }
            }

            // The updated dictionary, including all profiles that were not touched, replaces the
            // ProfileData property once after all valves.
            SetEntityPropertyCommand.InvokeAndWait(lSetupRef, "ProfileData", profileData);
        }

        /// <summary>
        /// For solver type 2 and any combustion type except 3, writes one CSV per non-TIMESTEP
        /// profile. Each row pairs the first and second quantity values: values 0 and 1.5 give the
        /// row "0,1.5".
        /// </summary>
        internal static void WriteCSvForForte()
        {
            if (getsolverType() != 2) return;

            if (getCombustionSolutionType() == 3) return;

            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

            // write profile file for forte

            //-----------------reading profile data for furthur write into profiles--------------------
            List<string> lProfileList = GetOnlyProfileList();
            for (int i = 0; i < lProfileList.Count; i++)
            {
                if (lProfileList[i].Contains("TIMESTEP"))
                    continue;

                List<string> pQntyList = GetQntyListFromProfileName(lProfileList[i]);
                string pDataName = lProfileList[i] + " " + pQntyList[0];
                List<double> pDataVal = new List<double>();
                GetProfileDataFromName(pDataName, ref pDataVal);

                // Indexing [1] requires each profile to have at least two quantities, or it throws
                // ArgumentOutOfRangeException.
                pDataName = lProfileList[i] + " " + pQntyList[1];

                List<double> pDataValY = new List<double>();
                GetProfileDataFromName(pDataName, ref pDataValY);

                // The row count comes from the first quantity, so the second list must have at
                // least as many values.
                int pDataCount = pDataVal.Count;
                    
                // The file name keeps spaces and lowercases the profile name, so "Exh Valve" gives
                // forteprofile_exh valve.csv. This differs from the master profile header, which
                // strips spaces.
                string SetPath = string.Format("forteprofile_{0}.csv", lProfileList[i].ToLower());
                SetPath = GetICEFolderFilePath(SetPath);
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(SetPath))
                {
                    for (int idata = 0; idata < pDataCount; idata++)
                    {
                        file.WriteLine("{0},{1}", pDataVal[idata].ToString(), pDataValY[idata].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Writes the whole BC settings file through one StreamWriter opened at the path from
        /// getbcsettingFilePath, which overwrites any earlier file. The section writers append in
        /// the order called here, so reordering these calls reorders the sections in the file.
        /// </summary>
        internal static void saveBCSettingFile()
        {
            string SetPath = "";

            // write all properties to settings file
            // now update the filepath for settings and geometry regardless
            // NOTE: It might make sense to locate the path and write settings file only once
            //       the Y-part files are loaded.
            getbcsettingFilePath(ref SetPath);

            using (System.IO.StreamWriter file = new System.IO.StreamWriter(SetPath))
            {
                // The saved flag is set once the file is open for writing, before any section is
                // written.
                setbcFileSaved(true);

                DataContainerReference lContainer;
                DataReference lSetupRef;
                GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

                writeBasicsettings(file);

                writeInitializationValues(file);

                writeCombustionModel(file);

                writePollutantModel(file);

                writeBCSection(file);

                writePatchSection(file);
                
                // post planes
                writePostPlanes(file);

                writePostPlaneImageSection(file);

                writeSwirlPlaneDef(file);

                // monitors
                writeMonitorSection(file);

                // injection monitors
                writeDPMMonitorSection(file);

                // start writing injection section
                writeInjectionSection(file);

                // start writing  spark section 
                writeSparkSection(file);
                // species preservation
                writeBoundarySpeciesSection(file);


                writeSwirldata(file);

                // now write time step events
                writeTimeStepData(file);

                // Solution control comes last and writes save angles, equation events and adaptive
                // time stepping in that order.
                writeSolutionControlpData(file);
            }
        }

        /// <summary>
        /// When createBasicStPropertyfileLine yields no lines, the whole section is skipped,
        /// including the parameter string. Otherwise the lines are followed by two blank lines, the
        /// parameter string, and two more blank lines.
        /// </summary>
        internal static void writeBasicsettings(StreamWriter file)
        {
            // now write basic settings section
            List<string> oProprtyLine = new List<string>();
            createBasicStPropertyfileLine(ref oProprtyLine);

            if (oProprtyLine.Count <= 0)
            {
                return;
            }

            // now write basic settings section

            for (int i = 0; i < oProprtyLine.Count; i++)
            {
                file.WriteLine(oProprtyLine[i]);
            }

            file.WriteLine("");

            file.WriteLine("");
            string paremterString = "";
            getBasicSettingParameterList(ref paremterString);

            file.WriteLine(paremterString);
            file.WriteLine("");

            file.WriteLine("");
        }

        /// <summary>
        /// Skipped for solution type 2, the only type for which writeSwirlPlaneDef writes. Names
        /// from GetNSList(2) that contain any of the four fluid substrings are joined into one
        /// list.
        /// </summary>
        internal static void writeSwirldata( StreamWriter file )
        {
            if(getsolutionType() == 2)
            {
                return;
            }

            IList<string> entityList = GetNSList(2);
            string strNameList = "";

            for (int iE = 0; iE < entityList.Count; iE++)
            {
                
                if (entityList[iE].IndexOf("fluid-ch") >= 0 ||
                    entityList[iE].IndexOf("fluid-piston") >= 0 ||
                    entityList[iE].IndexOf("fluid-layer") >= 0 ||
                    entityList[iE].IndexOf("fluid-crevice") >= 0)
                {
                    // Each match gets two spaces before and one after. The entities fluid-ch,
                    // wall-a and fluid-piston give "  fluid-ch   fluid-piston ". When nothing
                    // matches, an empty swirl_data list is still written.
                    strNameList += "  " + entityList[iE] + " ";
                }
            }
            
            file.WriteLine("\n\n swirl_data \t\t( {0} )\n", strNameList);
        }

        /// <summary>
        /// Skipped for solution type 2. Each time-step profile point becomes an entry named after
        /// the first event that overlaps it, or a numbered user event when none does.
        /// </summary>
        internal static void writeTimeStepData( StreamWriter file)
        {
            if (getsolutionType() == 2)
            {
                return;
            }

            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

            IList<string> postPlaneList = new List<string>();

            Dictionary<string, List<double>> profileData = new Dictionary<string, List<double>>();
            IList<string> profileList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "Profiles");
            profileData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "ProfileData");

            Dictionary<string, List<double>> timeStepEvents = new Dictionary<string, List<double>>();

            timeStepEvents = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "TimeStepEvents");

            IList<double> plCA = new List<double>();
            IList<double> plVal = new List<double>();

            string plP = "TIMESTEP Angle";
            string plP2 = "TIMESTEP Size";

            // ProfileData must contain both TIMESTEP keys or the indexer throws. The size list
            // must be at least as long as the angle list.
            plCA = profileData[plP];
            plVal = profileData[plP2];

            string userPlot = "";

            int userIndexCount = 1;

            for (int i = 0; i < plCA.Count; i++)
            {
                string name = "";
                string nameIndex;

                //  now check for timesstep events that overlap with current profile piont
                foreach(string k in timeStepEvents.Keys)
                {
                    nameIndex = "";

                    // Events are tried in the dictionary's enumeration order, and the first one
                    // that getNameIndexfOverlappingEvent accepts names the point.
                    if (getNameIndexfOverlappingEvent(plCA[i], plVal[i], timeStepEvents[k], ref nameIndex))
                    {
                        name = k + nameIndex;
                        break;
                    }
                }

                // Only unmatched points consume a user number, so numbering runs 1, 2, 3 across
                // unmatched points even when matched points lie between them.
                if(string.IsNullOrEmpty(name))
                {
                    name = "user-event-" + userIndexCount;
                    userIndexCount++;
                }

                name = "dt-" + name + "-at-" + plCA[i].ToString("F2");

                // At angle 360 and size 0.25, with the first unmatched point, the entry is (360
                // (0.25 "dt-user-event-1-at-360.00")) followed by a space. The name uses two
                // decimals, while the angle itself is written with plain ToString.
                userPlot += string.Format("({0} ({1} \"{2}\")) ", plCA[i].ToString(), plVal[i].ToString(), name);
            }

            file.WriteLine("\n\n time_step_list \t\t( {0} )\n", userPlot);
        }

        internal static void writeSolutionControlpData(StreamWriter file)
        {
            writeSaveCaseDataAngles(file);

            writeEquationEvents(file);

            writeAdaptiveTS(file);
        }

        /// <summary>
        /// Runs only for solution type 3. SolutionControl keys containing "EQN|" describe
        /// equations, and each value holds at least two comma-separated tokens that become the
        /// entry's two numbers.
        /// </summary>
        internal static void writeEquationEvents(StreamWriter file)
        {
            if (getsolutionType() != 3)
            {
                return;
            }

            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

            var lsolutionControl = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "SolutionControl");
            var lSpeciesModelSettings = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "SpeciesModelSettings");

            string epmStr = "";

            foreach (string name in lsolutionControl.Keys)
            {
                if (name.Contains("EQN|"))
                {
                    // The equation kind is the segment after the first '|', so "EQN|Flow" gives
                    // "Flow". The value must split into two non-empty parts, or eqnInfo1[1]
                    // throws.
                    string[] properties = name.Split('|');

                    if (properties[1] == "Premix")
                    {
                        // The premixed form needs "C Equation" to be present and exactly "Yes";
                        // any other case writes the pair of g-eqn and g-var entries with the same
                        // two numbers.
                        if (lSpeciesModelSettings.ContainsKey("C Equation") && lSpeciesModelSettings["C Equation"] == "Yes")
                        {
                            string[] eqnInfo1 = lsolutionControl[name].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            epmStr += string.Format("(premixed {0} {1}) ", eqnInfo1[0], eqnInfo1[1]);
                        }
                        else
                        {
                            string[] eqnInfo1 = lsolutionControl[name].Split(new char[] { ','}, StringSplitOptions.RemoveEmptyEntries);
                            epmStr += string.Format("(premix-g-eqn {0} {1}) (premix-g-var {0} {1})", eqnInfo1[0], eqnInfo1[1]);
                        }
                    }
                    else
                    {
                        string[] eqnInfo1 = lsolutionControl[name].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        // Other kinds are lowercased, so key EQN|Flow with value "0,720" writes
                        // "(flow 0 720) ".
                        epmStr += string.Format("({0} {1} {2}) ", properties[1].ToLower(), eqnInfo1[0], eqnInfo1[1]);
                    }
                }
            }

            file.WriteLine("\n\n equation_events \t\t( {0} )\n", epmStr);
        }
        
        /// <summary>
        /// Skipped for solution type 2. SolutionControl must contain "SaveAngles", or the indexer
        /// throws.
        /// </summary>
        internal static void writeSaveCaseDataAngles(StreamWriter file)
        {
            if(getsolutionType() == 2)
            {
                return;
            }
            
            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

            var lsolutionControl = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "SolutionControl");

            string saveAng = lsolutionControl["SaveAngles"];

            string[] tokens;

            // Entries are split on ';' first, falling back to ',' when there is no ';'; each
            // entry's crank angle is the part before the first '|'.
            tokens = saveAng.Split(new char[] { ';', '\t' }, StringSplitOptions.RemoveEmptyEntries);

            // A string with no ';' is split again on commas and tabs, so "30,60" gives two
            // entries, while "30|a;60|b" keeps its ';' split.
            if(tokens.Length == 0 || saveAng.IndexOf(';') < 0)
            {
                tokens = saveAng.Split(new char[] { ',', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            }

            string anString = "";

            // now get just crank angles from message
            for (int i = 0; i < tokens.Length; i++)
            {
                if (!string.IsNullOrEmpty(tokens[i]))
                {
                    string[] subTokens = tokens[i].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                    // An entry whose leading part makes ConvertToDblICE throw, or an entry made
                    // only of '|' so that subTokens is empty, is dropped without stopping the
                    // rest. Kept values go through double.ToString, so "30.0" is written as "30".
                    try
                    {
                        double val = ConvertToDblICE(subTokens[0]);

                        anString = anString + val.ToString() + " ";
                    }
                    catch
                    {
                    }
                }
            }

            // Trim removes the trailing space left after the last angle. For "30|a;60|b" the list
            // written is "30 60".
            anString = anString.Trim();

            file.WriteLine("\n\n save_data_angles \t\t( {0} )\n", anString);
        }
        /// <summary>
        /// Skipped for solution type 2. "AdaptiveTSEnabled" must exist, and only the exact value
        /// "Yes" enables adaptive stepping. In that case the four step keys must also exist, and
        /// their text is inserted verbatim.
        /// </summary>
        internal static void writeAdaptiveTS(StreamWriter file)
        {
            if (getsolutionType() == 2)
            {
                return;
            }

            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

            var lsolutionControl = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "SolutionControl");

            // now lets read adaptive properties and write scheme file

            string adaptive = "";

            if (lsolutionControl["AdaptiveTSEnabled"] == "Yes")
            {
                adaptive = string.Format("\n\n ice-adaptive-time-step ( (enabled? #t) (max-ca-step-size {0}) (min-ca-step-size {1}) (increase-ts-stabilize-ca {2})  (decrease-ts-stabilize-ca {3}) ) \n",
                    lsolutionControl["maxCAStepSize"],
                    lsolutionControl["minCAStepSize"],
                    lsolutionControl["TSIncThreshold"],
                    lsolutionControl["TSDecThreshold"]);
            }
            else
            {
                adaptive = "\n\n ice-adaptive-time-step ( (enabled? #f) ) \n";
            }

            file.WriteLine(adaptive);
        }

        /// <summary>
        /// Category 1 gives inlet and outlet lines and category 2 gives wall lines. Each list is
        /// written only when createBCPropertyLine returns entries, so an empty category leaves no
        /// header in the file.
        /// </summary>
        internal static void writeBCSection( StreamWriter file )
        {
            // write boundary conditions in inlet outlet and wall section

            // 1. inlet/outlet section
            List<string> oProprtyLine = new List<string>();
            createBCPropertyLine(1, ref oProprtyLine);

            if (oProprtyLine.Count > 0)
            {
                file.WriteLine("");

                file.WriteLine("");

                file.WriteLine("\ninlet_outlet_bc_list     \t(");

                for (int i = 0; i < oProprtyLine.Count; i++)
                {
                    file.WriteLine(oProprtyLine[i]);
                }
                file.WriteLine("\t\t\t)");
            }

            // 2. wall section
            oProprtyLine.Clear();
            createBCPropertyLine(2, ref oProprtyLine);

            if (oProprtyLine.Count > 0)
            {
                file.WriteLine("");

                file.WriteLine("");

                file.WriteLine("\nwall_bc_list     \t(");

                for (int i = 0; i < oProprtyLine.Count; i++)
                {
                    file.WriteLine(oProprtyLine[i]);
                }
                file.WriteLine("\t\t\t)");
            }
        }

        /// <summary>
        /// Unlike the other sections, the patching_values block is always written, even when
        /// createPatchPropertyLine returns no lines.
        /// </summary>
        internal static void writePatchSection( StreamWriter file)
        {
            // patching conditions in patching_values section 

            file.WriteLine("");

            file.WriteLine("");

            file.WriteLine("\npatching_values\t\t(");

            List<string> oProprtyLine = new List<string>();
            createPatchPropertyLine(ref oProprtyLine);

            for (int i = 0; i < oProprtyLine.Count; i++)
            {
                file.WriteLine(oProprtyLine[i]);
            }
            file.WriteLine("\t\t\t)\n\t\t");
        }
        /// <summary>
        /// The post_planes block is written only when GetPostPlaneListstring returns at least one
        /// entry.
        /// </summary>
        internal static void writePostPlanes( StreamWriter file )
        {
            IList<string> postPlaneList = GetPostPlaneListstring();

            if (postPlaneList.Count > 0)
            {
                file.WriteLine("");

                file.WriteLine("");

                file.WriteLine("\npost_planes\t\t(");

                for (int i = 0; i < postPlaneList.Count; i++)
                {
                    file.WriteLine(postPlaneList[i]);
                }
                file.WriteLine("\t\t\t)\n\t\t");
            }

            // NOTE: If nothing is typed in, then pos_planes section is completely empty. it won't write
            //       (post_planes ""). This means it will pickup the default values at solver stage.
        }

        /// <summary>
        /// Runs only for solution type 2, the same type that writeSwirldata skips, so a file holds
        /// at most one of the two swirl sections.
        /// </summary>
        internal static void writeSwirlPlaneDef( StreamWriter file)
        {
            if (getsolutionType() != 2)
            {
                return;
            }

            IList<string> SwirlPlaneList = GetSwirlPlaneListstring();

            if (SwirlPlaneList.Count > 0)
            {
                file.WriteLine("");

                file.WriteLine("");

                file.WriteLine("\nswirl_def\t\t(");

                for (int i = 0; i < SwirlPlaneList.Count; i++)
                {
                    file.WriteLine(SwirlPlaneList[i]);
                }
                file.WriteLine("\t\t\t)\n\t\t");
            }

        }
        /// <summary>
        /// The block is written only when createPostPlaneImagePropertyLine produces lines.
        /// </summary>
        internal static void writePostPlaneImageSection(StreamWriter file)
        {
            List<string> oProprtyLine = new List<string>();
            createPostPlaneImagePropertyLine(ref oProprtyLine);

            if (oProprtyLine.Count > 0)
            {
                file.WriteLine("");

                file.WriteLine("");

                file.WriteLine("\npost_plane_images\t\t(");

                for (int i = 0; i < oProprtyLine.Count; i++)
                {
                    file.WriteLine(oProprtyLine[i]);
                }
                file.WriteLine("\t\t\t)\n\t\t");
            }

        }

        /// <summary>
        /// Runs only for solution type 3. It reads the same MonitorSettings as writeMonitorSection
        /// but keeps only the entries whose description parses to "DPM Monitor", which
        /// writeMonitorSection skips.
        /// </summary>
        internal static void writeDPMMonitorSection(StreamWriter file)
        {
            if (getsolutionType() != 3)
            {
                return;
            }
            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

            IDictionary<string, string> userDef = new Dictionary<string, string>();
            userDef = (IDictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "MonitorSettings");
            // The header and closing lines depend only on MonitorSettings being non-empty. If no
            // entry is a DPM monitor, an empty injection_monitor_def block is still written.
            if (userDef.Count <= 0)
            {
                return;
            }

            file.WriteLine("");

            file.WriteLine("");


            file.WriteLine("\ninjection_monitor_def\t\t(");

            string dispStr, fateName, injName, quantity, usrPlot;

            foreach (string currVal in userDef.Keys)
            {
                dispStr = "";
                injName = "";
                fateName = "";
                quantity = "";
                splitDPMMonitorDesciption(userDef[currVal], ref dispStr, ref fateName, ref quantity, ref injName);

                if (dispStr == "DPM Monitor")
                {
                    // start appending the properties
                    // (name #{}) ( injections (#{})) ( fate #{}) (quantity #{}) plot-file? (#{}))
                    string temp = "\t\t\t(  (name \"{0}\") (injection {1}) (fate \"{2}\") (quantity \"{3}\" ))";
                    // A DPM monitor "m1" with injection inj-1, fate "escape" and quantity "mass"
                    // writes the line (  (name "m1") (injection inj-1) (fate "escape") (quantity
                    // "mass" )). The injection name is left unquoted.
                    usrPlot = string.Format(temp, currVal, injName, fateName, quantity );

                    file.WriteLine(usrPlot);
                }
            }

            file.WriteLine("\t\t\t)\n\t\t");
        }

        /// <summary>
        /// Runs for every solution type. Each non-DPM monitor becomes one line listing its quoted
        /// name, its lowercased display type, an optional plot type, an optional mapped quantity
        /// name, and then either the point description or, for Probe monitors, the entity name.
        /// </summary>
        internal static void writeMonitorSection(StreamWriter file)
        {
            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

            IDictionary<string, string> userDef = new Dictionary<string, string>();
            userDef = (IDictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "MonitorSettings");

            // An empty MonitorSettings skips the section. A non-empty one made only of DPM
            // monitors still writes an empty monitor_def block.
            if (userDef.Count <= 0)
            {
                return;
            }

            file.WriteLine("");

            file.WriteLine("");

            file.WriteLine("\nmonitor_def\t\t(");

            string dispStr, plotType, quantity, pointDesStr, xyPlUsrplt, usrPlot, entityName;

            foreach (string currVal in userDef.Keys)
            {
                dispStr = "";
                plotType = "";
                quantity = "";
                pointDesStr = "";
                entityName = "";
                usrPlot = "\t\t\t(  ";
                splitMonitorDesciption(userDef[currVal], ref dispStr, ref plotType, ref entityName, ref quantity, ref pointDesStr);

                if (dispStr == "DPM Monitor")
                {
                    continue;
                }

                usrPlot = usrPlot + "\"" + currVal +"\" ";

                usrPlot = usrPlot + "\"" +  dispStr.ToLower() +"\" ";

                if (plotType != "")
                {
                    string plotName = plotType;
                    usrPlot = usrPlot + "\"" + plotName + "\" ";
                }

                if (quantity != "")
                {
                    // The quantity is written under the name returned by GetQaunityWriteName, not
                    // its stored text.
                    string qtName = GetQaunityWriteName(quantity);
                    usrPlot = usrPlot + "\"" + qtName + "\" ";
                }

                // A Probe monitor "m1" on entity fluid-ch with no plot type or quantity writes (
                // "m1" "probe"  (   fluid-ch  )). Every other display type uses pointDesStr
                // instead.
                if (dispStr != "Probe")
                {
                    usrPlot = usrPlot + " (   " + pointDesStr + "  ))";
                }
                else
                {
                    usrPlot = usrPlot + " (   " + entityName + "  ))";
                }

                file.WriteLine(usrPlot);
            }
            
            file.WriteLine("\t\t\t)\n\t\t");
        }

        /// <summary>
        /// Runs only for solution type 3 when the engine type is not "CI Engine". It writes two
        /// blocks. The first is ice-spark-list, with one numbered line per spark. The second is
        /// spark_parameter_list, listing only the parameters marked as checked.
        /// </summary>
        internal static void writeSparkSection(StreamWriter file)
        {
            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);


            // --------------------------------writing spark-------------------------------------------#

            // No need to write spark for cold flow model or diesel model

            if (getsolutionType() != 3)
            {
                return;
            }

            IDictionary<string, string> spkModelSettings = new Dictionary<string, string>();
            spkModelSettings = (IDictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "SpeciesModelSettings");

            // SpeciesModelSettings must contain "Engine Type", or the indexer throws.
            if (spkModelSettings["Engine Type"] == "CI Engine")
            {
                return;
            }

            IDictionary<string, string> userDef = new Dictionary<string, string>();
            userDef = (IDictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "Sparks");

            if (userDef.Count <= 0)
            {
                return;
            }

            file.WriteLine("");

            file.WriteLine("");

            file.WriteLine("\nice-spark-list\t\t(");
            // Sparks are numbered from 1 in the dictionary's enumeration order.
            int iCount = 1;

            UtilityClass uClass = new UtilityClass();
            // here the parameter name is the property name, value is the property value
            
            foreach(string currVal in userDef.Keys)
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                // Each spark's value is a property string that UtilityClass turns into name and
                // value pairs. The format call below needs every property it names, while
                // "Transition Radius" is needed only when the transition radius is fixed.
                uClass.createPropertyDictionaryFromString(userDef[currVal], ref properties);

                
                string fixStr = "";

                if (properties.ContainsKey("Fixed Transition Radius") && properties["Fixed Transition Radius"] == "Yes")
                {
                    fixStr = string.Format(" (fix-rtrans? #t) (radius-final {0}) ", properties["Transition Radius"]);
                }
                else
                {
                    fixStr = " (fix-rtrans? #f) ";
                }

                string cSparkStr = string.Format("\t\t\t((no {0}) (name \"{1}\") (start-ca {2})  (x-loc {3}) (y-loc {4}) (z-loc {5})  (radius {6}){7}(r150-energy {8}) (duration {9}) (flame-speed-model \"{10}\"))",
                    iCount, currVal, properties["Start Crank Angle"], properties["X-Center"],
                    properties["Y-Center"], properties["Z-Center"], properties["Initial Radius"],
                    fixStr, properties["Energy"], properties["Duration"], properties["Flame Speed Model"]
                );

                file.WriteLine(cSparkStr);
                
                ++iCount;
            }

            file.WriteLine("\t\t\t)\n\t\t");

            // now lets write the para meter list
            // spark_parameter_list ( ("spark id" (Div Ratio 10.0) (EKI 1.2)) (otherspark (Div Ratio 10.0)))

            Dictionary<string, string> lSparkMap = new Dictionary<string, string>();
            getSparkWriteNameMap(ref lSparkMap);
            string paramString = "";

            foreach (string currVal in userDef.Keys)
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                uClass.createPropertyDictionaryFromString(userDef[currVal], ref properties);
                string totalPrmStr = "";
                int nCount = 0;

                foreach(string s in properties.Keys)
                {
                    if(s.Contains("Parameter"))
                    {
                        // A key such as "Energy|Parameter" names its base property before the '|'.
                        // With "Energy" set to "50" and the flag set to "Checked", the entry
                        // written is "(r150-energy 50) ".
                        string[] tokens = s.Split('|');

                        // The base name must also be a key of lSparkMap, or the lookup throws
                        // KeyNotFoundException.
                        if(properties.ContainsKey(tokens[0]) && properties[s] == "Checked")
                        {
                            totalPrmStr += string.Format("({0} {1}) ", lSparkMap[tokens[0]], properties[tokens[0]]);
                            nCount++;
                        }
                    }
                }

                // Sparks with no checked parameters are left out. When none qualify, an empty
                // spark_parameter_list is still written.
                if (nCount > 0)
                {
                    paramString += string.Format("(\"{0}\" {1})", currVal, totalPrmStr);
                }

            }

            file.WriteLine("");

            file.WriteLine("");

            file.WriteLine("\nspark_parameter_list \t\t({0})\n\t\t", paramString);
        }

        /// <summary>
        /// Clears the map, then fills it with ten entries that turn the spark property names used
        /// in the stored settings into the names written to the settings file.
        /// </summary>
        internal static void getSparkWriteNameMap(ref Dictionary<string, string> lSparkMap)
        {
            lSparkMap.Clear();
            lSparkMap["X-Center"] = "x-loc";
            lSparkMap["Y-Center"] = "y-loc";
            lSparkMap["Z-Center"] = "z-loc";
            lSparkMap["Initial Radius"] = "radius";
            lSparkMap["Fixed Transition Radius"] = "fix-rtrans";
            lSparkMap["Transition Radius"] = "radius-final";
            lSparkMap["Start Crank Angle"] = "start-ca";
            lSparkMap["Duration"] = "duration";
            lSparkMap["Energy"] = "r150-energy";
            lSparkMap["Flame Speed Model"] = "flame-speed-model";
        }

        /// <summary>
        /// Writes one "( name value)" pair per InitSettings entry, renamed through
        /// getPatchQauntityNames when a mapping exists and kept as is otherwise. The section is
        /// skipped when InitSettings is empty.
        /// </summary>
        internal static void writeInitializationValues(StreamWriter file)
        {
            DataContainerReference lContainer;
            DataReference lSetupRef;
            GetICESetupDataRefAndDataContainerRef(out lContainer, out lSetupRef);

            var InitSettings = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(lSetupRef, "InitSettings");

            Dictionary<string, string> qaunityMap = new Dictionary<string, string>();

            getPatchQauntityNames(ref qaunityMap);

            if (InitSettings.Count <= 0)
            {
                return;
            }

            string initializationValueStr = "\n\nice-initialization-values ( ";
            string oName;
            foreach (string s in InitSettings.Keys)
            {
                oName = s;
                if (qaunityMap.ContainsKey(s))
                {
                    oName = qaunityMap[s];
                }
                // An entry whose key is in the map uses the mapped name with its stored value. A
                // key without a mapping is written under its own text.
                initializationValueStr += string.Format("( {0} {1})", oName, InitSettings[s]);
            }

            initializationValueStr += " )\n\n";

            file.WriteLine(initializationValueStr);
        }
    }
}
