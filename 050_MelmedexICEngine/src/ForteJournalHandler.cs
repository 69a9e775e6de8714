/*
 * Builds a text journal of path-based solver commands (load mesh, boundaries, mesh controls,
 * material points, spray, spark, simulation controls, save) from the stored ICE setup and the
 * mesh's patch names, plus a small report-settings text file. WriteForteXML and
 * WriteForteXMLSector open the journal and call the section writers in a fixed order, all sharing
 * one StreamWriter. Most writers fetch setup properties through GetEntityPropertyQuery, split
 * "key=value;" strings with UtilityClass.createPropertyDictionaryFromString, pick patches by
 * substring tests on the names from ICUtility.GetNSListDM, and scale metre values to cm with
 * _ForteUnitConverter. The boundary writers remove each key they handle from the boundary
 * dictionary, so only the leftover keys become generic walls.
 */
using Standard = Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using System;
using System.IO;
using Melmedex.ICEngine.GUI;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Melmedex.ICEngine
{
    /// <summary>
    /// All members are static. The section writers that take a StreamWriter only append lines to
    /// it; opening, flushing and closing stay with the caller's using block.
    /// </summary>
    public class ForteJournalHandler
    {
        /// <summary>
        /// Internal, static and not readonly, so assigning it changes every later conversion that
        /// reads it. The min_lift value and the spark point-depth coordinates multiply by a literal
        /// 100 instead, so they would not follow such a change.
        /// </summary>
        internal static double _ForteUnitConverter = 100; //this is the factor to convert m to cm while writing forte journal file.

        /// <summary>
        /// Full-cylinder entry point. The order of sections is the replay order: mesh load, valve
        /// lift profiles, mesh controls, boundaries chosen by solution type, port material points,
        /// spray, spark, crank-angle controls, then the optional extra replay and save_as, which
        /// comes last so everything written before it is part of the saved project.
        /// </summary>
        internal static void WriteForteXML(DataReference iceSetutupRef)
        {
            // The StreamWriter(path) constructor creates or overwrites the file, so each call
            // replaces the previous journal. The using block disposes the writer, which flushes
            // whatever lines were already written even if a section writer throws partway through.
            string forteJournalFilePath = ICUtility.GetICEFolderFilePath("ForteJournalICE.ftrpl");
            using (StreamWriter file = new StreamWriter(forteJournalFilePath))
            {

                string fluentMesh = ICUtility.GetICEFolderFilePath("ice-surface-mesh.msh");
                // The surface mesh is loaded with units="m", while every later coordinate and
                // length in this journal carries an explicit cm, mm or degrees label, so the two
                // systems are not mixed silently.
                file.WriteLine(@"load_fluent file=""{0}"" overwrite=""true"" invert_normals=""false"" path=""/project/geometry"" units=""m""", fluentMesh);

                // Profiles are written before the boundaries because the valve walls in WriteBCXML
                // name a lift_profile id. With this order the add_profile commands come earlier in
                // the replay.
                WriteProfileXML(file);
                WriteMeshControlXML1(file, iceSetutupRef);
                // getCombustionSolutionType picks the boundary writer: 1 gives the sector
                // auto-mesh boundaries, 3 gives the closed-valve boundaries with no valve walls,
                // inlets or outlets, and any other value gives the full boundary set. The value is
                // read twice, once for each test.
                if (ICUtility.getCombustionSolutionType() == 1)
                {
                    WriteBCXMLSectorAutoMesh(file, iceSetutupRef);
                }
                else if (ICUtility.getCombustionSolutionType() == 3)
                {
                    WriteBCXMLIVCtoEVO(file, iceSetutupRef);
                }
                else
                {
                    WriteBCXML(file, iceSetutupRef);
                }
                WriteInitXML(file, iceSetutupRef);
                // An empty reference frame makes the spray and spark writers fall back to "Global
                // Origin", so positions here are absolute, unlike the sector journal.
                WriteSparyJournal(file, iceSetutupRef, "");
                WriteSparkJournal(file, iceSetutupRef, "");
                BasicSettings(file);
                WriteForteSave(file);
            }
        }

        /// <summary>
        /// Writes ice-setup-settings.txt through OtherSetupSettings, replacing any existing file.
        /// It is separate from the journal and can be called on its own.
        /// </summary>
        internal static void WriteReportSettings(DataReference iceSetutupRef)
        {
            string forteJournalFilePath = ICUtility.GetICEFolderFilePath("ice-setup-settings.txt");
            using (StreamWriter file = new StreamWriter(forteJournalFilePath))
            {
                OtherSetupSettings(file);
            }
        }

        internal static string GetParameterValueFromName(string lName, XElement iElement)
        {
            string vlaueString = "";

            // Only direct children are visited here. A child named "parameter" is tested, and any
            // other child is searched recursively, so the order of the document decides which of
            // several matches wins.
            foreach (XElement current in iElement.Elements())
            {
                if (current.Name.LocalName == "parameter")
                {
                    string parameterName = "";
                    string parameterValue = "";
                    foreach (XAttribute attrib in current.Attributes())
                    {
                        // XAttribute.Name is an XName, and the string literal converts to an XName
                        // with no namespace, so only un-prefixed attributes called exactly "name"
                        // or "value" are read.
                        if (attrib.Name == "name")
                        {
                            parameterName = attrib.Value;
                        }
                        else if (attrib.Name == "value")
                        {
                            parameterValue = attrib.Value;
                        }
                    }

                    // The comparison is ordinal and case-sensitive. A matching parameter that has
                    // no value attribute still stops the loop at this level and yields "".
                    if (parameterName == lName)
                    {
                        vlaueString = parameterValue;
                        break;
                    }
                }
                else
                {
                    vlaueString = GetParameterValueFromName(lName, current);
                    if (vlaueString != "")
                        break;
                }

            }
            return vlaueString;
        }
        /// <summary>
        /// Sector-mesh entry point. It loads a prebuilt .fmsh mesh in cm and, instead of the
        /// separate profile, mesh-control and init sections, writes only the piston settings. It
        /// then places spray and spark positions in a reference frame raised by piston depth plus
        /// stroke before writing the crank-angle controls and saving.
        /// </summary>
        internal static void WriteForteXMLSector(DataReference iceSetutupRef)
        {

            string forteJournalFilePath = ICUtility.GetICEFolderFilePath("ForteJournalICE.ftrpl");
            using (StreamWriter file = new StreamWriter(forteJournalFilePath))
            {

                // Resolves the project folder from the ICE folder: for a path like P/ice/temp,
                // FileInfo.Directory is P/ice, its Parent is P, and the mesh and save files go in
                // P/Forte. The "temp" entry is only used to get a file path inside the ICE folder.
                string tempFolderPath = ICUtility.GetICEFolderFilePath("temp");
                FileInfo fileInfoObj = new FileInfo(tempFolderPath);
                DirectoryInfo ProjectLocation = fileInfoObj.Directory.Parent;
                string ForteFolderPath = Path.Combine(ProjectLocation.FullName, "Forte");


                string fluentMesh = Path.Combine(ForteFolderPath, "smg--out.fmsh");
                // This mesh is loaded with units="cm" and isAMG="false", so the piston parameters
                // written next already use cm values.
                file.WriteLine(@"load_fmsh file=""{0}"" isAMG=""false"" overwrite=""true""   path=""/project/geometry"" units=""cm""", fluentMesh);
                WriteBCXMLSector(file, iceSetutupRef);



                // XElement.Load reads the whole file and throws if smg-input.xml is absent or not
                // well-formed XML. The journal file is already open at that point, so whatever was
                // written before stays in it.
                string pathTheSmgXml = ICUtility.GetICEFolderFilePath("smg-input.xml");
                XElement doc = XElement.Load(pathTheSmgXml);
                string stringValue = "";

                // The frame height is the sum of the two optional parameters; a missing one counts
                // as 0. With "piston depth" 0.5 and "stroke" 9 the depth is 9.5. Both are parsed
                // with the invariant culture, so a comma decimal separator throws a
                // FormatException.
                double depth = 0;
                stringValue = GetParameterValueFromName("piston depth", doc);
                if (stringValue != "")
                {
                    depth = double.Parse(stringValue, System.Globalization.CultureInfo.InvariantCulture);
                }

                stringValue = GetParameterValueFromName("stroke", doc);
                if (stringValue != "")
                {
                    depth += double.Parse(stringValue, System.Globalization.CultureInfo.InvariantCulture);
                }

                file.WriteLine(@"add_reference_frame id=""ICE Reference Plane"" path=""/project/geometry/reference_frames""");
                // The height goes in as the Z translation with three decimals and a cm label. With
                // the example above, the value becomes "0.0 cm,0.0 cm,9.500 cm".
                file.WriteLine(@"set_point csys=""Cartesian"" parameter=""translate"" path=""/project/geometry/reference_frames/reference_frame:ice_reference_plane"" ref=""Global Origin""  value=""0.0 cm,0.0 cm,{0} cm""", depth.ToString("F3", System.Globalization.CultureInfo.InvariantCulture));
                // Passing the new frame's id makes the nozzle and spark coordinates relative to
                // the raised plane rather than to the global origin.
                WriteSparyJournal(file, iceSetutupRef, "ICE Reference Plane");
                WriteSparkJournal(file, iceSetutupRef, "ICE Reference Plane");
                BasicSettings(file);

                WriteForteSave(file);
            }
        }

        /// <summary>
        /// Writes the full-cylinder boundaries in this order: the slider-crank piston, one moving
        /// wall per valve, numbered inlets and outlets, symmetry, and then one wall for every
        /// boundary key still left over. Each handled key is removed from the boundary dictionary
        /// first, so the final loop turns only the remaining keys (liner, head, ports and any
        /// others) into static walls.
        /// </summary>
        internal static void WriteBCXML(StreamWriter file, DataReference iceSetutupRef)
        {

            double stroke = 0;
            double crankLength = 0;
            double pistPinOff = 0;
            double minLift = 0;
            List<double> axis = new List<double>();
            // GetCylAxis must fill at least three components; axis[0..2] are read below without a
            // length check.
            ICUtility.GetCylAxis(ref axis);
            string tempString = "";

            // tempString is reused for all four lookups and trimmed before conversion.
            // crank_radius goes into the variable named stroke and is doubled when it is written
            // out.
            ICUtility.GetValueFromDysettingFile("crank_radius", ref tempString);
            stroke = ICUtility.ConvertToDblICE(tempString.Trim());

            ICUtility.GetValueFromDysettingFile("connecting_rod_length", ref tempString);
            crankLength = ICUtility.ConvertToDblICE(tempString.Trim());

            ICUtility.GetValueFromDysettingFile("piston_pin_offset", ref tempString);
            pistPinOff = ICUtility.ConvertToDblICE(tempString.Trim());

            ICUtility.GetValueFromDysettingFile("min_valve_lift", ref tempString);
            minLift = ICUtility.ConvertToDblICE(tempString.Trim());

            UtilityClass utilityClassObj = new UtilityClass();

            Dictionary<string, string> grouedBCDictCurr = new Dictionary<string, string>();

            // The property is expected to be a dictionary from boundary name to a "key=value;"
            // string. The keys "piston" and each normalised valve name are indexed directly below,
            // so a missing one throws KeyNotFoundException.
            grouedBCDictCurr = Standard.GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsCommandContext, iceSetutupRef, "BoundaryConditionsForte") as Dictionary<string, string>;

            Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();

            List<string> patchListToDivide = new List<string>();
            // One patch-name list serves every selection below. All selection rules are plain,
            // case-sensitive substring tests on these names.
            patchListToDivide = ICUtility.GetNSListDM(1, null);

            string patchliststring = "";
            for (int i = 0; i < patchListToDivide.Count(); i++)
            {
                // Contains("piston") also matches any name that merely includes the word. Each hit
                // is appended after a comma, so the list starts with one: patches "piston-top" and
                // "crevice1" give ",piston-top,crevice1".
                if (patchListToDivide[i].Contains("piston") || patchListToDivide[i].Contains("crevice"))
                {

                    patchliststring = patchliststring + "," + patchListToDivide[i];
                }
            }

            file.WriteLine(@"add_wall id=""piston"" path=""/project/boundaries""");
            file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/wall:piston"" selection=""{0}""", patchliststring);
            file.WriteLine(@"set parameter=""slip_condition"" path=""/project/boundaries/wall:piston"" value=""Law of the Wall""");
            file.WriteLine(@"set parameter=""wall_motion"" path=""/project/boundaries/wall:piston"" value=""true""");
            file.WriteLine(@"set parameter=""motion_type"" path=""/project/boundaries/wall:piston"" value=""Slider Crank""");
            // Stroke is twice the crank radius, in cm: a crank_radius of 0.045 m gives 2 × 0.045 ×
            // 100 = 9. The lengths use ToString() with the current culture, unlike the axis
            // components below.
            file.WriteLine(@"set parameter=""stroke"" path=""/project/boundaries/wall:piston"" units=""cm"" value=""{0}""", (2 * stroke * _ForteUnitConverter).ToString());
            file.WriteLine(@"set parameter=""connecting_rod"" path=""/project/boundaries/wall:piston"" units=""cm"" value=""{0}""", (crankLength * _ForteUnitConverter).ToString());
            file.WriteLine(@"set parameter=""pstoffset"" path=""/project/boundaries/wall:piston"" units=""cm"" value=""{0}""", (pistPinOff * _ForteUnitConverter).ToString());


            // The cylinder axis is written with three decimals in the invariant culture and
            // labelled cm, as the piston motion direction.
            string axisx = axis[0].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
            string axisy = axis[1].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
            string axisz = axis[2].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);

            file.WriteLine(@"set_vector csys=""Cartesian"" parameter=""direction"" path=""/project/boundaries/wall:piston"" ref=""Global Origin"" value=""{0} cm,{1} cm,{2} cm""", axisx, axisy, axisz);
            propertyDictionary.Clear();
            // The piston entry is parsed and then removed, so the leftover-wall loop at the end
            // never writes a second "piston" wall.
            utilityClassObj.createPropertyDictionaryFromString(grouedBCDictCurr["piston"], ref propertyDictionary, ';', '=');
            grouedBCDictCurr.Remove("piston");

            Dictionary<string, List<double>> valveAxes = new Dictionary<string, List<double>>();
            Dictionary<string, string> valveProfiles = new Dictionary<string, string>();
            // Both dictionaries are filled by the same call. For each key in valveAxes,
            // valveProfiles must hold the same key, because it is indexed directly when the lift
            // profile is written.
            ICUtility.getValveAxes(ref valveAxes, ref valveProfiles);

            foreach (string valveName in valveAxes.Keys)
            {
                // Valve names are lower-cased and stripped of double quotes: "\"InValve1\""
                // becomes invalve1. This normalised name is the wall id, the patch-name prefix and
                // the boundary-dictionary key.
                string forteValveName = valveName.ToLower();
                forteValveName = forteValveName.Replace("\"", "");
                // The moving valve wall covers three patches named from the prefix, for example
                // invalve1-ib,invalve1-stem,invalve1-ch.
                string locationValveList = string.Format("{0}-ib,{0}-stem,{0}-ch", forteValveName);
                // The stored valve axis is negated component by component, so (0,0,1) is written
                // as the direction (-0,-0,-1) in the invariant culture.
                double[] invertedValveAxis = new double[3]{
                    valveAxes[valveName][0]*-1,
                    valveAxes[valveName][1]*-1,
                    valveAxes[valveName][2]*-1};

                file.WriteLine(@"add_wall id=""{0}"" path=""/project/boundaries""", forteValveName);
                file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/wall:{1}"" selection=""{0}""", locationValveList, forteValveName);
                file.WriteLine(@"set parameter=""slip_condition"" path=""/project/boundaries/wall:{0}"" value=""Law of the Wall""", forteValveName);
                file.WriteLine(@"set parameter=""wall_motion"" path=""/project/boundaries/wall:{0}"" value=""true""", forteValveName);
                file.WriteLine(@"set parameter=""motion_type"" path=""/project/boundaries/wall:{0}"" value=""Offset Table""", forteValveName);
                file.WriteLine(@"set parameter=""motion_type"" path=""/project/boundaries/wall:{0}"" value=""Offset Table""", forteValveName);
                file.WriteLine(@"set_vector csys=""Cartesian"" parameter=""direction"" path=""/project/boundaries/wall:{0}"" ref=""Global Origin"" value=""{1} cm,{2} cm,{3} cm""", forteValveName, invertedValveAxis[0].ToString(System.Globalization.CultureInfo.InvariantCulture), invertedValveAxis[1].ToString(System.Globalization.CultureInfo.InvariantCulture), invertedValveAxis[2].ToString(System.Globalization.CultureInfo.InvariantCulture));
                file.WriteLine(@"set parameter=""movement_type"" path=""/project/boundaries/wall:{0}"" value=""Valve""", forteValveName);
                // The seat location reuses the -ib patch together with -seat and -port, so the
                // same head patch appears in both the moving selection and the seat selection.
                string locationSeatList = string.Format("{0}-seat,{0}-port,{0}-ib", forteValveName);
                file.WriteLine(@"add parameter=""valve_seat_location"" path=""/project/boundaries/wall:{0}"" selection=""{1}""", forteValveName, locationSeatList);
                // The profile name is normalised the same way WriteProfileXML builds its
                // add_profile ids (lower case, quotes removed), so both resolve to the same id
                // when they start from the same name.
                file.WriteLine(@"set parameter=""lift_profile"" path=""/project/boundaries/wall:{0}"" value=""{1}""", forteValveName, valveProfiles[valveName].ToLower().Replace("\"", ""));
                // The min_valve_lift setting is converted to cm with a literal 100 and reduced by
                // 0.001: 0.0005 m gives 0.05 − 0.001 = 0.049 cm. The double is formatted with the
                // current culture.
                file.WriteLine(@"set parameter=""min_lift"" path=""/project/boundaries/wall:{0}"" units=""cm"" unitsclass=""RDUnitsDistance"" value=""{1}""", forteValveName, minLift * 100 - 0.001); //this 0.001cm is significant
                file.WriteLine(@"set parameter=""cells_in_gap"" path=""/project/boundaries/wall:{0}"" value=""2""", forteValveName);

                propertyDictionary.Clear();
                // Removing the valve key here keeps the final leftover loop from writing the valve
                // again as a static wall.
                utilityClassObj.createPropertyDictionaryFromString(grouedBCDictCurr[forteValveName], ref propertyDictionary, ';', '=');
                grouedBCDictCurr.Remove(forteValveName);
            }

            // Every patch whose name contains "inlet" becomes its own inlet boundary. The first
            // keeps the plain id and later ones get a counter: patches "inlet-a" and "inlet-b"
            // give ids inlet and inlet1. The dictionary's inlet entry is only used as the trigger
            // and is not parsed.
            if (grouedBCDictCurr.ContainsKey("inlet"))
            {
                string key = "inlet";
                int count = 0;
                for (int i = 0; i < patchListToDivide.Count(); i++)
                {
                    if (patchListToDivide[i].Contains(key))
                    {
                        string fposKey = key;
                        if (count > 0)
                        {
                            fposKey = fposKey + count;
                        }

                        file.WriteLine(@"add_inlet id=""{0}"" path=""/project/boundaries""", fposKey);
                        file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/inlet:{0}"" selection=""{1}""", fposKey, patchListToDivide[i]);
                        count++;
                    }
                }
                grouedBCDictCurr.Remove(key);
            }

            // Same numbering as the inlets: outlet, outlet1, outlet2 and so on, one for each patch
            // name containing "outlet".
            if (grouedBCDictCurr.ContainsKey("outlet"))
            {

                string key = "outlet";
                int count = 0;
                for (int i = 0; i < patchListToDivide.Count(); i++)
                {
                    if (patchListToDivide[i].Contains(key))
                    {
                        string fposKey = key;
                        if (count > 0)
                        {
                            fposKey = fposKey + count;
                        }

                        file.WriteLine(@"add_outlet id=""{0}"" path=""/project/boundaries""", fposKey);
                        file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/outlet:{0}"" selection=""{1}""", fposKey, patchListToDivide[i]);
                        count++;
                    }
                }

                grouedBCDictCurr.Remove(key);
            }
            // All patches containing "symm-" are joined into one symmetry boundary without a
            // leading comma, for example "symm-1,symm-2". The key is removed afterwards so that it
            // does not become a wall.
            if (grouedBCDictCurr.ContainsKey("symmetry"))
            {
                string key = "symmetry";
                string facesString = "";
                for (int i = 0; i < patchListToDivide.Count(); i++)
                {
                    if (patchListToDivide[i].Contains("symm-"))
                    {
                        if (facesString != "")
                            facesString += ",";
                        facesString += patchListToDivide[i];
                    }
                }

                file.WriteLine(@"add_symmetry id=""{0}"" path=""/project/boundaries""", key);
                file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/symmetry:{0}"" selection=""{1}""", key, facesString);

                propertyDictionary.Clear();
                utilityClassObj.createPropertyDictionaryFromString(grouedBCDictCurr[key], ref propertyDictionary, ';', '=');

                grouedBCDictCurr.Remove(key);
            }
            //Enclosure
            foreach (string key in grouedBCDictCurr.Keys)
            {
                // Every key left after the removals above gets a wall. Symmetry patches are never
                // selected for these walls, and a key that matches no rule, or no patch, still
                // gets a wall with an empty selection.
                string facesString = "";
                for (int i = 0; i < patchListToDivide.Count(); i++)
                {
                    if (!patchListToDivide[i].Contains("symm-"))
                    {
                        // "liner" takes the patches containing "cyl-tri", and "head" takes those
                        // containing "cyl-head". These two keys are matched exactly, not as
                        // substrings.
                        if (key == "liner")
                        {
                            if (patchListToDivide[i].Contains("cyl-tri"))
                            {
                                if (facesString != "")
                                    facesString += ",";
                                facesString += patchListToDivide[i];
                            }
                        }
                        else if (key == "head")
                        {
                            if (patchListToDivide[i].Contains("cyl-head"))
                            {
                                if (facesString != "")
                                    facesString += ",";
                                facesString += patchListToDivide[i];
                            }
                        }
                        else if (key.Contains("port"))
                        {
                            // A key containing "port" collects port or seat patches, but not ones
                            // that are also inlets or outlets. An "intake" key then takes only the
                            // "invalve" patches and an "exhaust" key only the "exvalve" ones, so
                            // "intake-port" picks up invalve1-port but not exvalve1-port.
                            if (patchListToDivide[i].Contains("port") || patchListToDivide[i].Contains("seat"))
                            {
                                if (!patchListToDivide[i].Contains("inlet") && !patchListToDivide[i].Contains("outlet"))
                                {
                                    if (key.Contains("intake") && patchListToDivide[i].Contains("invalve"))
                                    {
                                        if (facesString != "")
                                            facesString += ",";
                                        facesString += patchListToDivide[i];
                                    }
                                    if (key.Contains("exhaust") && patchListToDivide[i].Contains("exvalve"))
                                    {
                                        if (facesString != "")
                                            facesString += ",";
                                        facesString += patchListToDivide[i];
                                    }
                                }
                            }
                        }
                    }
                }

                // Each wall is written once for its key, using whatever selection was built, even
                // an empty one.
                file.WriteLine(@"add_wall id=""{0}"" path=""/project/boundaries""", key);
                file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/wall:{0}"" selection=""{1}""", key, facesString);

                propertyDictionary.Clear();
                utilityClassObj.createPropertyDictionaryFromString(grouedBCDictCurr[key], ref propertyDictionary, ';', '=');

            }

        }

        /// <summary>
        /// Boundaries for the sector auto-mesh case (solution type 1): a slider-crank piston on the
        /// "ice-piston" and crevice patches, a liner wall and a head wall for any other leftover
        /// keys, and a periodic boundary whose angle comes from the sector_angle setting. No
        /// valves, inlets, outlets or symmetry are written.
        /// </summary>
        internal static void WriteBCXMLSectorAutoMesh(StreamWriter file, DataReference iceSetutupRef)
        {

            double stroke = 0;
            double crankLength = 0;
            double pistPinOff = 0;
            List<double> axis = new List<double>();
            ICUtility.GetCylAxis(ref axis);
            string tempString = "";

            ICUtility.GetValueFromDysettingFile("crank_radius", ref tempString);
            stroke = ICUtility.ConvertToDblICE(tempString.Trim());

            ICUtility.GetValueFromDysettingFile("connecting_rod_length", ref tempString);
            crankLength = ICUtility.ConvertToDblICE(tempString.Trim());

            ICUtility.GetValueFromDysettingFile("piston_pin_offset", ref tempString);
            pistPinOff = ICUtility.ConvertToDblICE(tempString.Trim());


            UtilityClass utilityClassObj = new UtilityClass();

            Dictionary<string, string> grouedBCDictCurr = new Dictionary<string, string>();

            grouedBCDictCurr = Standard.GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsCommandContext, iceSetutupRef, "BoundaryConditionsForte") as Dictionary<string, string>;

            Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();

            List<string> patchListToDivide = new List<string>();
            patchListToDivide = ICUtility.GetNSListDM(1, null);

            string patchliststring = "";
            for (int i = 0; i < patchListToDivide.Count(); i++)
            {
                // The stricter "ice-piston" test keeps patches such as "cyl-piston", which go to
                // the liner below, out of the piston selection. The list still starts with a
                // comma.
                if (patchListToDivide[i].Contains("ice-piston") || patchListToDivide[i].Contains("crevice"))
                {

                    patchliststring = patchliststring + "," + patchListToDivide[i];
                }
            }

            file.WriteLine(@"add_wall id=""piston"" path=""/project/boundaries""");
            file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/wall:piston"" selection=""{0}""", patchliststring);
            file.WriteLine(@"set parameter=""slip_condition"" path=""/project/boundaries/wall:piston"" value=""Law of the Wall""");
            file.WriteLine(@"set parameter=""wall_motion"" path=""/project/boundaries/wall:piston"" value=""true""");
            file.WriteLine(@"set parameter=""motion_type"" path=""/project/boundaries/wall:piston"" value=""Slider Crank""");
            file.WriteLine(@"set parameter=""stroke"" path=""/project/boundaries/wall:piston"" units=""cm"" value=""{0}""", (2 * stroke * _ForteUnitConverter).ToString());
            file.WriteLine(@"set parameter=""connecting_rod"" path=""/project/boundaries/wall:piston"" units=""cm"" value=""{0}""", (crankLength * _ForteUnitConverter).ToString());
            file.WriteLine(@"set parameter=""pstoffset"" path=""/project/boundaries/wall:piston"" units=""cm"" value=""{0}""", (pistPinOff * _ForteUnitConverter).ToString());


            string axisx = axis[0].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
            string axisy = axis[1].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
            string axisz = axis[2].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);

            file.WriteLine(@"set_vector csys=""Cartesian"" parameter=""direction"" path=""/project/boundaries/wall:piston"" ref=""Global Origin"" value=""{0} cm,{1} cm,{2} cm""", axisx, axisy, axisz);

            ////////// this is for autoamted mesh
            propertyDictionary.Clear();
            // Besides "piston", every other key in the boundary dictionary reaches the wall loop
            // below, including keys that match neither rule.
            utilityClassObj.createPropertyDictionaryFromString(grouedBCDictCurr["piston"], ref propertyDictionary, ';', '=');
            grouedBCDictCurr.Remove("piston");


            ///// here wll be created a enclodure list 
            foreach (string key in grouedBCDictCurr.Keys)
            {
                // "liner" takes "cyl-piston" patches and "head" takes "sector-top-faces" patches,
                // each prefixed with a comma (",cyl-piston-1"). Any other key gets a wall with an
                // empty selection.
                string facesString = "";
                for (int i = 0; i < patchListToDivide.Count(); i++)
                {

                    if (key == "liner")
                    {
                        if (patchListToDivide[i].Contains("cyl-piston"))
                        {
                            facesString = facesString + "," + patchListToDivide[i] ;
                        }
                    }
                    else if (key == "head")
                    {
                        if (patchListToDivide[i].Contains("sector-top-faces"))
                        {
                            facesString = facesString + "," + patchListToDivide[i];
                        }
                    }                   
                }

                file.WriteLine(@"add_wall id=""{0}"" path=""/project/boundaries""", key);
                file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/wall:{0}"" selection=""{1}""", key, facesString);

            }

            //// parameter wall angle and write a periodic facet in journal iwith start and rotation angles
            string sectorangle = "";
            ICUtility.GetValueFromDysettingFile("sector_angle", ref sectorangle);

            file.WriteLine(@"add_periodic id=""periodic"" path=""/project/boundaries""");
            // The periodic pair uses two fixed patch names, so the sector mesh must contain
            // patches with exactly these names for the selection to resolve.
            file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/periodic:periodic"" selection=""{0}""", "ice-periodic-faces1-piston" + "," + "ice-periodic-faces2-piston");

            // The sector angle is parsed with the invariant culture and then rounded to a whole
            // degree by Convert.ToInt32, which rounds halves to even. 22.5 is written as 22, 23.5
            // as 24 and 30.4 as 30.
            double sectAngle = Convert.ToDouble(sectorangle, System.Globalization.CultureInfo.InvariantCulture);
            int sectAngleint = Convert.ToInt32(sectAngle);
            file.WriteLine(@"set parameter=""amg_sector_angle"" path=""/project/boundaries/periodic:periodic"" value=""{0} degrees""", sectAngleint.ToString());


        }

        /// <summary>
        /// Boundaries for solution type 3. Only the piston, symmetry and the leftover walls are
        /// written. Valve patches become part of the static head wall, so no valve motion, inlet or
        /// outlet is set up, and WriteProfileXML writes no profiles for this case.
        /// </summary>
        internal static void WriteBCXMLIVCtoEVO(StreamWriter file, DataReference iceSetutupRef)
        {
            double stroke = 0;
            double crankLength = 0;
            double pistPinOff = 0;
            List<double> axis = new List<double>();
            ICUtility.GetCylAxis(ref axis);
            string tempString = "";

            ICUtility.GetValueFromDysettingFile("crank_radius", ref tempString);
            stroke = ICUtility.ConvertToDblICE(tempString.Trim());

            ICUtility.GetValueFromDysettingFile("connecting_rod_length", ref tempString);
            crankLength = ICUtility.ConvertToDblICE(tempString.Trim());

            ICUtility.GetValueFromDysettingFile("piston_pin_offset", ref tempString);
            pistPinOff = ICUtility.ConvertToDblICE(tempString.Trim());

            ICUtility.GetValueFromDysettingFile("min_valve_lift", ref tempString);
            double minLift = ICUtility.ConvertToDblICE(tempString.Trim());

            UtilityClass utilityClassObj = new UtilityClass();

            Dictionary<string, string> grouedBCDictCurr = new Dictionary<string, string>();

            grouedBCDictCurr = Standard.GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsCommandContext, iceSetutupRef, "BoundaryConditionsForte") as Dictionary<string, string>;

            Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();

            List<string> patchListToDivide = new List<string>();
            patchListToDivide = ICUtility.GetNSListDM(1, null);

            string patchliststring = "";
            for (int i = 0; i < patchListToDivide.Count(); i++)
            {
                // Same broad "piston"/"crevice" substring test and leading-comma list as the
                // full-cylinder writer.
                if (patchListToDivide[i].Contains("piston") || patchListToDivide[i].Contains("crevice"))
                {

                    patchliststring = patchliststring + "," + patchListToDivide[i];
                }
            }

            file.WriteLine(@"add_wall id=""piston"" path=""/project/boundaries""");
            file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/wall:piston"" selection=""{0}""", patchliststring);
            file.WriteLine(@"set parameter=""slip_condition"" path=""/project/boundaries/wall:piston"" value=""Law of the Wall""");
            file.WriteLine(@"set parameter=""wall_motion"" path=""/project/boundaries/wall:piston"" value=""true""");
            file.WriteLine(@"set parameter=""motion_type"" path=""/project/boundaries/wall:piston"" value=""Slider Crank""");
            file.WriteLine(@"set parameter=""stroke"" path=""/project/boundaries/wall:piston"" units=""cm"" value=""{0}""", (2 * stroke * _ForteUnitConverter).ToString());
            file.WriteLine(@"set parameter=""connecting_rod"" path=""/project/boundaries/wall:piston"" units=""cm"" value=""{0}""", (crankLength * _ForteUnitConverter).ToString());
            file.WriteLine(@"set parameter=""pstoffset"" path=""/project/boundaries/wall:piston"" units=""cm"" value=""{0}""", (pistPinOff * _ForteUnitConverter).ToString());


            string axisx = axis[0].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
            string axisy = axis[1].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
            string axisz = axis[2].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);

            file.WriteLine(@"set_vector csys=""Cartesian"" parameter=""direction"" path=""/project/boundaries/wall:piston"" ref=""Global Origin"" value=""{0} cm,{1} cm,{2} cm""", axisx, axisy, axisz);
            propertyDictionary.Clear();
            utilityClassObj.createPropertyDictionaryFromString(grouedBCDictCurr["piston"], ref propertyDictionary, ';', '=');
            grouedBCDictCurr.Remove("piston");



            // Symmetry faces are collected exactly as in WriteBCXML and the key is removed before
            // the wall loop.
            if (grouedBCDictCurr.ContainsKey("symmetry"))
            {
                string key = "symmetry";
                string facesString = "";
                for (int i = 0; i < patchListToDivide.Count(); i++)
                {
                    if (patchListToDivide[i].Contains("symm-"))
                    {
                        if (facesString != "")
                            facesString += ",";
                        facesString += patchListToDivide[i];
                    }
                }

                file.WriteLine(@"add_symmetry id=""{0}"" path=""/project/boundaries""", key);
                file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/symmetry:{0}"" selection=""{1}""", key, facesString);

                propertyDictionary.Clear();
                utilityClassObj.createPropertyDictionaryFromString(grouedBCDictCurr[key], ref propertyDictionary, ';', '=');

                grouedBCDictCurr.Remove(key);
            }


            // Leftover keys become walls. "liner" takes "cyl-tri" patches, and "head" takes
            // "cyl-head" patches plus every "invalve" and "exvalve" patch. Any port keys end up
            // with empty selections because no rule matches them here.
            foreach (string key in grouedBCDictCurr.Keys)
            {
                string facesString = "";
                for (int i = 0; i < patchListToDivide.Count(); i++)
                {
                    if (!patchListToDivide[i].Contains("symm-"))
                    {
                        if (key == "liner")
                        {
                            if (patchListToDivide[i].Contains("cyl-tri"))
                            {
                                if (facesString != "")
                                    facesString += ",";
                                facesString += patchListToDivide[i];
                            }
                        }
                        else if (key == "head")
                        {
                            if (patchListToDivide[i].Contains("cyl-head") || patchListToDivide[i].Contains("invalve") || patchListToDivide[i].Contains("exvalve"))
                            {
                                if (facesString != "")
                                    facesString += ",";
                                facesString += patchListToDivide[i];
                            }
                        }
                    }
                }

                file.WriteLine(@"add_wall id=""{0}"" path=""/project/boundaries""", key);
                file.WriteLine(@"add parameter=""location"" path=""/project/boundaries/wall:{0}"" selection=""{1}""", key, facesString);

                propertyDictionary.Clear();
                utilityClassObj.createPropertyDictionaryFromString(grouedBCDictCurr[key], ref propertyDictionary, ';', '=');

            }

        }

        /// <summary>
        /// Piston settings for the sector journal, with lengths in cm and the cylinder axis as the
        /// motion direction. Only parameters are set and no boundary is added, so these commands
        /// rely on a piston:piston boundary existing when the journal is replayed.
        /// </summary>
        internal static void WriteBCXMLSector(StreamWriter file, DataReference iceSetutupRef)
        {
            double stroke = 0;
            double crankLength = 0;
            double pistPinOff = 0;
            List<double> axis = new List<double>();
            ICUtility.GetCylAxis(ref axis);
            string tempString = "";

            ICUtility.GetValueFromDysettingFile("crank_radius", ref tempString);
            stroke = ICUtility.ConvertToDblICE(tempString.Trim());

            ICUtility.GetValueFromDysettingFile("connecting_rod_length", ref tempString);
            crankLength = ICUtility.ConvertToDblICE(tempString.Trim());

            ICUtility.GetValueFromDysettingFile("piston_pin_offset", ref tempString);
            pistPinOff = ICUtility.ConvertToDblICE(tempString.Trim());

            //// Make sure that the sector is even by the time you have reached this step.....!!

            file.WriteLine(@"set parameter=""slip_condition"" path=""/project/boundaries/piston:piston"" value=""Law of the Wall""");
            // The path uses the piston:piston type, not the wall:piston used by the other boundary
            // writers.
            file.WriteLine(@"set parameter=""wall_motion"" path=""/project/boundaries/piston:piston"" value=""true""");
            file.WriteLine(@"set parameter=""motion_type"" path=""/project/boundaries/piston:piston"" value=""Slider Crank""");
            // Same values as the other writers (9 cm for a 0.045 m crank radius), with an added
            // unitsclass attribute.
            file.WriteLine(@"set parameter=""stroke"" path=""/project/boundaries/piston:piston"" units=""cm"" unitsclass=""RDUnitsDistance"" value=""{0}""",(2 * stroke * _ForteUnitConverter).ToString());
            file.WriteLine(@"set parameter=""connecting_rod"" path=""/project/boundaries/piston:piston"" units=""cm"" unitsclass=""RDUnitsDistance"" value=""{0}""", (crankLength * _ForteUnitConverter).ToString());
            file.WriteLine(@"set parameter=""pstoffset"" path=""/project/boundaries/piston:piston"" units=""cm"" unitsclass=""RDUnitsDistance"" value=""{0}""", (pistPinOff * _ForteUnitConverter).ToString());


            string axisx = axis[0].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
            string axisy = axis[1].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);
            string axisz = axis[2].ToString("F3", System.Globalization.CultureInfo.InvariantCulture);

            file.WriteLine(@"set_vector csys=""Cartesian"" parameter=""direction"" path=""/project/boundaries/piston:piston"" ref=""Global Origin"" value=""{0} cm,{1} cm,{2} cm""", axisx, axisy, axisz);


        }
        /// <summary>
        /// Writes the mesh controls: the chamber fluid point, the global cell size,
        /// surface-refinement groups built from patch-name classes, crank-angle-timed refinement
        /// around each valve, and point refinement at each spark location. Nothing at all is
        /// written when no "chamber" material point exists.
        /// </summary>
        internal static void WriteMeshControlXML1(StreamWriter file, DataReference iceSetutupRef)
        {
            double[] cylAxis = new double[3];
            double[] cylCenter = new double[3];
            ICUtility.GetCylAxisandOrigin(ref cylAxis, ref cylCenter);

            UtilityClass utilityClassObj = new UtilityClass();
            Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();
            string basicSetupString = Standard.GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsCommandContext, iceSetutupRef, "BasicSettingsForte") as string;
            string globMeshSizeString = "";
            // global_mesh_size comes from the "key=value;" string stored as BasicSettingsForte and
            // is later divided by 1000 and scaled by 100 to give cm.
            utilityClassObj.GetPropertyValueFromPropertyDictionary(basicSetupString, "global_mesh_size", ref globMeshSizeString);

            double globMeshSizeMM = (ICUtility.ConvertToDblICE(globMeshSizeString)) / 1000.0;
            double globMeshSizeformte = ICUtility.ConvertToDblICE(globMeshSizeString);

            for (int j = 0; j < 3; j++)
                cylAxis[j] = cylAxis[j] + (-1.0 * cylCenter[j] * (globMeshSizeMM / 2.0));

            Dictionary<string, List<double>> forteMatPointsDict = new Dictionary<string, List<double>>();
            ICUtility.GetForteMaterialPoints(ref forteMatPointsDict);

            // Returning here skips every later section of this method, including the surface-depth
            // groups and the spark point depths, not just the fluid point.
            if (!forteMatPointsDict.ContainsKey("chamber"))
                return;

            // The chamber point must have three coordinates. They are scaled to cm and written
            // with six decimals in the invariant culture: 0.01 m becomes 1.000000.
            string coordinatestring = (forteMatPointsDict["chamber"][0] * _ForteUnitConverter).ToString("F6", System.Globalization.CultureInfo.InvariantCulture);
            string setPointcommand = string.Format(@"set_point csys=""Cartesian"" parameter=""fluid_point"" path=""/project/mesh_controls/material_point:material_point"" ref=""Global Origin"" value=""{0} cm,{1} cm,{2} cm""", coordinatestring, (forteMatPointsDict["chamber"][1] * _ForteUnitConverter).ToString("F6", System.Globalization.CultureInfo.InvariantCulture), (forteMatPointsDict["chamber"][2] * _ForteUnitConverter).ToString("F6", System.Globalization.CultureInfo.InvariantCulture));
            file.WriteLine(setPointcommand);

            // A global_mesh_size of 2 gives 2 / 1000 × 100 = 0.2, written as 0.200000. The "F6"
            // call has no culture argument, so the decimal separator follows the current culture.
            setPointcommand = string.Format(@"set parameter=""size"" path=""/project/mesh_controls/staticsize:global_mesh_size"" units=""cm"" value=""{0}""", (globMeshSizeformte/1000 * _ForteUnitConverter).ToString("F6"));
            file.WriteLine(setPointcommand);

            List<string> patchList = new List<string>();
            List<string> wallPatchList = new List<string>();
            List<string> portInletOutletList = new List<string>();
            List<string> stemPortList = new List<string>();
            List<string> valveHeadIBPortList = new List<string>();
            List<string> chamberBLList = new List<string>();
            List<string> seatPortList = new List<string>();
            patchList = ICUtility.GetNSListDM(1, null);

            // Each patch goes to the first class it matches, in this order: inlet/outlet, stem,
            // -ib or -seat, -ch, symm (dropped), -port, otherwise plain wall. For example
            // "invalve1-stem" is a stem even though it also names a valve, and "inlet-port" counts
            // as an opening, not a port.
            for (int i = 0; i < patchList.Count; i++)
            {
                if (patchList[i].Contains("inlet") || patchList[i].Contains("outlet"))
                    portInletOutletList.Add(patchList[i]);
                else if (patchList[i].Contains("stem"))
                    stemPortList.Add(patchList[i]);
                else if (patchList[i].Contains("-ib") || patchList[i].Contains("-seat"))
                    valveHeadIBPortList.Add(patchList[i]);
                else if (patchList[i].Contains("-ch"))
                    chamberBLList.Add(patchList[i]);
                else if (patchList[i].Contains("symm"))
                    continue;
                else if (patchList[i].Contains("-port"))
                    seatPortList.Add(patchList[i]);
                else
                    wallPatchList.Add(patchList[i]);
            }

            // The "wall" group takes every classified patch except openings and symmetry, joined
            // without a trailing comma, with one layer at half size.
            List<string> workList = new List<string>();
            workList.AddRange(wallPatchList);
            workList.AddRange(valveHeadIBPortList);
            workList.AddRange(stemPortList);
            workList.AddRange(chamberBLList);
            workList.AddRange(seatPortList);

            string patcharrangestring = "";
            for (int i = 0; i < workList.Count; i++)
            {
                patcharrangestring = patcharrangestring + workList[i];
                if (i < (workList.Count - 1))
                    patcharrangestring = patcharrangestring + ",";
            }

            if (patcharrangestring != "")
            {
                file.WriteLine(@"add_surfacedepth id=""wall"" path=""/project/mesh_controls""");
                file.WriteLine(@"add parameter=""location"" path=""/project/mesh_controls/surfacedepth:wall"" selection=""{0}""", patcharrangestring);
                file.WriteLine(@"set parameter=""size_fraction"" path=""/project/mesh_controls/surfacedepth:wall"" value=""1/2""");
                file.WriteLine(@"set parameter=""nlayers"" path=""/project/mesh_controls/surfacedepth:wall"" value=""1""");
            }

            // Inlet and outlet patches form the "open" group with two layers. The block is skipped
            // when there are none.
            string patcharrangestringInOut = "";
            workList.Clear();
            workList.AddRange(portInletOutletList);
            for (int i = 0; i < workList.Count; i++)
            {
                patcharrangestringInOut = patcharrangestringInOut + workList[i];
                if (i < (workList.Count - 1))
                    patcharrangestringInOut = patcharrangestringInOut + ",";
            }

            if (patcharrangestringInOut != "")
            {
                file.WriteLine(@"add_surfacedepth id=""open"" path=""/project/mesh_controls""");
                file.WriteLine(@"add parameter=""location"" path=""/project/mesh_controls/surfacedepth:open"" selection=""{0}""", patcharrangestringInOut);
                file.WriteLine(@"set parameter=""size_fraction"" path=""/project/mesh_controls/surfacedepth:open"" value=""1/2""");
                file.WriteLine(@"set parameter=""nlayers"" path=""/project/mesh_controls/surfacedepth:open"" value=""2""");
            }

            // Stem patches get the deepest refinement, with ten layers at half size.
            string patcharrangestringStem = "";
            workList.Clear();
            workList.AddRange(stemPortList);
            for (int i = 0; i < workList.Count; i++)
            {
                patcharrangestringStem = patcharrangestringStem + workList[i];
                if (i < (workList.Count - 1))
                    patcharrangestringStem = patcharrangestringStem + ",";
            }

            if (patcharrangestringStem != "")
            {
                file.WriteLine(@"add_surfacedepth id=""stem"" path=""/project/mesh_controls""");
                file.WriteLine(@"add parameter=""location"" path=""/project/mesh_controls/surfacedepth:stem"" selection=""{0}""", patcharrangestringStem);
                file.WriteLine(@"set parameter=""size_fraction"" path=""/project/mesh_controls/surfacedepth:stem"" value=""1/2""");
                file.WriteLine(@"set parameter=""nlayers"" path=""/project/mesh_controls/surfacedepth:stem"" value=""10""");
            }

            // Chamber (-ch) patches join the seat_port group only when at least one -ib/-seat
            // patch exists, so without valve heads this group is not written.
            string patcharrangestringSeatPort = "";
            workList.Clear();
            workList.AddRange(valveHeadIBPortList);
            if (valveHeadIBPortList.Count > 0)
                workList.AddRange(chamberBLList);
            for (int i = 0; i < workList.Count; i++)
            {
                patcharrangestringSeatPort = patcharrangestringSeatPort + workList[i];
                if (i < (workList.Count - 1))
                    patcharrangestringSeatPort = patcharrangestringSeatPort + ",";
            }

            if (patcharrangestringSeatPort != "")
            {
                file.WriteLine(@"add_surfacedepth id=""seat_port"" path=""/project/mesh_controls""");
                file.WriteLine(@"add parameter=""location"" path=""/project/mesh_controls/surfacedepth:seat_port"" selection=""{0}""", patcharrangestringSeatPort);
                file.WriteLine(@"set parameter=""size_fraction"" path=""/project/mesh_controls/surfacedepth:seat_port"" value=""1/2""");
                file.WriteLine(@"set parameter=""nlayers"" path=""/project/mesh_controls/surfacedepth:seat_port"" value=""2""");
            }

            // The chamber boundary-layer group adds the -ch patches to the plain walls at quarter
            // size with two layers.
            string patcharrangestringChambBL = "";
            workList.Clear();
            workList.AddRange(wallPatchList);
            if (chamberBLList.Count > 0)
                workList.AddRange(chamberBLList);
            for (int i = 0; i < workList.Count; i++)
            {
                patcharrangestringChambBL = patcharrangestringChambBL + workList[i];
                if (i < (workList.Count - 1))
                    patcharrangestringChambBL = patcharrangestringChambBL + ",";
            }

            if (patcharrangestringChambBL != "")
            {
                file.WriteLine(@"add_surfacedepth id=""chamber_bl"" path=""/project/mesh_controls""");
                file.WriteLine(@"add parameter=""location"" path=""/project/mesh_controls/surfacedepth:chamber_bl"" selection=""{0}""", patcharrangestringChambBL);
                file.WriteLine(@"set parameter=""size_fraction"" path=""/project/mesh_controls/surfacedepth:chamber_bl"" value=""1/4""");
                file.WriteLine(@"set parameter=""nlayers"" path=""/project/mesh_controls/surfacedepth:chamber_bl"" value=""2""");
            }

            Dictionary<string, Double> strtAngle = new Dictionary<string, double>();
            Dictionary<string, double> endAngle = new Dictionary<string, double>();

            // Start and end angles are keyed by the raw valve name, and endAngle must hold every
            // key of strtAngle.
            ICUtility.getValveAngles(ref strtAngle, ref endAngle);

            bool isTimed = false;

            // Timing is applied to every valve as soon as any single valve has a positive start or
            // end angle. If all are zero or negative, no timed groups are written.
            foreach (string valveName in strtAngle.Keys)
            {
                if ((strtAngle[valveName] > 0) || (endAngle[valveName] > 0))
                {
                    isTimed = true;
                    break;
                }
            }

            if (isTimed)
            {
                foreach (string valveName in strtAngle.Keys)
                {
                    // The first and last characters are dropped, which turns "\"invalve1\"" into
                    // invalve1. The case is kept, and a name shorter than two characters throws
                    // ArgumentOutOfRangeException.
                    string valveForteName = valveName.Substring(1, valveName.Length - 2);
                    // The refinement window is widened by 10 degrees on each side: opening at 340
                    // and closing at 590 gives an active interval of 330 to 600 degrees.
                    double valveStrtAng = strtAngle[valveName] - 10.0;
                    double valveEndAng = endAngle[valveName] + 10.0;
                    string patchToArrange = "";
                    workList.Clear();
                    workList.AddRange(valveHeadIBPortList);
                    workList.AddRange(chamberBLList);
                    workList.AddRange(stemPortList);
                    // Gathers this valve's -ib/-seat, -ch and stem patches by substring match,
                    // each followed by a comma, so that the wall list can be appended directly.
                    for (int i = 0; i < workList.Count; i++)
                    {
                        if (workList[i].Contains(valveForteName))
                        {
                            patchToArrange += workList[i];
                            patchToArrange += ",";
                        }
                    }


                    // A valve with no patches of its own gets no timed group, even when the walls
                    // exist.
                    if (patchToArrange == "")
                        continue;

                    // All plain walls and chamber patches are appended to every valve's group. A
                    // -ch patch of this valve can therefore appear twice in one selection.
                    workList.Clear();
                    workList.AddRange(wallPatchList);
                    workList.AddRange(chamberBLList);
                    for (int i = 0; i < workList.Count; i++)
                    {
                        patchToArrange += workList[i];
                        if (i < (workList.Count - 1))
                            patchToArrange += ",";
                    }

                    if (patchToArrange == "")
                        continue;

                    // The group id is the stripped valve name with "_open", for example
                    // invalve1_open. The angles are written with the current culture.
                    string patchHeadListName = valveForteName + "_open";

                    file.WriteLine(@"add_surfacedepth id=""{0}"" path=""/project/mesh_controls""", patchHeadListName);
                    file.WriteLine(@"add parameter=""location"" path=""/project/mesh_controls/surfacedepth:{0}"" selection=""{1}""", patchHeadListName, patchToArrange);
                    file.WriteLine(@"set parameter=""size_fraction"" path=""/project/mesh_controls/surfacedepth:{0}"" value=""1/4""", patchHeadListName);
                    file.WriteLine(@"set parameter=""nlayers"" path=""/project/mesh_controls/surfacedepth:{0}"" value=""2""", patchHeadListName);
                    file.WriteLine(@"set parameter=""activation_option"" path=""/project/mesh_controls/surfacedepth:{0}"" value=""During Crank Angle Interval""", patchHeadListName);
                    file.WriteLine(@"set parameter=""s_angle"" path=""/project/mesh_controls/surfacedepth:{0}"" units=""degrees"" unitsclass=""RDUnitsAngle"" value=""{1}""", patchHeadListName, valveStrtAng.ToString());
                    file.WriteLine(@"set parameter=""e_angle"" path=""/project/mesh_controls/surfacedepth:{0}"" units=""degrees"" unitsclass=""RDUnitsAngle"" value=""{1}""", patchHeadListName, valveEndAng.ToString());
                }

            }
            {
                // One point refinement of fixed radius 0.6 cm at quarter size is added for each
                // spark location. This runs whether or not the valves were timed.
                List<double[]> sparkLocation = new List<double[]>();
                ICUtility.GetSparkLocation(ref sparkLocation);

                if (sparkLocation.Count > 0)
                {
                    for (int i = 0; i < sparkLocation.Count; i++)
                    {
                        // The ids here are one-based (spark1, spark2), while WriteSparkJournal
                        // numbers its sparks from zero.
                        string sparkName = "spark" + (i + 1);

                        file.WriteLine(@"add_pointdepth id=""{0}"" path=""/project/mesh_controls""", sparkName);
                        // The coordinates are scaled with a literal 100 and written in the
                        // invariant culture, so 0.012 m becomes 1.2 cm.
                        file.WriteLine(@"set_point csys=""Cartesian"" parameter=""point"" path=""/project/mesh_controls/pointdepth:{0}"" ref=""Global Origin"" value=""{1} cm,{2} cm,{3} cm""", sparkName, (sparkLocation[i][0] * 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture), (sparkLocation[i][1] * 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture), (sparkLocation[i][2] * 100.0).ToString(System.Globalization.CultureInfo.InvariantCulture));
                        file.WriteLine(@"set parameter=""radius"" path=""/project/mesh_controls/pointdepth:{0}"" units=""cm"" unitsclass=""RDUnitsDistance"" value=""0.6""", sparkName);
                        file.WriteLine(@"set parameter=""size_fraction"" path=""/project/mesh_controls/pointdepth:{0}"" value=""1/4""", sparkName);

                    }
                }
            }

            return;
        }

        /// <summary>
        /// Adds one initialization material point per non-chamber entry of the material-point
        /// dictionary, in cm. The chamber point is written only as the mesh-control fluid point in
        /// WriteMeshControlXML1.
        /// </summary>
        internal static void WriteInitXML(StreamWriter file, DataReference iceSetutupRef)
        {
            Dictionary<string, List<double>> forteMatPointsDict = new Dictionary<string, List<double>>();
            ICUtility.GetForteMaterialPoints(ref forteMatPointsDict);

            UtilityClass utilityClassObj = new UtilityClass();
            Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();
            Dictionary<string, string> initSettings = Standard.GetEntityPropertyQuery.InvokeAndWait(CurrentContext.AsCommandContext, iceSetutupRef, "InitSettingsForte") as Dictionary<string, string>;

            foreach (string curr in forteMatPointsDict.Keys)
            {
                // Any key containing "chamber" is skipped. The test is case-sensitive, so
                // "Chamber" would get its own port point.
                if (curr.Contains("chamber"))
                    continue;

                // The id is the lower-cased key with "-port": "Intake" becomes intake-port.
                string fluidPointName = curr.ToLower() + "-port";

                string set_point_x = (forteMatPointsDict[curr][0] * _ForteUnitConverter).ToString("F6", System.Globalization.CultureInfo.InvariantCulture);
                string set_point_y = (forteMatPointsDict[curr][1] * _ForteUnitConverter).ToString("F6", System.Globalization.CultureInfo.InvariantCulture);
                string set_point_z = (forteMatPointsDict[curr][2] * _ForteUnitConverter).ToString("F6", System.Globalization.CultureInfo.InvariantCulture);

                file.WriteLine(@"add_material_point id=""{0}"" path=""/project/initialization""", fluidPointName.ToLower());
                file.WriteLine(@"set_point csys=""Cartesian"" parameter=""fluid_point"" path=""/project/initialization/material_point:{3}"" ref=""Global Origin"" value=""{0} cm,{1} cm,{2} cm""", set_point_x, set_point_y, set_point_z, fluidPointName.ToLower());
            }

        }
        /// <summary>
        /// Declares one angle-versus-distance profile per distinct valve profile name, each with
        /// its table imported from a CSV file in the ICE folder. Nothing is written for solution
        /// type 3, which has no moving valves.
        /// </summary>
        internal static void WriteProfileXML(StreamWriter file)
        {
            // No need to write for IVC-EVO case.
            if (ICUtility.getCombustionSolutionType() == 3)
                return;

            List<string> vlaveProfileNames = new List<string>();

            ICUtility.getVlaveProfileNames(ref vlaveProfileNames);

            List<string> AlreadyWrittenProfileList = new List<string>();
            // Duplicates are found on the raw names before normalisation, so two valves sharing a
            // profile produce one add_profile.
            for (int i = 0; i < vlaveProfileNames.Count; i++)
            {
                if (!AlreadyWrittenProfileList.Contains(vlaveProfileNames[i]))
                {
                    // Lower case with quotes removed, the same form the valve walls use for
                    // lift_profile.
                    string profilename = vlaveProfileNames[i].ToLower().Replace("\"", "");

                    file.WriteLine(@"add_profile id=""{0}"" path=""/project/profiles""", profilename);
                    file.WriteLine(@"set_attribute attribute=""type"" parameter=""profile_xunits"" path=""/project/profiles/profile:{0}"" value=""Angle""", profilename);
                    file.WriteLine(@"set parameter=""profile_xunits"" path=""/project/profiles/profile:{0}"" value=""degrees""", profilename);
                    file.WriteLine(@"set_attribute attribute=""type"" parameter=""profile_yunits"" path=""/project/profiles/profile:{0}"" value=""Distance""", profilename);
                    file.WriteLine(@"set parameter=""profile_yunits"" path=""/project/profiles/profile:{0}"" value=""m""", profilename);

                    // The table is read from forteprofile_<id>.csv in the ICE folder with no
                    // header and comma delimiters, in degrees against metres. The file has to be
                    // there when the journal is replayed.
                    string fileName = string.Format("forteprofile_{0}.csv", profilename);
                    fileName = ICUtility.GetICEFolderFilePath(fileName);
                    file.WriteLine(@"import_csv delim=""COMMA"" file=""{1}"" has_header=""false"" parameter=""profile_table"" path=""/project/profiles/profile:{0}"" skip=""0""", profilename, fileName);

                    AlreadyWrittenProfileList.Add(vlaveProfileNames[i]);
                }
            }
        }

        /// <summary>
        /// Enables the spray model and adds one nozzle per injection entry of the setup, with its
        /// position in cm and its direction, both relative to refFrame. The setup is looked up
        /// again here rather than taken from iceSetutupRef.
        /// </summary>
        internal static void WriteSparyJournal(StreamWriter file, DataReference iceSetutupRef, string refFrame)
        {
            if (refFrame == "")
                refFrame = "Global Origin";

            DataContainerReference dataContaineRef = null;
            DataReference currSetupRef = null;
            // The out parameters give the current ICE setup; only currSetupRef is used.
            ICUtility.GetICESetupDataRefAndDataContainerRef(out dataContaineRef, out currSetupRef, null);

            Dictionary<string, string> injectionsDict = new Dictionary<string, string>();
            injectionsDict = Standard.GetEntityPropertyQuery.InvokeAndWait(currSetupRef,"InjectionSettingsForte") as Dictionary<string, string>;                    

            // With no injections the method returns before enabling the spray model, so the
            // journal then contains no spray commands.
            if (injectionsDict.Count == 0)
                return;

            // The model is enabled under both /project and /dummy_root, and a single solid
            // injector holds all the nozzles.
            file.WriteLine(@"set_enabled path=""/project/models/spray"" value=""true""");
            file.WriteLine(@"add_solid_injector id=""solid_injector"" path=""/project/models/spray""");
            file.WriteLine(@"set_enabled path=""/dummy_root/models/spray"" value=""true""");

            UtilityClass utilityClassObj = new UtilityClass();

            // Nozzles are numbered in dictionary enumeration order starting at 0 (nozzle0,
            // nozzle1). Every entry must contain the x/y/z position and axis keys, or the indexer
            // throws.
            int injCountid = 0;
            foreach (string key in injectionsDict.Keys)
            {
                Dictionary<string, string> injectionsPropDict = new Dictionary<string, string>();
                utilityClassObj.createPropertyDictionaryFromString(injectionsDict[key], ref injectionsPropDict, ';', '=');

                file.WriteLine(@"add_nozzle id=""nozzle{0}"" path=""/project/models/spray/solid_injector:solid_injector""", injCountid);

                // Positions are scaled from m to cm and written in the invariant culture: 0.005
                // becomes 0.5 cm.
                double xpos = ICUtility.ConvertToDblICE(injectionsPropDict["x_position"]) * _ForteUnitConverter;
                double ypos = ICUtility.ConvertToDblICE(injectionsPropDict["y_position"]) * _ForteUnitConverter;
                double zpos = ICUtility.ConvertToDblICE(injectionsPropDict["z_position"]) * _ForteUnitConverter;

                file.WriteLine(@"set_point csys=""Cartesian"" parameter=""xyz"" path=""/project/models/spray/solid_injector:solid_injector/nozzle:nozzle{0}"" ref=""{1}"" value=""{2} cm,{3} cm,{4} cm""", injCountid, refFrame, xpos.ToString(System.Globalization.CultureInfo.InvariantCulture), ypos.ToString(System.Globalization.CultureInfo.InvariantCulture), zpos.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // The axis components are also multiplied by _ForteUnitConverter, written with mm
                // labels and with the current culture: an axis of 0,0,-1 is written as 0 mm,0
                // mm,-100 mm.
                double xdir = ICUtility.ConvertToDblICE(injectionsPropDict["x_axis"]) * _ForteUnitConverter;
                double ydir = ICUtility.ConvertToDblICE(injectionsPropDict["y_axis"]) * _ForteUnitConverter;
                double zdir = ICUtility.ConvertToDblICE(injectionsPropDict["z_axis"]) * _ForteUnitConverter;

                file.WriteLine(@"set_vector csys=""Cartesian"" parameter=""nozzle_direction"" path=""/project/models/spray/solid_injector:solid_injector/nozzle:nozzle{0}"" ref=""{1}"" value=""{2} mm,{3} mm,{4} mm""", injCountid, refFrame, xdir, ydir, zdir);

                injCountid++;
            }

        }

        /// <summary>
        /// Enables the spark-ignition model and adds one spark per setup entry, with its position
        /// in cm relative to refFrame. It returns without writing anything when the setup has no
        /// spark entries.
        /// </summary>
        internal static void WriteSparkJournal(StreamWriter file, DataReference iceSetutupRef, string refFrame)
        {

            if (refFrame == "")
                refFrame = "Global Origin";

            DataContainerReference dataContaineRef = null;
            DataReference currSetupRef = null;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out dataContaineRef, out currSetupRef, null);

            Dictionary<string, string> sparkDict = new Dictionary<string, string>();
            sparkDict = Standard.GetEntityPropertyQuery.InvokeAndWait(currSetupRef, "SparkSettingsForte") as Dictionary<string, string>;

            if (sparkDict.Count == 0)
                return;

            file.WriteLine(@"set_enabled path=""/project/models/spark_ignition"" value=""true""");
            file.WriteLine(@"set_enabled path=""/dummy_root/models/spark_ignition"" value=""true""");

            UtilityClass utilityClassObj = new UtilityClass();

            // Sparks are added with ids Spark0, Spark1 and so on, in dictionary enumeration order.
            // The position command that follows addresses a lower-case spark{n} path.
            int sparkCountid = 0;
            foreach (string key in sparkDict.Keys)
            {
                Dictionary<string, string> currSparkPropDict = new Dictionary<string, string>();
                utilityClassObj.createPropertyDictionaryFromString(sparkDict[key], ref currSparkPropDict, ';', '=');

                file.WriteLine(@"add_spark id=""Spark{0}"" path=""/project/models/spark_ignition""", sparkCountid);

                // Each entry must contain x_position, y_position and z_position. They are scaled
                // to cm and written in the invariant culture.
                double xpos = ICUtility.ConvertToDblICE(currSparkPropDict["x_position"]) * _ForteUnitConverter;
                double ypos = ICUtility.ConvertToDblICE(currSparkPropDict["y_position"]) * _ForteUnitConverter;
                double zpos = ICUtility.ConvertToDblICE(currSparkPropDict["z_position"]) * _ForteUnitConverter;

                file.WriteLine(@"set_point csys=""Cartesian"" parameter=""xyz"" path=""/project/models/spark_ignition/spark:spark{0}""  ref=""{1}"" value=""{2} cm,{3} cm,{4} cm""", sparkCountid, refFrame, xpos.ToString(System.Globalization.CultureInfo.InvariantCulture), ypos.ToString(System.Globalization.CultureInfo.InvariantCulture), zpos.ToString(System.Globalization.CultureInfo.InvariantCulture));

                sparkCountid++;
            }
        }
        /// <summary>
        /// Optionally chains a further replay file from the setup, then saves the project as
        /// ForteProject.ftsim in the Forte folder next to the ICE folder. The entry points call it
        /// last, so the save captures every earlier command.
        /// </summary>
        internal static void WriteForteSave(StreamWriter file)
        {
            DataContainerReference dataContaineRef = null;
            DataReference currSetupRef = null;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out dataContaineRef, out currSetupRef, null);
            string perIterationJournalFile = Standard.GetEntityPropertyQuery.InvokeAndWait(currSetupRef, "PreIterationJournalForte") as string;

            // Only a non-empty PreIterationJournalForte adds a load_replay. Its directory is
            // discarded and the file name is resolved in the ICE folder, so "D:/work/extra.ftrpl"
            // becomes <ICE folder>/extra.ftrpl.
            if (!(string.IsNullOrEmpty(perIterationJournalFile)))
            {
                perIterationJournalFile = ICUtility.GetICEFolderFilePath(Path.GetFileName(perIterationJournalFile));
                file.WriteLine(@"load_replay file=""{0}"" path=""/project""", perIterationJournalFile);
            }

            // The Forte folder is found the same way as in WriteForteXMLSector: the parent of the
            // ICE folder, plus "Forte".
            string path = ICUtility.GetICEFolderFilePath("temp");
            FileInfo fileInfoObj = new FileInfo(path);
            DirectoryInfo ProjectLocation = fileInfoObj.Directory.Parent;
            string ForteFolderPath = Path.Combine(ProjectLocation.FullName, "Forte");



            ForteFolderPath = Path.Combine(ForteFolderPath, "ForteProject.ftsim");



            file.WriteLine(@"save_as file=""{0}"" path=""/project""", ForteFolderPath);

        }
        /// <summary>
        /// Writes the crank-angle start (atdc) and end (cafin) of the run from the
        /// BasicSettingsForte string. Both start_angle and number_of_ca_to_run must be present.
        /// </summary>
        internal static void BasicSettings(StreamWriter file)
        {
            DataContainerReference dataContaineRef = null;
            DataReference currSetupRef = null;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out dataContaineRef, out currSetupRef, null);
            string basicSetupString = "";
            basicSetupString = Standard.GetEntityPropertyQuery.InvokeAndWait(currSetupRef, "BasicSettingsForte") as string;

            UtilityClass utilityClassObj = new UtilityClass();
            Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();
            utilityClassObj.createPropertyDictionaryFromString(basicSetupString, ref propertyDictionary, ';', '=');

            string writeCommand = "";

            // start_angle is copied as the raw string, not converted.
            writeCommand = string.Format(@"set parameter=""atdc"" path=""/project/simulation_controls"" units=""degrees"" value=""{0}""", propertyDictionary["start_angle"]);
            file.WriteLine(writeCommand);
            // Because of the difference between the Forte Solver cycle numbers (start at 0) and the Fluent/Solver cycle numbers (1 for first cycle) they write to file
            // we have to actally get the end cycle and add 720 to that

            double startangle = ICUtility.ConvertToDblICE(propertyDictionary["number_of_ca_to_run"]);
            double endangle = ICUtility.ConvertToDblICE(propertyDictionary["start_angle"]);
            // The variable named startangle holds number_of_ca_to_run and endangle holds
            // start_angle. When the start is greater than that end value, 720 is added: start 570
            // with 500 gives cafin 1220, while start 570 with 800 gives 800.
            if (endangle > startangle)
            { startangle = startangle + 720; }

            writeCommand = string.Format(@"set parameter=""cafin"" path=""/project/simulation_controls"" units=""degrees"" value=""{0}""", startangle.ToString());

            file.WriteLine(writeCommand);

        }

        /// <summary>
        /// Writes three report and load settings, one per line, as Scheme-style #t/#f flags or a
        /// number, from the BasicSettingsForte string. Each of the three keys must be present.
        /// </summary>
        internal static void OtherSetupSettings(StreamWriter file)
        {
            DataContainerReference dataContaineRef = null;
            DataReference currSetupRef = null;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out dataContaineRef, out currSetupRef, null);
            string basicSetupString = "";
            basicSetupString = Standard.GetEntityPropertyQuery.InvokeAndWait(currSetupRef, "BasicSettingsForte") as string;

            UtilityClass utilityClassObj = new UtilityClass();
            Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();
            utilityClassObj.createPropertyDictionaryFromString(basicSetupString, ref propertyDictionary, ';', '=');

            // solution_load_frequency is converted to an integer and written back unchanged in
            // value, under the same name.
            int solution_save_frequency = ICUtility.ConvertToIntICE(propertyDictionary["solution_load_frequency"]);

            // quick_report is #f only for the exact, case-sensitive text "Complete (Charts &
            // Images)"; any other report type, including an empty one, gives #t.
            if (propertyDictionary["report_type"] == "Complete (Charts & Images)")
            {
                file.WriteLine(@"quick_report #f");
            }
            else
            {
                file.WriteLine(@"quick_report #t");
            }

            file.WriteLine(@"solution_load_frequency {0}", solution_save_frequency.ToString());

            // Only the exact string "Yes" gives #t; "yes" or any other value gives #f.
            if (propertyDictionary["solution_load_parametric"] == "Yes")
            {
                file.WriteLine(@"solution_load_parametric #t");
            }
            else
            {
                file.WriteLine(@"solution_load_parametric #f");
            }
        }

        /// <summary>
        /// Writes a load_chemistry command whose mechanism file is picked by engine type from the
        /// data folder under the REACTION_DIR environment variable. The working directory is the
        /// project's Forte folder.
        /// </summary>
        internal static void ReadChemistry(StreamWriter file)
        {
            DataContainerReference dataContaineRef = null;
            DataReference currSetupRef = null;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out dataContaineRef, out currSetupRef, null);
            string basicSetupString = "";
            basicSetupString = Standard.GetEntityPropertyQuery.InvokeAndWait(currSetupRef, "BasicSettingsForte") as string;

            UtilityClass utilityClassObj = new UtilityClass();
            Dictionary<string, string> propertyDictionary = new Dictionary<string, string>();
            utilityClassObj.createPropertyDictionaryFromString(basicSetupString, ref propertyDictionary, ';', '=');

            // GetEnvironmentVariable returns null when REACTION_DIR is unset, and Path.Combine
            // then throws ArgumentNullException.
            string reactionPath = System.Environment.GetEnvironmentVariable("REACTION_DIR") ;

            string forteVersion = "40141";

            // The subfolder name is "forte" + forteVersion + "_win64"; changing the string changes
            // which install folder the mechanism path points to.
            reactionPath = Path.Combine(reactionPath, "forte" +forteVersion + "_win64");


            // Only an engine_type of exactly "ci_engine" selects the diesel mechanism; every other
            // value, including an empty one, selects the gasoline mechanism.
            if (propertyDictionary["engine_type"] == "ci_engine")
            {
                reactionPath = Path.Combine(reactionPath, "data", "Diesel_1comp_35sp.cks");
            }
            else
            {
                reactionPath = Path.Combine(reactionPath, "data", "Gasoline_1comp_59sp.cks");

            }

            var path = ICUtility.GetICEFolderFilePath("temp");
            FileInfo fileInfoObj = new FileInfo(path);
            DirectoryInfo ProjectLocation = fileInfoObj.Directory.Parent;
            string ForteFolderPath = Path.Combine(ProjectLocation.FullName, "Forte");
            
            // dir is the project's Forte folder and file is the full mechanism path, with
            // prompt="true".
            file.WriteLine(@"load_chemistry dir=""{0}"" file=""{1}"" path=""/project/models/chemistry"" prompt=""true""", ForteFolderPath, reactionPath);

        }
        /// <summary>
        /// Writes one invert_normals command per patch name, so every patch from GetNSListDM(1,
        /// null) has its normals flipped when the journal is replayed.
        /// </summary>
        internal static void InvertNormalJournal(StreamWriter file)
        {
          
            List<string> patchList = new List<string>();
            patchList = ICUtility.GetNSListDM(1, null);


            for (int i = 0; i < patchList.Count; i++)
            {
                file.WriteLine(@"invert_normals path=""/project/geometry"" selection=""{0}""", patchList[i]);
            }
        }

    }
}
