/*
 * Turns the internal-combustion setup stored on the design-points entity into parenthesized text
 * lines for boundary conditions, species, patches and injections, and parses monitor description
 * strings. It also resolves the file paths where settings are saved. Each builder gets the
 * design-points reference from GetICESetupDataRefAndDataContainerRef and asks
 * GetEntityPropertyQuery for one named property: "BoundaryConditions", "Injections",
 * "PatchSettings" or "SpeciesModelSettings". It then splits the stored ";"-separated "name=value"
 * text, maps display names to output keywords, and appends rows to a list or string the caller
 * passes by ref. createBCPropertyLine uses createBCSpeciesString, getBCParameterString and
 * getProfileString for each row, and createInjectionLineList relies on
 * createInjectionPropertyDictionary to prepare each injection's keys first.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.ProjectSchematic.Queries;

using Melmedex.Core.Commands.Standard;

using Melmedex.ProjectSchematic.Commands;
using Melmedex.Utilities;
using Melmedex.ICEngine.GUI;

namespace Melmedex.ICEngine
{
    public partial class ICUtility
    {
        /// <summary>
        /// Builds the species part of a single boundary row from its property dictionary.
        /// oReturnString is reset to "" first, so the caller gets an empty string if the solution
        /// type is not 3, the species settings are empty, or the model name matches none of the
        /// branches. The flamelet and premixed branches may write default "0" entries into the
        /// caller's Properties dictionary.
        /// </summary>
        static internal void createBCSpeciesString(Dictionary<string, string> Properties, ref string oReturnString)
        {
            oReturnString = "";

            DataContainerReference icEngineSolverSettings = null;
            DataReference designPointsReference = null;

            GetICESetupDataRefAndDataContainerRef(out icEngineSolverSettings, out designPointsReference);

            // Species text exists only for solution type 3. For any other type the method leaves
            // oReturnString empty and returns.
            if (getsolutionType() != 3)
                return;

            Dictionary<string, string> speciesModelSetting = new Dictionary<string, string>();
            speciesModelSetting = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(designPointsReference, "SpeciesModelSettings");
            // An empty settings dictionary means no species model is configured, so nothing is
            // emitted. A non-empty one must contain "Species Model", or the lookups below throw
            // KeyNotFoundException.
            if (speciesModelSetting.Count <= 0) return;

            if (speciesModelSetting["Species Model"] == "Laminar Finite Rate")
            {
                string speciesValue = "";
                // Every key that contains "species_" anywhere contributes one pair, in the
                // dictionary's enumeration order. For example, species_o2=0.23 becomes "(o2 0.23)
                // ".
                foreach (string key in Properties.Keys)
                {
                    if (key.IndexOf("species_") >= 0)
                    {
                        string speciesName = key;
                        speciesName = speciesName.Replace("species_", "");
                        speciesValue += string.Format("({0} {1}) ", speciesName, Properties[key]);
                    }
                }

                // With no species keys the result stays empty. Otherwise it is wrapped, for
                // example "(species-mass-fraction (o2 0.23) (n2 0.77) )".
                if (!string.IsNullOrEmpty(speciesValue))
                    oReturnString = "(species-mass-fraction " + speciesValue + ")";
            }
            else if (speciesModelSetting["Species Model"] == "Diesel Unsteady Flamelet")
            {
                // The mode is "no" unless a ProfOption key exists with a value other than
                // "Constant"; in that case the option text itself becomes the mode. If the
                // ProfOption key exists, "Mean Mixture Fraction" must exist too, because it is
                // read below.
                string MeanMixtureFractionMode = "no";
                if (Properties.ContainsKey("Mean Mixture Fraction ProfOption"))
                {
                    if (Properties["Mean Mixture Fraction ProfOption"] != "Constant")
                        MeanMixtureFractionMode = Properties["Mean Mixture Fraction ProfOption"];
                }
                else
                {
                    // Without a ProfOption key the value defaults to "0", so the Format below can
                    // always read this key.
                    Properties["Mean Mixture Fraction"] = "0";
                }



                string MeanMixtureFractionVarianceMode = "no";
                if (Properties.ContainsKey("Mixture Fraction Variance ProfOption"))
                {
                    if (Properties["Mixture Fraction Variance ProfOption"] != "Constant")
                        MeanMixtureFractionVarianceMode = Properties["Mixture Fraction Variance ProfOption"];
                }
                else
                {
                    Properties["Mixture Fraction Variance"] = "0";
                }

                // With no option keys this gives ` (mean-mixture-fraction "no"  0)
                // (mixture-fraction-var  "no"  0) `. The leading space keeps it apart from the row
                // text it is appended to.
                oReturnString = string.Format(" (mean-mixture-fraction \"{0}\"  {1}) (mixture-fraction-var  \"{2}\"  {3}) ",
                   MeanMixtureFractionMode, Properties["Mean Mixture Fraction"],
                   MeanMixtureFractionVarianceMode, Properties["Mixture Fraction Variance"]);

            }
            else if (speciesModelSetting["Species Model"] == "Partial Premixed")
            {
                // Uses the same mode and default rules as the flamelet branch and adds a third
                // triple for the progress variable.
                string MeanMixtureFractionMode = "no";
                if (Properties.ContainsKey("Mean Mixture Fraction ProfOption"))
                {
                    if (Properties["Mean Mixture Fraction ProfOption"] != "Constant")
                        MeanMixtureFractionMode = Properties["Mean Mixture Fraction ProfOption"];
                }
                else
                {
                    Properties["Mean Mixture Fraction"] = "0";
                }

                string MeanMixtureFractionVarianceMode = "no";
                if (Properties.ContainsKey("Mixture Fraction Variance ProfOption"))
                {
                    if (Properties["Mixture Fraction Variance ProfOption"] != "Constant")
                        MeanMixtureFractionVarianceMode = Properties["Mixture Fraction Variance ProfOption"];
                }
                else
                {
                    Properties["Mixture Fraction Variance"] = "0";
                }

                string PremixedVariableProfModel = "no";
                if (Properties.ContainsKey("Progress Variable ProfOption"))
                {
                    if (Properties["Progress Variable ProfOption"] != "Constant")
                        PremixedVariableProfModel = Properties["Progress Variable ProfOption"];
                }
                else
                {
                    Properties["Progress Variable"] = "0";
                }

                // With no option keys present, each of the three values defaults to "0" and each
                // mode is "no".
                oReturnString = string.Format(" (mean-mixture-fraction \"{0}\"  {1}) (mixture-fraction-var  \"{2}\"  {3}) (progress-variable  \"{4}\"  {5}) ",
                    MeanMixtureFractionMode, Properties["Mean Mixture Fraction"],
                    MeanMixtureFractionVarianceMode, Properties["Mixture Fraction Variance"],
                    PremixedVariableProfModel, Properties["Progress Variable"]);
            }


            {
                // An inert-stream clause is appended only for the flamelet and partial-premixed
                // models, and only when "Inert Model" is present and not "Off". Laminar finite
                // rate never gets one.
                bool isInert = false;
                if (speciesModelSetting["Species Model"] == "Diesel Unsteady Flamelet" || speciesModelSetting["Species Model"] == "Partial Premixed")
                {
                    if (speciesModelSetting.ContainsKey("Inert Model"))
                    {
                        if (speciesModelSetting["Inert Model"] != "Off")
                        {
                            isInert = true;
                        }
                    }
                }


                if (isInert)
                {
                    string sInert = "";
                    // Three cases are possible. A non-Constant option emits its own name with
                    // "Inert Stream". A Constant option emits "no" with "Inert Stream". A missing
                    // option emits "no" with 0 and never reads "Inert Stream".
                    if (Properties.ContainsKey("Inert Stream ProfOption"))
                    {
                        if (Properties["Inert Stream ProfOption"] != "Constant")
                        {
 		          sInert = string.Format("(inert-stream \"{0}\"  {1}) ", Properties["Inert Stream ProfOption"], Properties["Inert Stream"]);
                        }
		        else
                        {
                            sInert = string.Format("(inert-stream \"{0}\"  {1}) ", "no", Properties["Inert Stream"]);
		        }
		    }
	            else
	  	    {
                    	 sInert = string.Format("(inert-stream \"{0}\"  {1}) ", "no", 0);
	   	    }

                    // The inert clause always comes after the model-specific fragment.
                    oReturnString = oReturnString + sInert;
                }

            }
        }
        /// <summary>
        /// Rebuilds oLines for one option. Option 1 emits rows for pressure-inlet, pressure-outlet
        /// and mass-flow-inlet boundaries. Option 2 emits a leading "all" row and then wall rows.
        /// Any other option yields an empty list. BcCount numbers the emitted rows one after
        /// another within a single call.
        /// </summary>
        static internal void createBCPropertyLine(int option, ref List<string> oLines)
        {
            int BcCount = 1;//Main doc boundary count starts with 1
            oLines.Clear();

            DataContainerReference icEngineSolverSettings = null;
            DataReference designPointsReference = null;

            GetICESetupDataRefAndDataContainerRef(out icEngineSolverSettings, out designPointsReference);
            // there is no specification for inlet temperature for pressure outlet boundaries. So add this information
            // in all walls and outlet boundaries. (<enthalpy>S_HREF</enthalpy>)
            if (option == 2)
            {
                // The reference value is 300, or 500 for solution type 3. This row always takes
                // number 1, so wall rows in option 2 start at 2.
                double iReferenceTemp=300;
                if(getsolutionType()==3)
                    iReferenceTemp =500;

                string sRowLine = string.Format("\t\t\t( 1  (zone \"all\") (data-profile  \"no\"  {0}) )", iReferenceTemp);
                oLines.Add(sRowLine);
                BcCount++;
            }

            Dictionary<string, string> BcSettings = new Dictionary<string, string>();
            // Maps each boundary name to its settings text. Boundaries whose text is empty are
            // skipped. For every other boundary, the code below expects keys such as Type, Profile
            // Option, Temperature Profile Option and Temperature in the dictionary that
            // createPropertyDictionary fills.
            BcSettings = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(designPointsReference, "BoundaryConditions");

            foreach (string bcname in BcSettings.Keys)
            {
                Dictionary<string, string> BCProperties = new Dictionary<string, string>();

                if (BcSettings[bcname] != "")
                {
                    UtilityClass bcutil = new UtilityClass();
                    bcutil.createPropertyDictionary(bcname, BcSettings, ref  BCProperties);

                    if (BCProperties["Type"] == "pressure-inlet" || BCProperties["Type"] == "pressure-outlet" || BCProperties["Type"] == "mass-flow-inlet")
                    {
                        if (option == 1)
                        {
                            double iytTop = 0;
                            double iytBottom = 0;
                            // GetHydraulicDia fills both values by ref. The turbulence clause
                            // below writes the bottom value before the top value.
                            GetHydraulicDia(bcname, ref iytTop, ref iytBottom);

                            string row = "\t\t\t ( ";
                            row = row + BcCount + " (zone \"" + bcname + "\")  (type \"" + BCProperties["Type"] + "\") ";
                            string sData = "";
                            // The data value is the gauge pressure for both pressure types and the
                            // mass flow rate for mass-flow-inlet.
                            if (BCProperties["Type"] == "pressure-inlet" || BCProperties["Type"] == "pressure-outlet")
                            {
                                sData = BCProperties["Gauge Pressure"];
                            }
                            else if (BCProperties["Type"] == "mass-flow-inlet")
                            {
                                sData = BCProperties["Mass Flow Rate"];
                            }

                            // A Constant option writes the literal value. Any other option text is
                            // turned into quoted words; for example "myprof p" becomes "myprof"
                            // "p" inside (data-profile  "yes"  ...).
                            if (BCProperties["Profile Option"] == "Constant")
                            {
                                row = row + "(data-profile  \"no\"  " + sData + ") ";
                            }
                            else
                            {
                                string sProf = getProfileString(1, BCProperties["Profile Option"]);
                                row = row + "(data-profile  \"yes\"  " + sProf + ") ";
                            }

                            if (BCProperties["Temperature Profile Option"] == "Constant")
                            {
                                row = row + "(temperature-profile  \"no\"  " + BCProperties["Temperature"] + ") ";
                            }
                            else
                            {
                                string sProf = getProfileString(1, BCProperties["Temperature Profile Option"]);
                                row = row + "(temperature-profile  \"yes\"  " + sProf + ") ";
                            }

                            // The keyword "turbulance" is written exactly as spelled here.
                            row = row + "(turbulance \"int-hyd-dia\" " + iytBottom + " " + iytTop + ")";

                            //Species
                            if (getsolutionType() == 3)
                            {
                                string speciesString = "";
                                createBCSpeciesString(BCProperties, ref speciesString);
                                row = row + speciesString + " ";
                            }

                            string parameterString = "";
                            // This may return "", which leaves only spaces before the closing
                            // parenthesis.
                            parameterString = getBCParameterString(BCProperties, bcname);
                            row = row + " " + parameterString;
                            // Closes the "( " opened at the start of the row. For example: ( 2
                            // (zone "in1")  (type "pressure-inlet") (data-profile  "no"  0)
                            // (temperature-profile  "no"  300) (turbulance ...) ).
                            row = row + ")";
                            oLines.Add(row);
                            BcCount++;
                        }
                    }
                    else if (BCProperties["Type"] == "wall")
                    {
                        if (option == 2)
                        {

                            string row = "\t\t\t ( ";
                            row = row + BcCount + " (zone \"" + bcname + "\") ";
                            string slipWall = "";
                            // Because of short-circuit evaluation, "Slipwall" is read only for
                            // solution type 2, so walls of other types do not need that key.
                            if (getsolutionType() == 2 && BCProperties["Slipwall"] == "Yes")
                                slipWall = " (slipwall \"yes\")";

                            string parameterString = "";
                            parameterString = getBCParameterString(BCProperties, bcname);
                            // For walls, data-profile carries the temperature. Each branch closes
                            // the row itself, placing the slipwall flag and the parameter clause
                            // before the final parenthesis.
                            if (BCProperties["Temperature Profile Option"] == "Constant")
                            {
                                row = row + "(data-profile  \"no\"  " + BCProperties["Temperature"] + ")" + slipWall + " " + parameterString + ") ";
                            }
                            else
                            {

                                string sProf = getProfileString(1, BCProperties["Temperature Profile Option"]);
                                row = row + "(data-profile  \"yes\"  " + sProf + ")" + slipWall + " " + parameterString + ") ";
                            }

                            oLines.Add(row);
                            BcCount++;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Collects parameter clauses from keys such as "Gauge Pressure|Parameter" whose value is
        /// not "UnChecked". The text before '|' selects a profile-option key through
        /// ParameterMapping, and a clause is emitted only when that option is "Constant". A prefix
        /// other than the three mapped names throws KeyNotFoundException.
        /// </summary>
        static internal string getBCParameterString(Dictionary<string, string> lBCProperties, string lBCName)
        {
            string parameterString = "";

            Dictionary<string, string> ParameterMapping = new Dictionary<string, string>();
            ParameterMapping["Temperature"] = "Temperature Profile Option";
            ParameterMapping["Gauge Pressure"] = "Profile Option";
            ParameterMapping["Mass Flow Rate"] = "Profile Option";

            foreach (string bccatpropery in lBCProperties.Keys)
            {
                if ((bccatpropery.Contains("|Parameter")) && (lBCProperties[bccatpropery] != "UnChecked"))
                {
                    string[] splitBCProperty = bccatpropery.Split('|');

                    string sProfileOption = ParameterMapping[splitBCProperty[0]];

                    if (lBCProperties[sProfileOption] == "Constant")
                    {
                        string paraStr = "";
                        string bcStr = "";

                        if (splitBCProperty[0] != "Temperature")
                        {
                            paraStr = "data-parameter";
                            // Example: for boundary "in1" of type "pressure-inlet" with Gauge
                            // Pressure 101325, this gives ` (data-parameter "in1-pressure-inlet"
                            // 101325)`.
                            bcStr = lBCName + "-" + lBCProperties["Type"].ToLower();
                        }
                        else
                        {
                            paraStr = "temperature-parameter";
                            // A temperature parameter on "in1" becomes ` (temperature-parameter
                            // "in1-temperature" 300)` when Temperature is 300.
                            bcStr = lBCName + "-temperature";
                        }

                        parameterString += string.Format(" ({0} \"{1}\" {2})", paraStr, bcStr, lBCProperties[splitBCProperty[0]]);
                    }
                }

            }
            // Clauses are wrapped only if at least one was found, giving "(parameter
            // (data-parameter ...))". The double space comes from each clause's own leading space.
            if (!string.IsNullOrEmpty(parameterString))
                parameterString = string.Format("(parameter {0})", parameterString);

            return parameterString;

        }

        /// <summary>
        /// Option 1 splits the text on single spaces and quotes each trimmed piece, joined by one
        /// space: "a b" gives "a" "b", and a doubled space yields an empty "" piece. Any other
        /// option needs at least two pieces and returns the second, followed by the first in
        /// parentheses, inside one pair of quotes: "a b" gives "b(a)". With fewer than two pieces
        /// it throws IndexOutOfRangeException.
        /// </summary>
        static internal string getProfileString(int iOption, string iProfile)
        {
            string sProfile = "";
            string[] splits = iProfile.Split(' ');
            if (iOption == 1)
            {
                for (int i = 0; i < splits.Length; i++)
                {
                    string s = "\"" + splits[i].Trim() + "\"";
                    sProfile = sProfile + s;
                    if (i < splits.Length - 1)
                        sProfile = sProfile + " ";
                }
            }
            else
            {
                sProfile = "\"" + splits[1] + "(" + splits[0] + ")\"";
            }

            return sProfile;

        }

        /// <summary>
        /// Rebuilds oInjectionLines with one row per injection whose settings text is not empty,
        /// numbered from 1 within the call. Location and axis are written as fixed triples, and
        /// every remaining prepared property follows as a "(key value)" pair.
        /// </summary>
        static internal void createInjectionLineList(ref List<string> oInjectionLines)
        {
            int count = 1;
            oInjectionLines.Clear();

            DataContainerReference icEngineSolverSettings = null;
            DataReference designPointsReference = null;

            GetICESetupDataRefAndDataContainerRef(out icEngineSolverSettings, out designPointsReference);

            Dictionary<string, string> injectionSettings = new Dictionary<string, string>();
            injectionSettings = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(designPointsReference, "Injections");

            foreach (string injectionname in injectionSettings.Keys)
            {
                Dictionary<string, string> intProperties = new Dictionary<string, string>();

                if (injectionSettings[injectionname] != "")
                {
                    // This fills the six position and axis keys used below; if any is missing, the
                    // indexer throws.
                    createInjectionPropertyDictionary(injectionname, ref intProperties);

                    string row = "\t\t\t(" + count.ToString();
                    row = row + " (injection-name \"" + injectionname + "\")";
                    row = row + " (injection-location (";
                    row = row + intProperties["X-Position"];

                    row = row + " " + intProperties["Y-Position"];
                    row = row + " " + intProperties["Z-Position"];

                    row = row + "))";
                    row = row + " (injection-axis (";
                    row = row + intProperties["X-Axis"];

                    row = row + " " + intProperties["Y-Axis"];
                    row = row + " " + intProperties["Z-Axis"];

                    row = row + "))";

                    // Removing the coordinates keeps them from being repeated in the generic pair
                    // loop. The remaining pairs follow the dictionary's enumeration order.
                    intProperties.Remove("X-Position");
                    intProperties.Remove("Y-Position");
                    intProperties.Remove("Z-Position");
                    intProperties.Remove("X-Axis");
                    intProperties.Remove("Y-Axis");
                    intProperties.Remove("Z-Axis");
                    foreach (string prop in intProperties.Keys)
                    {
                        row = row + " (" + prop + " " + intProperties[prop] + ")";
                    }
                    // Example row: (1 (injection-name "inj1") (injection-location (0 0 0.01))
                    // (injection-axis (0 0 -1)) (injection-material "fuel") ...).
                    row = row + ")";
                    oInjectionLines.Add(row);
                    count++;
                }
            }
        }
        /// <summary>
        /// Builds one string listing the checked parameters of every injection and resets lParaList
        /// to "" first. Each injection's settings text is parsed with ';' and '=' as separators. An
        /// injection contributes only if at least one of its parameters is emitted.
        /// </summary>
        static internal void createInjectionParamList(ref string lParaList)
        {
            DataContainerReference icEngineSolverSettings = null;
            DataReference designPointsReference = null;

            GetICESetupDataRefAndDataContainerRef(out icEngineSolverSettings, out designPointsReference);

            Dictionary<string, string> intSettings = new Dictionary<string, string>();
            intSettings = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(designPointsReference, "Injections");

            UtilityClass aUtilityClass = new UtilityClass();
            Dictionary<string, string> FileKeys = new Dictionary<string, string>();
            createInjectionFilePropertyDictionary(ref FileKeys);

            Dictionary<string, string> Datamapping = new Dictionary<string, string>();
            Datamapping["Velocity Magnitude"] = "Velocity Profile";
            Datamapping["Cone Angle"] = "Cone Angle Profile";
            Datamapping["Total Flow Rate"] = "Mass Flow Profile";

            lParaList = "";
            foreach (string key in intSettings.Keys)
            {
                Dictionary<string, string> intDictionary = new Dictionary<string, string>();
                aUtilityClass.createPropertyDictionaryFromString(intSettings[key], ref intDictionary, ';', '=');

                string sPara = "";
                int count = 0;
                foreach (string name in intDictionary.Keys)
                {
                    // Any key containing "Parameter" counts. Its base name, the text before '|',
                    // must also appear as a key in FileKeys, or the lookup below throws.
                    if (name.Contains("Parameter"))
                    {
                        string[] splitProperty = name.Split('|');

                        if (intDictionary.ContainsKey(splitProperty[0]))
                        {

                            // Velocity magnitude, cone angle and total flow rate are emitted only
                            // while their profile option is "Constant". The continue skips just
                            // this one parameter, not the whole injection.
                            if (Datamapping.ContainsKey(splitProperty[0]))
                            {
                                string profOption = Datamapping[splitProperty[0]];
                                if (intDictionary[profOption] != "Constant")
                                    continue;
                            }
                            if (intDictionary[name] == "Checked")
                            {
                                sPara += string.Format("({0} {1}) ", FileKeys[splitProperty[0]], intDictionary[splitProperty[0]]);
                                count++;
                            }

                        }
                    }
                }

                if (count > 0)
                {
                    // Example: inj1 with Diameter=1e-5 and "Diameter|Parameter"=Checked gives
                    // ("inj1" (diameter 1e-5) ).
                    lParaList += string.Format("(\"{0}\" {1})", key, sPara);
                }


            }

        }
        /// <summary>
        /// Adds display-name-to-keyword pairs into the caller's dictionary, overwriting any
        /// existing entries. Both "Gauge Pressure" and "Pressure" map to "pressure".
        /// </summary>
        static internal void getPatchQauntityNames(ref Dictionary<string, string> oPatchWriteNames)
        {
             oPatchWriteNames["Gauge Pressure"] = "pressure"; 
	     oPatchWriteNames["Pressure"] = "pressure"; 
             oPatchWriteNames["Temperature"] = "temperature"; 
	     oPatchWriteNames["X Velocity"] = "x-velocity"; 
	     oPatchWriteNames["Y Velocity"] = "y-velocity"; 
	     oPatchWriteNames["Z Velocity"] = "z-velocity"; 
	     oPatchWriteNames["Turbulent Kinetic Energy"] = "k"; 
	     oPatchWriteNames["Turbulent Dissipition Rate"] = "epsilon"; 
	     oPatchWriteNames["Progress Variable"] = "premixc"; 
	     oPatchWriteNames["Mean Mixture Fraction"] = "fmean"; 
	     oPatchWriteNames["Mixture Fraction Variance"] = "fvar";
	     oPatchWriteNames["Inert Variable"] = "inert";
	}
        /// <summary>
        /// Appends one patch row to oLines for each PatchSettings entry that has a quantity. Unlike
        /// the other builders, it does not clear oLines first. Each entry is ";"-separated
        /// "name=value" text, and only the text between the first and second '=' is kept as the
        /// value.
        /// </summary>
        static internal void createPatchPropertyLine(ref List<string> oLines)
        {
            DataContainerReference icEngineSolverSettings = null;
            DataReference designPointsReference = null;

            GetICESetupDataRefAndDataContainerRef(out icEngineSolverSettings, out designPointsReference);

            List<string> patchSettings = new List<string>();
            patchSettings = (List<string>)GetEntityPropertyQuery.InvokeAndWait(designPointsReference, "PatchSettings");

            Dictionary<string, string> patchNames = new Dictionary<string, string>();
            getPatchQauntityNames(ref patchNames);

            string zoneString = "";
            string finalZoneString = "";
            string qaunity = "";
            string valueString = "";
            for (int j = 0; j < patchSettings.Count; j++)
            {
                string strpatchsettings = patchSettings[j];
                // The zone, quantity and value are reset for every entry, so one entry's values
                // never carry over into the next. finalZoneString is rebuilt below.
                zoneString = ""; qaunity = ""; valueString = "";
                string[] lineswithData = strpatchsettings.Split(new char[] { ';' });

                foreach (string lineWithData in lineswithData)
                {
                    string[] splits = lineWithData.Split('=');
                    if (splits.Length >= 2)
                    {
                        if (splits[0] == "zones")
                        {
                            zoneString = splits[1];
                        }
                        else if (splits[0] == "qaunity" || splits[0] == "quantity")
                        {
                            qaunity = splits[1];
                        }
                        else if (splits[0] == "Value")
                        {
                            valueString = splits[1];
                        }
                    }

                }
                string[] splitLast = zoneString.Split(new char[] { ',' });
                if (splitLast.Length > 0)
                {
                    finalZoneString = "";
                    for (int i = 0; i < splitLast.Length; i++)
                    {
                        // Empty names produced by leading, trailing or doubled commas are skipped.
                        if (splitLast[i] != "")
                            finalZoneString = finalZoneString + " \"" + splitLast[i] + "\" ";
                    }

                    if (qaunity != "")
                    {
                        // Commas are stripped before the lookup, so "Temperature," still maps.
                        // Unknown names pass through unchanged and are only lowercased.
                        qaunity = qaunity.Replace(",", "");
                        if (patchNames.ContainsKey(qaunity))
                            qaunity = patchNames[qaunity];

                        // Example: zones=cyl,piston;quantity=Temperature;Value=400 gives
                        // ("temperature"  400  (  "cyl"  "piston"  )) after a newline and four
                        // tabs.
                        string rowline = string.Format("\n\t\t\t\t(\"{0}\"  {1}  ( {2} ))", qaunity.ToLower(), valueString, finalZoneString);
                        oLines.Add(rowline);
                    }
                }



            }
        }
        /// <summary>
        /// Maps injection display names to the keywords createInjectionParamList writes. The three
        /// profile entries map to the text "Constant" rather than to a keyword.
        /// </summary>
        static internal void createInjectionFilePropertyDictionary(ref Dictionary<string, string> oProperties)
        {
            oProperties["Material"] = "material";
            oProperties["Diameter Distribution"] = "rr-distrib";
            oProperties["X-Position"] = "x-pos";
            oProperties["Y-Position"] = "y-pos";
            oProperties["Z-Position"] = "z-pos";
            oProperties["X-Axis"] = "x-axis";
            oProperties["Y-Axis"] = "y-axis";
            oProperties["Z-Axis"] = "z-axis";
            oProperties["Evaporating Species"] = "evaporating-species";
            oProperties["Diameter"] = "diameter";
            oProperties["Temperature"] = "temperature";
            oProperties["Start CA"] = "unsteady-ca-start";
            oProperties["End CA"] = "unsteady-ca-stop";
            oProperties["Cone Angle Profile"] = "Constant";
            oProperties["Cone Angle"] = "cone-angle";
            oProperties["Cone Radius"] = "radius";
            oProperties["Mass Flow Profile"] = "Constant";
            oProperties["Total Flow Rate"] = "total-flow-rate";
            oProperties["Velocity Profile"] = "Constant";
            oProperties["Velocity Magnitude"] = "vel-mag";

            oProperties["Min Diameter"] = "rr-min";
            oProperties["Max Diameter"] = "rr-max";
            oProperties["Mean Diameter"] = "rr-mean";
            oProperties["Spread Param"] = "rr-spread";
            oProperties["Number of Diameter"] = "rr-numdia";

        }
        /// <summary>
        /// Refills oProperties for a single injection from its stored "name=value;" text. An
        /// injection name that is not stored throws KeyNotFoundException. Empty settings return
        /// without clearing oProperties. Unrecognized names are dropped.
        /// </summary>
        static internal void createInjectionPropertyDictionary(string key, ref Dictionary<string, string> oProperties)
        {
            DataContainerReference icEngineSolverSettings = null;
            DataReference designPointsReference = null;

            GetICESetupDataRefAndDataContainerRef(out icEngineSolverSettings, out designPointsReference);

            Dictionary<string, string> injectionSettings = new Dictionary<string, string>();
            injectionSettings = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(designPointsReference, "Injections");

            string settings = injectionSettings[key];
            if (settings == "")
                return;

            oProperties.Clear();
            string[] splitu = settings.Split(new char[] { ';' });

            foreach (string lDataLine in splitu)
            {
                string[] splits = lDataLine.Split('=');
                if (splits.Length >= 2)
                {
                    // Material, evaporating species and diameter distribution are quoted as
                    // strings. The position and axis entries keep their original names so that
                    // createInjectionLineList can pull them out as triples.
                    if (splits[0] == "Material")
                        oProperties["injection-material"] = "\"" + splits[1] + "\"";
                    else if (splits[0] == "Evaporating Species")
                        oProperties["injection-evaporating-species"] = "\"" + splits[1] + "\"";
                    else if (splits[0] == "Diameter Distribution")
                        oProperties["injection-diameter-distribution"] = "\"" + splits[1] + "\"";
                    else if (splits[0] == "X-Position")
                        oProperties[splits[0]] = splits[1];
                    else if (splits[0] == "Y-Position")
                        oProperties[splits[0]] = splits[1];
                    else if (splits[0] == "Z-Position")
                        oProperties[splits[0]] = splits[1];
                    else if (splits[0] == "X-Axis")
                        oProperties[splits[0]] = splits[1];
                    else if (splits[0] == "Y-Axis")
                        oProperties[splits[0]] = splits[1];
                    else if (splits[0] == "Z-Axis")
                        oProperties[splits[0]] = splits[1];
                    else if (splits[0] == "Diameter")
                        oProperties["injection-diameter"] = splits[1];
                    else if (splits[0] == "Temperature")
                        oProperties["injection-temperature"] = splits[1];
                    else if (splits[0] == "Start CA")
                        oProperties["injection-start-CA "] = splits[1];
                    else if (splits[0] == "End CA")
                        oProperties["injection-end-CA"] = splits[1];
                    else if (splits[0] == "Velocity Profile")
                        oProperties["injection-velocity-prof"] = splits[1];
                    else if (splits[0] == "Velocity Magnitude")
                        oProperties["injection-vel-magnitude"] = splits[1];
                    else if (splits[0] == "Cone Angle Profile")
                        oProperties["injection-cone-angle-profile"] = splits[1];
                    else if (splits[0] == "Cone Angle")
                        oProperties["injection-cone-angle"] = splits[1];
                    else if (splits[0] == "Cone Radius")
                        oProperties["injection-cone-radius"] = splits[1];
                    else if (splits[0] == "Mass Flow Profile")
                        oProperties["injection-mass-flow-rate-prof"] = splits[1];
                    else if (splits[0] == "Total Flow Rate")
                        oProperties["injection-total-flow-rate"] = splits[1];
                    else if (splits[0] == "Min Diameter")
                        oProperties["injection-min-dia"] = splits[1];
                    else if (splits[0] == "Max Diameter")
                        oProperties["injection-max-dia"] = splits[1];
                    else if (splits[0] == "Mean Diameter")
                        oProperties["injection-mean-dia"] = splits[1];
                    else if (splits[0] == "Spread Param")
                        oProperties["injection-spread-param"] = splits[1];
                    else if (splits[0] == "Number of Diameter")
                        oProperties["injection-num-of-dia"] = splits[1];
                }


            }
            // All three profile entries must have been parsed, or these lookups throw. "Constant"
            // becomes "#f"; any other value goes through getProfileString option 2, so "vprof vel"
            // becomes "vel(vprof)" in quotes.
            if (oProperties["injection-velocity-prof"] == "Constant")
                oProperties["injection-velocity-prof"] = "#f";
            else
                oProperties["injection-velocity-prof"] = getProfileString(2, oProperties["injection-velocity-prof"]);

            if (oProperties["injection-cone-angle-profile"] == "Constant")
                oProperties["injection-cone-angle-profile"] = "#f";
            else
                oProperties["injection-cone-angle-profile"] = getProfileString(2, oProperties["injection-cone-angle-profile"]);

            if (oProperties["injection-mass-flow-rate-prof"] == "Constant")
                oProperties["injection-mass-flow-rate-prof"] = "#f";
            else
                oProperties["injection-mass-flow-rate-prof"] = getProfileString(2, oProperties["injection-mass-flow-rate-prof"]);

        }
        /// <summary>
        /// Parses a monitor description of ";"-separated "name=value" pairs into the ref outputs.
        /// Outputs whose key is absent keep the caller's value, except pointLoc, which is always
        /// rewritten. "Type" and "zones" are checked outside the else-if chain; they cannot match
        /// the same pair as any other key.
        /// </summary>
        static internal void splitMonitorDesciption(string description, ref string type, ref string reporttype, ref string pointLoc, ref string fieldvariable, ref string zones)
        {

            string[] lineswithEquals = description.Split(new char[] { ';' });
            string sx = "";
            string sy = "";
            string sz = "";
            string sradius = "";
            foreach (string lineWithEquals in lineswithEquals)
            {
                string[] splits = lineWithEquals.Split('=');
                if (splits.Length >= 2)
                {
                    if (splits[0] == "Type")
                    {
                        type = splits[1];
                    }
                    if (splits[0] == "Report Type")
                    {
                        reporttype = splits[1];
                    }
                    else if (splits[0] == "Field Variable")
                    {
                        fieldvariable = splits[1];
                    } 
                    else if (splits[0] == "Point X")
                    {
                        sx = splits[1];
                    }
                    else if (splits[0] == "Point Y")
                    {
                        sy = splits[1];
                    }
                    else if (splits[0] == "Point Z")
                    {
                        sz = splits[1];
                    }
                    else if (splits[0] == "Radius")
                    {
                        sradius = splits[1];
                    }
                    if (splits[0] == "zones")
                    {
                        // A zone list such as "a,b" becomes "a b ", with a trailing space after
                        // every name.
                        string[] splitss = splits[1].Split(new char[] { ',' });

                        zones = "";
                        for (int j = 0; j < splitss.Length; j++)
                        {
                            zones += splitss[j];
                            zones += " ";
                        }

                    }

                }
            }

            // Point values that are absent stay empty in the text. With all four present it reads
            // " prob-dim ( x 1) (y 2) (z 3) (radius 0.5) ".
            pointLoc = string.Format(" prob-dim ( x {0}) (y {1}) (z {2}) (radius {3}) ", sx, sy, sz, sradius);

	    // No Field variable for these surface monitors.
            if (reporttype == "Mass Flow Rate" || reporttype == "Volume" || reporttype == "Mass" || reporttype == "Volume Flow Rate" )
            {
                // The literal text "null" replaces any field variable parsed above.
                fieldvariable = "null";
            }

        }
        /// <summary>
        /// Parses a DPM monitor description into type, fate, quantity and quoted injection names.
        /// An unrecognized "Injection Fate" leaves oInjectionFate and oQauntity unchanged.
        /// </summary>
        static internal void splitDPMMonitorDesciption(string description, ref string type, ref string oInjectionFate, ref string oQauntity, ref string injections)
        {

            string[] lineswithEquals = description.Split(new char[] { ';' });
            string injectionFate = "";
            foreach (string lineWithEquals in lineswithEquals)
            {
                string[] splits = lineWithEquals.Split('=');
                if (splits.Length >= 2)
                {
                    if (splits[0] == "Type")
                    {
                        type = splits[1];
                    }
                    else if (splits[0] == "Injection Fate")
                    {
                        injectionFate = splits[1];
                    }
                    if (splits[0] == "zones")
                    {
                        // Empty entries are dropped and names are lowercased, so "Inj1,,Inj2"
                        // becomes "inj1" "inj2" with trailing spaces.
                        string[] splitss = splits[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        injections = "";
                        for (int j = 0; j < splitss.Length; j++)
                        {
                            injections = injections + string.Format("\"{0}\" ", splitss[j].ToLower());
                        }
                    }
                }
            }
            // Each recognized fate maps to a fixed pair: influid-mass to influid/exit-mass,
            // injected-mass to injected/initial-mass, and vapor-mass to evaporated/initial-mass.
            if (injectionFate == "influid-mass")
            {
                oInjectionFate = "influid";
                oQauntity = "exit-mass";

            }
            else if (injectionFate == "injected-mass")
            {
                oInjectionFate = "injected";
                oQauntity = "initial-mass";
            }
            else if (injectionFate == "vapor-mass")
            {
                oInjectionFate = "evaporated";
                oQauntity = "initial-mass";
            }

        }
        /// <summary>
        /// Without an explicit context this falls back to the current command context. If that is
        /// also null, path is left unchanged.
        /// </summary>
        internal static void getDataSavingLocationPath(ref string path, IProtectedContext context = null)
        {
            if (context == null)
                context = Melmedex.Core.Commands.CurrentContext.AsCommandContext;

            if (context == null)
                return;


            DataContainerReference icEngineSolverSettings = null;
            DataReference designPointsReference = null;
            GetICESetupDataRefAndDataContainerRef(out icEngineSolverSettings, out designPointsReference, context);

            // The system lookup and the updater use the same context as the lookup above.
            DataReference system_ref = Addin.GetSystemReferenceFromContainerReference(context, icEngineSolverSettings);

            // The same system reference is passed for both reference arguments.
            KeyGridUpdater bcs = new KeyGridUpdater(system_ref, system_ref, context);
            bcs.getDataSavingLocationPath(ref path);
            // The clearUpdaters call uses the id of the updater built above and runs only after
            // the path has been read from it.
            KeyGridUpdater.clearUpdaters(bcs.GetUpdaterId());
        }
        /// <summary>
        /// Returns the path of "icSolverSettings.txt" in the add-in directory for the design-point
        /// work directory and the unique directory name of the system's "ICE" container. Unlike
        /// getDataSavingLocationPath, it always uses the current context.
        /// </summary>
        internal static void getsolversettingFilePath(ref string path)
        {
            DataContainerReference icEngineSolverSettings = null;
            DataReference designPointsReference = null;
            GetICESetupDataRefAndDataContainerRef(out icEngineSolverSettings, out designPointsReference);
            DataReference system_ref = Addin.GetSystemReferenceFromContainerReference(Melmedex.Core.Commands.CurrentContext.AsCommandContext, icEngineSolverSettings);
            DataContainerReference c = GetContainerForSystemComponentQuery.InvokeAndWait(system_ref, "ICE");
            var system_dirName = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, c);

            var work_dirName = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.FileManager.DesignPointWorkDirectoryName;

            string addin_directory = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.FileManager.GetAddinDirectoryPath(work_dirName, system_dirName, Addin.AddinName, true);
            string fileName = "icSolverSettings.txt";

            path = Path.Combine(addin_directory, fileName);
        }
        /// <summary>
        /// Follows the same steps as getsolversettingFilePath and differs only in returning
        /// "icBcSettings.txt".
        /// </summary>
        internal static void getbcsettingFilePath(ref string path)
        {
            DataContainerReference icEngineSolverSettings = null;
            DataReference designPointsReference = null;
            GetICESetupDataRefAndDataContainerRef(out icEngineSolverSettings, out designPointsReference);
            DataReference system_ref = Addin.GetSystemReferenceFromContainerReference(Melmedex.Core.Commands.CurrentContext.AsCommandContext, icEngineSolverSettings);
            DataContainerReference c = GetContainerForSystemComponentQuery.InvokeAndWait(system_ref, "ICE");
            var system_dirName = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext, c);

            var work_dirName = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.FileManager.DesignPointWorkDirectoryName;

            string addin_directory = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.FileManager.GetAddinDirectoryPath(work_dirName, system_dirName, Addin.AddinName, true);
            string fileName = "icBcSettings.txt";

            path = Path.Combine(addin_directory, fileName);

        }
    }
}
