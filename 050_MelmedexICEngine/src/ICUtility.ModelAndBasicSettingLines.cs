/*
 * Turns the engine setup's stored properties into sections of a text settings file written as
 * parenthesised key/value lists with #t/#f booleans. Each method that reads data first gets the
 * setup data reference, then queries one named property group ("SpeciesModelSettings",
 * "SpciesData", "PostPlaneImages" or "BasicSettings") and casts the result to a string-to-string
 * dictionary. The write* methods print whole sections straight to the given StreamWriter. The
 * create* and get* methods build lines or fragments that callers assemble. The value of
 * getsolutionType() decides which sections and keys are produced: species, pollutant and
 * boundary-species output is combustion-only, and port-flow switches interval tags to iterations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Melmedex.ICEngine
{
    public partial class ICUtility
    {
        #region Speces Model

        /// <summary>
        /// Writes up to two independent blocks: the NOx parameters, if thermal or prompt NOx is
        /// "Yes", and the soot parameters, if "Soot Model" is "Moss-Brookes". Nothing is written
        /// for non-combustion runs or when either the "Thermal" or the "Prompt" key is absent.
        /// </summary>
        internal static void writePollutantModel(StreamWriter file)
        {
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference oICEDataCRef;
            Melmedex.Core.DataModel.DataReference oICDref; GetICESetupDataRefAndDataContainerRef(out oICEDataCRef, out oICDref);
            
            if (getsolutionType()!=(int)enusDesignType.combustion)
            {
                return;
            }

            Dictionary<string, string> iSpeciesProperty = new Dictionary<string, string>();

            iSpeciesProperty = (Dictionary<string, string>)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(oICDref, "SpeciesModelSettings");

            // Both flags are looked up by indexer below, so without this guard a partially filled
            // settings group would throw instead of silently skipping the pollutant output.
            if (!iSpeciesProperty.ContainsKey("Thermal") || !iSpeciesProperty.ContainsKey("Prompt"))
            {
                return;
            }
            

            // Only this pair of flags gates the NOx line; the soot block further down is checked
            // on its own, so soot can be written even when both NOx flags are "No".
            if (iSpeciesProperty["Thermal"] == "Yes" || iSpeciesProperty["Prompt"] == "Yes")
            {
                // Accumulates space-separated sub-lists. For example, Thermal "Yes", Prompt "No"
                // and 10 post iterations build "(thermal_nox? #t) (prompt_nox? #f)
                // (max_post_iterations 10) ".
                string pollutantModelString = "";

                if (iSpeciesProperty["Thermal"] == "Yes")
                {
                    pollutantModelString += "(thermal_nox? #t) ";
                }
                else
                {
                    pollutantModelString += "(thermal_nox? #f) ";
                }

                if (iSpeciesProperty["Prompt"] == "Yes")
                {
                    string lSpeciesList = "";

                    if (iSpeciesProperty.ContainsKey("NOX Species List"))
                    {
                        // Empty entries are dropped, so "CH4,,C2H6" yields two species. Each one
                        // is quoted and followed by a space, giving "\"CH4\" \"C2H6\" ". If the
                        // key is missing, the list stays empty and fuel_species is written with
                        // nothing inside.
                        string[] Species = iSpeciesProperty["NOX Species List"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        for (int i = 0; i < Species.Length; i++)
                        {
                            lSpeciesList += "\"" + Species[i] + "\" ";
                        }
                    }

                    // The fuel carbon number and equivalence ratio are read by indexer, so the
                    // group must contain both keys whenever prompt NOx is enabled.
                    pollutantModelString += string.Format("(prompt_nox? #t) (fuel_species {0}) (fuel_carbon_no {1}) (equi_ratio {2}) ", lSpeciesList, iSpeciesProperty["Fuel Carbon Number(Nox)"], iSpeciesProperty["Equivalence Ratio"]);
                }
                else
                {
                    pollutantModelString += "(prompt_nox? #f) ";
                }

                // This indexer lookup expects "Number of Post Iterations" to be present whenever a
                // NOx flag is "Yes"; only the soot block below has a fallback for it.
                pollutantModelString += string.Format("(max_post_iterations {0}) ", iSpeciesProperty["Number of Post Iterations"]);

                file.WriteLine("");
                file.WriteLine("");
                // The two blank lines before it and the one after it separate the block from
                // neighbouring sections. The composed sub-lists are wrapped in one extra pair of
                // parentheses.
                file.WriteLine("nox_model_params \t\t({0})", pollutantModelString);
                file.WriteLine("");
            }

            // This lookup is outside the Thermal/Prompt guard, so the "Soot Model" key must exist
            // in every combustion settings group that reached this point.
            if (iSpeciesProperty["Soot Model"] == "Moss-Brookes")
            {
                string number = "";
                if (iSpeciesProperty.ContainsKey("Number of Post Iterations"))
                {
                    number = iSpeciesProperty["Number of Post Iterations"];
                }
                else
                {
                    // Falls back to 10 post iterations when the key is absent, so the soot line is
                    // always complete.
                    number = "10";
                }
                
                file.WriteLine("");
                file.WriteLine("");
                // The fuel species is quoted; the carbon and hydrogen numbers and the iteration
                // count are written raw. The carbon number comes from the soot-specific key, not
                // the NOx one.
                file.WriteLine("soot_model_params \t\t((fuel_species \"{0}\") (fuel_carbon_no {1}) (fuel_h_no {2}) (max_post_iterations {3}))", 
                    iSpeciesProperty["Fuel"], iSpeciesProperty["Fuel Carbon Number(Soot)"], iSpeciesProperty["Fuel Hydrogen Number"], number);
                file.WriteLine("");
            }

        }


        /// <summary>
        /// Writes the ice-combustion-model-param line for combustion runs. It then adds a
        /// flame-speed block for "Partial Premixed" and an inert-model block when the flamelet or
        /// partially premixed model has an inert model other than "Off". An empty settings group
        /// writes nothing.
        /// </summary>
        internal static void writeCombustionModel(StreamWriter file)
        {
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference oICEDataCRef;
            Melmedex.Core.DataModel.DataReference oICDref; GetICESetupDataRefAndDataContainerRef(out oICEDataCRef, out oICDref);
            if (getsolutionType() != (int)enusDesignType.combustion)
            {
                return;
            }

            Dictionary<string, string> iSpeciesProperty = new Dictionary<string, string>();

            iSpeciesProperty = (Dictionary<string, string>)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(oICDref, "SpeciesModelSettings");

            // The count check only catches an entirely empty group. Every key read below by
            // indexer ("Engine Type", "Species Model", "Mixture Material", …) must still be
            // present.
            if (iSpeciesProperty.Count <= 0)
            {
                return;
            }

            // The model name is the engine prefix plus a model suffix; for example "CI Engine"
            // with "Laminar Finite Rate" gives "CI-LFR". An unrecognised species model leaves just
            // "CI-" or "SI-". Only the final else branch below uses this value.
            string lmodel;

            if (iSpeciesProperty["Engine Type"] == "CI Engine")
            {
                lmodel = "CI-";
            }
            else
            {
                lmodel = "SI-";
            }

            if (iSpeciesProperty["Species Model"] == "Laminar Finite Rate")
            {
                lmodel += "LFR";
            }
            else if (iSpeciesProperty["Species Model"] == "Diesel Unsteady Flamelet")
            {
                lmodel += "DUFL";
            }
            else if (iSpeciesProperty["Species Model"] == "Partial Premixed")
            {
                lmodel += "Partially-Premixed";
            }

            string combustionModelString = "";

            // The mixture material is read here for every model, although the partially premixed
            // line does not include it.
            string material = iSpeciesProperty["Mixture Material"];

            if (iSpeciesProperty["Species Model"]=="Diesel Unsteady Flamelet")
            {
                // For the flamelet model the name is fixed as "CI-DUFL" whatever "Engine Type"
                // says.
                combustionModelString = "ice-combustion-model-param (";

                combustionModelString += string.Format(" (model-name \"CI-DUFL\") (mixture-material \"{0}\")", material);

                if (iSpeciesProperty.ContainsKey("Flamelete Parameters"))
                {
                    combustionModelString +=" (flamelet-params ";
                    string flameletss = iSpeciesProperty["Flamelete Parameters"];
                    // The split keeps empty entries so that each value keeps its position. Each
                    // non-empty value at index i is numbered i+2; for example "a,,b" becomes "(2
                    // a) (4 b) ", and the empty middle slot leaves 3 unused.
                    string[] flamelets = flameletss.Split(new char[] { ',' });
                    

                    for (int i = 0; i< flamelets.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(flamelets[i])) 
                        {
                            combustionModelString += string.Format("({0} {1}) ", i+2, flamelets[i]);
                        }
                    }
                    // Closes the flamelet-params list. The next line closes the outer
                    // ice-combustion-model-param list whether or not flamelet parameters were
                    // present.
                    combustionModelString += " )";
                }
                combustionModelString +=")";

            }
            else if(iSpeciesProperty["Species Model"] == "Partial Premixed")
            {
                string p;
                // Any value other than "Yes" selects the G-equation form.
                if (iSpeciesProperty["C Equation"]=="Yes")
                {
                    p = "c-eqn";
                }
                else
                {
                    p = "g-eqn";
                }

                // This form carries the premixed equation and flame speed model but no mixture
                // material.
                combustionModelString =string.Format("ice-combustion-model-param ( (model-name  \"SI-Partially-Premixed\" ) (premixed-eqn \"{0}\") (flame-speed-model \"{1}\") )",p, 
                    iSpeciesProperty["Flame Speed Model"] );
            }
            else
            {
                combustionModelString = string.Format("ice-combustion-model-param ( (model-name \"{0}\") (mixture-material \"{1}\") )", lmodel, material);
            }

            file.WriteLine(combustionModelString);

            //ice-flamespeed-model-param (
            if (iSpeciesProperty["Species Model"] == "Partial Premixed")
            {
                file.WriteLine("");
                file.WriteLine("\nice-flamespeed-model-param (");

                string rr = "";

                // "Zimont" writes its five user-supplied constants. Any other flame speed model
                // writes the "peters" form, which has fixed B1, B3, cs and Ewald exponent
                // coefficients and only the wall damping and Schmidt number taken from settings.
                if (iSpeciesProperty["Flame Speed Model"]=="Zimont")
                {
                    rr = string.Format("\t\t\t(model \"zimont\") (turb-len-scale-const {0}) (turb-flame-speed-const {1}) (stretch-factor-coeff {2}) (wall-damping-coeff {3}) (turb-schmidt-no {4})",
                        iSpeciesProperty["Turbulent Lenght Scale Constant"], iSpeciesProperty["Turbulent Flame Speed Constant"], iSpeciesProperty["Stretch Factor Coefficient"],
                        iSpeciesProperty["Wall Damping Coefficient"], iSpeciesProperty["Turbulent Scmidt Number"]);
                }
                else
                {
                    // The modifier and corrector choices are lower-cased before quoting, so their
                    // stored display text must already match the expected tokens apart from case.
                    rr = string.Format("\t\t\t(model \"peters\") (B1-coeff 2) (B3-coeff 1) (cs-coeff 2) (ewald-corr-exp 0.66) (wall-damping-coeff {0}) (turb-schmidt-no {1}) (blint-modifier \"{2}\")  (ewald-corrector \"{3}\")",
                        iSpeciesProperty["Wall Damping Coefficient"], iSpeciesProperty["Turbulent Scmidt Number"], iSpeciesProperty["Blind Modifier"].ToLower(), iSpeciesProperty["Ewald Corrector"].ToLower());

                    // The flame curvature option is added only to the Peters form, and only when
                    // "G Equation" is "Yes"; the Zimont form never gets it.
                    if (iSpeciesProperty["G Equation"]=="Yes")
                    {
                        rr += string.Format(" (flame-curvature \"{0}\")", iSpeciesProperty["Flame Curvature"].ToLower());
                    }
                }

                file.WriteLine(rr);
                // The closing parenthesis goes on its own line, followed by a newline and tabs,
                // matching the layout of the other blocks in this file.
                file.WriteLine("\t\t\t)\n\t\t");
            } 
            
            //ice-inert-model-param (
            bool isSetInertModel = false;
            // The inert model applies only to the flamelet and partially premixed models. A
            // missing "Inert Model" key counts as off rather than throwing.
            if (iSpeciesProperty["Species Model"] == "Diesel Unsteady Flamelet" || iSpeciesProperty["Species Model"] == "Partial Premixed")
            {
                if (iSpeciesProperty.ContainsKey("Inert Model") && iSpeciesProperty["Inert Model"] != "Off")
                {
                    isSetInertModel = true;
                }
            }

            if (isSetInertModel)
            {
                file.WriteLine("");
                file.WriteLine("\nice-inert-model-param (");

                string jj = "";
                
                // "Fixed H/C Ratio" writes one ratio value. Any other non-"Off" choice is treated
                // as user-specified and collects the per-species entries.
                if (iSpeciesProperty["Inert Model"]=="Fixed H/C Ratio")
                {
                    jj = string.Format("\t\t\t(model \"{0}\") (h-c-ratio {1})", "h-c-ratio", iSpeciesProperty["H/C Ratio"]);
                }
                else
                {
                    string kk = "";

                    // Every key containing "InertSpecies" is taken as one species. The text after
                    // the first hyphen is the species name, so "InertSpecies-CO2" with value "0.4"
                    // adds (\"CO2\" 0.4). A matching key with no hyphen has no second part and
                    // would throw at ss[1].
                    foreach (string s in iSpeciesProperty.Keys)
                    {
                        if (s.Contains("InertSpecies"))
                        {
                            var ss = s.Split(new char[] { '-' }, 2);

                            kk = kk + string.Format(" (\"{0}\" {1})", ss[1], iSpeciesProperty[s]);
                        }
                    }

                    // If no InertSpecies keys exist, the inert-species list is written empty.
                    jj = string.Format("\t\t\t(model \"{0}\") (inert-species {1})", "user-specified", kk);
                }

                file.WriteLine(jj);
                file.WriteLine("\t\t\t)\n\t\t");
            }
            
        }

        /// <summary>
        /// Writes the ice-boundary-species-param block from the "SpciesData" group for combustion
        /// runs. It is skipped for "Laminar Finite Rate" and when either property group is empty.
        /// </summary>
        internal static void writeBoundarySpeciesSection(StreamWriter file)
        {
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference oICEDataCRef;
            Melmedex.Core.DataModel.DataReference oICDref; GetICESetupDataRefAndDataContainerRef(out oICEDataCRef, out oICDref);
            if (getsolutionType() != (int)enusDesignType.combustion)
            {
                return;
            }

            Dictionary<string, string> iSpeciesProperty = new Dictionary<string, string>();

            iSpeciesProperty = (Dictionary<string, string>)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(oICDref, "SpeciesModelSettings");

            if (iSpeciesProperty.Count <= 0)
            {
                return;
            }

            // Under the laminar finite rate model no boundary species block is produced.
            if (iSpeciesProperty["Species Model"] == "Laminar Finite Rate")
            {
                return;
            }

            Dictionary<string, string> iBoundaryProp = new Dictionary<string, string>();

            iBoundaryProp = (Dictionary<string, string>)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(oICDref, "SpciesData");

            
            if (iBoundaryProp.Count <= 0)
            {
                return;
            }

            file.WriteLine("");
            file.WriteLine("");
            file.WriteLine("\nice-boundary-species-param\t\t(");
            var ss = new GUI.UtilityClass();

            string jj = "\t\t\t";

            // Each entry is keyed by a name and holds a comma-separated value. Entries with at
            // least three fields contribute only their first two; for example key "inlet" with
            // "ch4,0.2,x" gives (\"inlet\" \"ch4\" \"0.2\"). Shorter values are skipped silently.
            foreach (string s in iBoundaryProp.Keys)
            {
                var strs = iBoundaryProp[s].Split(new char[] { ',' });

                if (strs.Length >= 3)
                {
                    jj += string.Format("(\"{0}\" \"{1}\" \"{2}\") ", s, strs[0], strs[1]);
                }
            }

            // All entries go on one tab-indented line. If none qualify, the block is written with
            // an empty body.
            file.WriteLine(jj);
            file.WriteLine("\t\t\t)\n\t\t");
        }

        #endregion

        #region injection

        /// <summary>
        /// Writes the ice-injection block with one line per entry from createInjectionLineList,
        /// then an injection_parameter_list line. When there are no injection lines, neither the
        /// block nor the parameter list is written.
        /// </summary>
        internal static void writeInjectionSection(StreamWriter file)
        {
            List<string> injectionLineList = new List<string>();
            createInjectionLineList(ref injectionLineList);

            if (injectionLineList.Count<=0)
            {
                return;
            }

            file.WriteLine("");
            file.WriteLine("");
            file.WriteLine("\nice-injection\t\t(");

            for (int i = 0; i < injectionLineList.Count; i++)
            {
                file.WriteLine(injectionLineList[i]);
            }

            file.WriteLine("\t\t\t)\n\t\t");

            string paramList = "";
            // The parameter list is built only after the injection lines exist. If it comes back
            // empty, the line is still written with empty parentheses.
            createInjectionParamList(ref paramList);
            file.WriteLine("\ninjection_parameter_list \t\t({0})\n\t\t", paramList);
        }

        #endregion injection

        #region POST PLANE IMAGES

        /// <summary>
        /// For port-flow runs, maps the exact text "0" to "#f" so a zero image frequency is written
        /// as off. Any other text, and every value in other solution types, passes through
        /// unchanged; "0.0" is not mapped, because it does not equal 0.0.ToString(), which is "0".
        /// </summary>
        internal static string getImageFequStringstring(string Interval)
        {
            string rString = Interval;
            if (getsolutionType()==(int)enusDesignType.portflow)
            {
                double intervalNumber = 0; if (Interval == intervalNumber.ToString())
                {
                    rString = "#f";
                }
            }
           
            return rString;
        }

        /// <summary>
        /// Applies the same "0" to "#f" mapping to interval bounds, only for port-flow. A start
        /// interval of "0" becomes "(start-iter #f)" while "0.5" stays as written.
        /// </summary>
        internal static string getIntervalstring(string Interval)
        {
            string rString = Interval;
            if (getsolutionType() == (int)enusDesignType.portflow)
            {
                double intervalNumber = 0; if (Interval == intervalNumber.ToString())
                {
                    rString = "#f";
                }
            }

            return rString;
        }

        /// <summary>
        /// Appends one line per post-plane image to oLines. Images whose stored value is empty are
        /// skipped. The properties of each remaining image are unpacked into propDic and written as
        /// nested lists for name, surfaces, view, quantity, optional DPM, intervals, animation,
        /// overlay, table and iso-surfaces.
        /// </summary>
        internal static void createPostPlaneImagePropertyLine(ref List<string> oLines)
        {
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference oICEDataCRef;
            Melmedex.Core.DataModel.DataReference oICDref; GetICESetupDataRefAndDataContainerRef(out oICEDataCRef, out oICDref);

            Dictionary<string, string> iPlaneProperty = new Dictionary<string, string>();

            iPlaneProperty = (Dictionary<string, string>)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(oICDref, "PostPlaneImages");
            GUI.UtilityClass pUtility = new GUI.UtilityClass();
            foreach (string s in iPlaneProperty.Keys)
            {
                Dictionary<string, string> propDic = new Dictionary<string, string>();
                if (iPlaneProperty[s]=="")
                { continue; }

                // propDic is built per plane from that plane's entry. All keys read by indexer
                // below ("Qauntity", "surfaces", "View", "Start Interval", "End Interval",
                // "Fequency", "Animation", "Table") must be in it.
                pUtility.createPropertyDictionary(s, iPlaneProperty, ref propDic);

                string Qauntity = ""; Qauntity = GetQaunityWriteName(propDic["Qauntity"]);

                string outLine = "\t\t\t( ";

                outLine = outLine + "(name \"" + s + "\")\t ";

                outLine += "(surfaces (";
                // Empty surface names are skipped, each remaining one is quoted, and the trailing
                // space is trimmed, so "a,,b" becomes "\"a\" \"b\"" inside the surfaces list.
                string[] surfs = propDic["surfaces"].Split(new char[] { ',' });

                string surString = "";

                for (int ss = 0; ss < surfs.Length; ss++)
                {
                    if (surfs[ss] != "")
                    {
                        surString = surString + "\"" + surfs[ss] + "\" ";
                    }
                }

                surString = surString.Trim();

                outLine = outLine + surString + "))\t ";

                outLine = outLine + "(view \"" + propDic["View"] + "\")\t ";

                outLine = outLine + "(quantities (\"" + Qauntity + "\" ))\t ";

                // The DPM injection sub-list is only considered in combustion runs. A missing
                // "DPM" key counts as off.
                if (getsolutionType() == (int)enusDesignType.combustion)
                {
                    if (propDic.ContainsKey("DPM") && propDic["DPM"] == "Yes")
                    {
                        outLine = outLine + "(dpm  (injection (\"" + propDic["Injection"] + "\"))) ";
                    }
                }


                string startinterval =  getIntervalstring(propDic["Start Interval"]);
                string endinterval = getIntervalstring(propDic["End Interval"]);
                string ImageFequ = getImageFequStringstring(propDic["Fequency"]);

                // Port-flow intervals are tagged by iteration (start-iter/end-iter); the other
                // solution types use start-CA/end-CA. The values come from the helpers above, so a
                // "0" becomes #f only under port-flow.
                if (getsolutionType()==(int)enusDesignType.portflow)
                {
                    outLine += "(interval-tag (start-iter " + startinterval + ") (end-iter " + endinterval + ") (frequency " + ImageFequ + "))\t ";
                }
                else
                {
                    outLine += "(interval-tag (start-CA " + startinterval + ") (end-CA " + endinterval + ") (frequency " + ImageFequ + "))\t ";
                }

                outLine += "(anim-properties (animation? ";

                if (propDic["Animation"] == "Yes")
                {
                    outLine += "#t))\t ";
                }
                else
                {
                    outLine += "#f))\t ";
                }

                // Overlay is optional; a missing key writes "(overlay #f)".
                if (propDic.ContainsKey("Overlay With Vectors") && propDic["Overlay With Vectors"] == "Yes")
                {
                    outLine += "(overlay #t)\t ";
                }
                else
                {
                    outLine += "(overlay #f)\t ";
                }

                // Columns, rows and tag are read only when the table is enabled, so those keys are
                // needed just in that case.
                if (propDic["Table"] == "Yes")
                {
                    outLine += "(table-properties (table? #t) (columns " + propDic["Columns"] + ") (rows " + propDic["Rows"] + ")\t (tag \"" + propDic["Tag"] + "\"))";
                }
                else
                {
                    outLine += "(table-properties (table? #f))";
                }

                // When none of the plane's surfaces is an iso-surface this is empty, and the line
                // still ends with a space before the closing parenthesis.
                string isoList = getIsoSurfaceStringList(propDic);

                outLine = outLine + " " + isoList +" )";

                oLines.Add(outLine);
            }
            
        }

        /// <summary>
        /// Builds the iso-surface sub-list for the plane's surfaces. Each surface name found in the
        /// project's iso-surface list becomes one entry, and its stored property string is unpacked
        /// to read the quantity and the value mode. Returns an empty string when no surface
        /// matches.
        /// </summary>
        internal static string getIsoSurfaceStringList(Dictionary<string, string> iProperties)
        {
            string IsoSet = "";
            List<string> oNameList = new List<string>();
            Dictionary<string, string> isoSurfaceDict = new Dictionary<string, string>();

            getIsoSurfaceList(ref oNameList);
            getIsoSurfaceDictionary(ref isoSurfaceDict);

            GUI.UtilityClass pUtility = new GUI.UtilityClass();
            string[] surfs = iProperties["surfaces"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in surfs)
            {
                if (oNameList.Contains(s))
                {
                    Dictionary<string, string> oSProperty = new Dictionary<string, string>();

                    // The name list and the dictionary come from separate calls, so any name in
                    // oNameList must also be a key of isoSurfaceDict or this lookup throws.
                    pUtility.createPropertyDictionaryFromString(isoSurfaceDict[s], ref oSProperty);

                    string Qauntity = ""; Qauntity = GetQaunityWriteName(oSProperty["Qauntity"]);

                    string inputType = ""; string percentString = "";

                    // "Absolute Value" writes the absolute value; any other input mode is written
                    // as a percentage of range. For example, a surface "iso1" at 50 percent gives
                    // ((name \"iso1\") (quantity \"…\") (percentage 50)).
                    if (oSProperty["Iso Value Input"] == "Absolute Value")
                    {
                        inputType = "absolute";
                        percentString = oSProperty["Absolute Value"];
                    }
                    else
                    {
                        inputType = "percentage";
                        percentString = oSProperty["Percentage of Range"];
                    }

                    // The format arguments are ordered quantity, name, mode and value, but the
                    // placeholders put the name ({1}) first in the output.
                    IsoSet = IsoSet + String.Format("((name \"{1}\") (quantity \"{0}\") ({2} {3})) ", Qauntity, s, inputType, percentString);
                }
            }

            // The wrapper is added only when at least one surface matched, so callers get ""
            // rather than an empty (iso-surface ) list.
            if (!string.IsNullOrEmpty(IsoSet))
            {
                IsoSet = string.Format("(iso-surface {0})", IsoSet.Trim());
            }

            return IsoSet;
        }

        #endregion

        #region Basics

        /// <summary>
        /// Maps display property names to the keys written in the file. Some targets keep a
        /// trailing space (for example "auto-save-type "), which ends up before the tab separator
        /// in the output line. Every key that getBasicsettingPropertystring can return has an entry
        /// here.
        /// </summary>
        internal static void createBasicStPropertyfileNameDictionary(ref Dictionary<string, string> oProprtyNames)
        {
            // The dictionary is cleared and rebuilt on each call, so a reused caller dictionary
            // never keeps stale entries.
            oProprtyNames.Clear();

            oProprtyNames["Solution Type"] = "solution-type";
            oProprtyNames["Combustion Simulation Type"] = "combustion_simulation_type";
            oProprtyNames["Initialize Flow"] = "initialize-flow?";
            oProprtyNames["Engine Speed"] = "rpm";
            oProprtyNames["Data Sampling"] = "data-sampling?";
            oProprtyNames["Report Mesh"] = "report-mesh?";
            oProprtyNames["Report Urf"] = "report-urf?";
            oProprtyNames["Set Default Models"] = "set-default-models?";
            oProprtyNames["Initialize FMG"] = "initialize-fmg?";
            oProprtyNames["Auto Save Type"] = "auto-save-type ";
            oProprtyNames["Auto Save Frequency"] = "auto-save-freq ";
            oProprtyNames["Number Of CA to Run"] = "num-of-CA ";

            oProprtyNames["ICE Swirl Number"] = "ice-swirl-number";
            oProprtyNames["ICE Chemkin File"] = "ice-chemkin-file";
            oProprtyNames["ICE Thermal Data File"] = "ice-therm-data-file";

            oProprtyNames["Deactivate Port"] = "deactivate-port? ";
            oProprtyNames["Tolerance Angle"] = "activation_angle_tolerence";

        }

        /// <summary>
        /// Returns the ordered basic-setting keys to write for the current solution type, and that
        /// order becomes the order of the output lines. Any allption value other than 1 uses the
        /// solution-type lists. An unknown solution type with allption 0 returns an empty list.
        /// </summary>
        internal static List<string> getBasicsettingPropertystring(Dictionary<string, string> iBasicSettingProperty, int allption = 0)
        {
            List<string> basickeyList = new List<string>();

            if (getsolutionType() == (int)enusDesignType.combustion)
            {
                basickeyList.Add("Solution Type");
                basickeyList.Add("Combustion Simulation Type");
                basickeyList.Add("Initialize Flow");
                basickeyList.Add("Set Default Models");
                basickeyList.Add("Data Sampling");
                basickeyList.Add("Auto Save Type");
                basickeyList.Add("Auto Save Frequency");
                // Port deactivation is offered in combustion only for the full-engine full-cycle
                // simulation with the beta flag set. The tolerance angle is added only when
                // "Deactivate Port" is explicitly "Yes".
                if (getCombustionSolutionType() == (int)enuscomsotype.fullenginefullcycle && isBetaFlag())
                {
                    basickeyList.Add("Deactivate Port");

                    if (iBasicSettingProperty.ContainsKey("Deactivate Port") && iBasicSettingProperty["Deactivate Port"] == "Yes")
                    {
                        basickeyList.Add("Tolerance Angle");
                    }
                }
                basickeyList.Add("Engine Speed");  
                basickeyList.Add("Number Of CA to Run");

                basickeyList.Add("ICE Swirl Number");
                basickeyList.Add("ICE Chemkin File");
                basickeyList.Add("ICE Thermal Data File");
            }
            else if (getsolutionType() == (int)enusDesignType.cold_flow)
            {
                basickeyList.Add("Solution Type");
                basickeyList.Add("Initialize Flow");
                basickeyList.Add("Set Default Models");
                basickeyList.Add("Auto Save Type");
                basickeyList.Add("Auto Save Frequency");
                // Cold flow needs only the beta flag for port deactivation; there is no
                // simulation-type condition.
                if (isBetaFlag())
                {
                    basickeyList.Add("Deactivate Port");

                    if (iBasicSettingProperty.ContainsKey("Deactivate Port") && iBasicSettingProperty["Deactivate Port"] == "Yes")
                    {
                        basickeyList.Add("Tolerance Angle");
                    }
                }
                basickeyList.Add("Engine Speed");
                basickeyList.Add("Number Of CA to Run");
            }
            else if (getsolutionType() == (int)enusDesignType.portflow)
            {
                basickeyList.Add("Solution Type");
                basickeyList.Add("Initialize Flow");
                basickeyList.Add("Set Default Models");

                basickeyList.Add("Initialize FMG");
            }

            // With allption 1, the per-type list is discarded and replaced by every key in a fixed
            // order, including the port and tolerance keys, whatever the solution type or beta
            // flag.
            if (allption == 1)
            {
                basickeyList.Clear();

                basickeyList.Add("Solution Type");
                basickeyList.Add("Combustion Simulation Type");
                basickeyList.Add("Initialize Flow");
                basickeyList.Add("Engine Speed");
                basickeyList.Add("Data Sampling");
                basickeyList.Add("Set Default Models");
                basickeyList.Add("Initialize FMG");
                basickeyList.Add("Auto Save Type");
                basickeyList.Add("Auto Save Frequency");
                basickeyList.Add("Number Of CA to Run");

                basickeyList.Add("ICE Swirl Number");
                basickeyList.Add("ICE Chemkin File");
                basickeyList.Add("ICE Thermal Data File");

                basickeyList.Add("Deactivate Port");
                basickeyList.Add("Tolerance Angle");

            }


            return basickeyList;
        }

        /// <summary>
        /// Sets lList to an in_cylinder_parameter_list line built from basic settings flagged as
        /// parameters. lList is left untouched when no setting is flagged, so callers should
        /// pre-initialise it.
        /// </summary>
        internal static void getBasicSettingParameterList(ref string lList)
        {
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference oICEDataCRef;
            Melmedex.Core.DataModel.DataReference oICDref; GetICESetupDataRefAndDataContainerRef(out oICEDataCRef, out oICDref);

            Dictionary<string, string> iBasicSettingProperty = new Dictionary<string, string>();

            iBasicSettingProperty = (Dictionary<string, string>)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(oICDref, "BasicSettings");
            Dictionary<string, string> propertyNames = new Dictionary<string, string>();
            createBasicStPropertyfileNameDictionary(ref propertyNames);

            string paramList = "";
            int paramCount = 0;

            // A flag key has the form "<setting>|...Parameter..." with the value "Checked". The
            // text before the first '|' must be a basic-setting key present in the data and in the
            // name map. For example "Engine Speed|Parameter" = "Checked" with "Engine Speed" =
            // "1200" adds "(rpm 1200) ".
            foreach (var s in iBasicSettingProperty.Keys)
            {
                if (s.Contains("Parameter"))
                {
                    var ss = s.Split(new char[] { '|' });
                    if (iBasicSettingProperty.ContainsKey(ss[0]) && iBasicSettingProperty[s] == "Checked")
                    {
                        paramList += string.Format("({0} {1}) ", propertyNames[ss[0]], iBasicSettingProperty[ss[0]]);
                        paramCount++;
                    }
                }
            }

            if (paramCount > 0) lList = string.Format("in_cylinder_parameter_list \t\t({0})", paramList);
        }

        internal static void createBasicStPropertyfileLine(ref List<string> oProprtyLine)
        {
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference oICEDataCRef;
            Melmedex.Core.DataModel.DataReference oICDref; GetICESetupDataRefAndDataContainerRef(out oICEDataCRef, out oICDref);

            Dictionary<string, string> iBasicSettingProperty = new Dictionary<string, string>();

            iBasicSettingProperty = (Dictionary<string, string>)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(oICDref, "BasicSettings");

            Dictionary<string, string> iPSModeProperty = new Dictionary<string, string>();

            iPSModeProperty = (Dictionary<string, string>)Melmedex.Core.Commands.Standard.GetEntityPropertyQuery.InvokeAndWait(oICDref, "SpeciesModelSettings");

            Dictionary<string, string> propertyNames = new Dictionary<string, string>();

            createBasicStPropertyfileNameDictionary(ref propertyNames);

            List<string> omarklist = getBasicsettingPropertystring(iBasicSettingProperty);

            Dictionary<string,string> defaultPropertyDict = new Dictionary<string,string>();
            getDefaulfBasicSettingDictionary(ref defaultPropertyDict);
            // Keys missing from the stored settings are filled from the default dictionary before
            // conversion. A key missing from both still throws when its branch reads it by
            // indexer.
            for (int i = 0; i < omarklist.Count; i++)
            {
                if (!iBasicSettingProperty.ContainsKey(omarklist[i]))
                {
                    if (defaultPropertyDict.ContainsKey(omarklist[i]))
                    {
                        iBasicSettingProperty[omarklist[i]] = defaultPropertyDict[omarklist[i]];
                    }
                    
                }
                
                string iValue = "";
                if (omarklist[i] == "Solution Type")
                {
                    // The solution type comes from getsolutionType() rather than the stored text,
                    // so the written value always matches the branch used to build the key list.
                    if (getsolutionType() == (int)enusDesignType.cold_flow) { iValue = "\"cold-flow\""; }
                    else if (getsolutionType() == (int)enusDesignType.portflow) { iValue = "\"port-flow\""; }
                    else if (getsolutionType() == (int)enusDesignType.combustion) { iValue = "\"combustion\""; }
                }
                else if (omarklist[i] == "Combustion Simulation Type")
                {
                    // Combustion types 1, 2 and 3 map to sector, full-engine full-cycle and
                    // full-engine IVC-to-EVO. Any other value writes an empty value after the key.
                    if (getCombustionSolutionType() == 1) { iValue = "\"sector\""; }
                    else if (getCombustionSolutionType() == 2) { iValue = "\"full_engine_full_cycle\""; }
                    else if (getCombustionSolutionType() == 3) { iValue = "\"full_engine_ivc_to_evo\""; }

                }
                else if (omarklist[i] == "Initialize Flow")
                {
                    if (iBasicSettingProperty[omarklist[i]] == "Yes") { iValue = "#t"; }
                    else { iValue = "#f"; }
                }
                else if (omarklist[i] == "Engine Speed")
                {
                    iValue = iBasicSettingProperty[omarklist[i]];
                }
                else if (omarklist[i] == "Data Sampling")
                {
                    if (iBasicSettingProperty[omarklist[i]] == "Yes") { iValue = "#t"; }
                    else { iValue = "#f"; }
                }
                else if (omarklist[i] == "Report Mesh")
                {
                    if (iBasicSettingProperty[omarklist[i]] == "Yes") { iValue = "#t"; }
                    else { iValue = "#f"; }
                }
                else if (omarklist[i] == "Report Urf")
                {
                    if (iBasicSettingProperty[omarklist[i]] == "Yes") { iValue = "#t"; }
                    else { iValue = "#f"; }
                }
                else if (omarklist[i] == "Set Default Models")
                {
                    if (iBasicSettingProperty[omarklist[i]] == "Yes") { iValue = "#t"; }
                    else { iValue = "#f"; }
                }
                else if (omarklist[i] == "Initialize FMG")
                {
                    if (iBasicSettingProperty[omarklist[i]] == "Yes") { iValue = "#t"; }
                    else { iValue = "#f"; }
                }
                else if (omarklist[i] == "Auto Save Type")
                {
                    // Only "Time" writes \"time\"; every other stored value is written as \"CA\".
                    if (iBasicSettingProperty[omarklist[i]] == "Time") { iValue = "\"time\""; }
                    else { iValue = "\"CA\""; }
                }
                else if (omarklist[i] == "Auto Save Frequency")
                {
                    // A stored frequency of exactly "0" disables auto-save by writing #f. Other
                    // text, including "0.0", is written as stored.
                    double checkValue = 0;
                    if (iBasicSettingProperty[omarklist[i]] == checkValue.ToString())
                    {
                        iValue = "#f";
                    }
                    else
                    {
                        iValue = iBasicSettingProperty[omarklist[i]];
                    }
                    
                }
                else if (omarklist[i] == "Number Of CA to Run")
                {
                    iValue = iBasicSettingProperty[omarklist[i]];
                }
                else if (omarklist[i] == "ICE Swirl Number")
                {
                    iValue = iBasicSettingProperty[omarklist[i]];
                }
                else if (omarklist[i] == "ICE Chemkin File")
                {
                    // An empty path, or a "Material Input" equal to the compared literal, writes
                    // #f. Otherwise the path is quoted. This reads the species group's "Material
                    // Input" key even in cold-flow output when allption lists include this key.
                    if (iBasicSettingProperty[omarklist[i]]=="" || iPSModeProperty["Material Input"]=="Fluent")
                    {
                        iValue = "#f";
                    }
                    else
                    {
                        iValue = "\""+iBasicSettingProperty[omarklist[i]] +"\"";
                    }
                }
                else if (omarklist[i] == "ICE Thermal Data File")
                {
                    if (iBasicSettingProperty[omarklist[i]]=="" || iPSModeProperty["Material Input"]=="Fluent")
                    {
                        iValue = "#f";
                    }
                    else
                    {
                        iValue = "\""+iBasicSettingProperty[omarklist[i]] +"\"";
                    }
                }
                else if (omarklist[i] == "Deactivate Port")
                {
                    // The stored Yes/No choice is overridden to #f whenever the beta flag is off,
                    // so the written flag stays off without beta.
                    if (iBasicSettingProperty[omarklist[i]] == "Yes") 
                    { 
                        iValue = "#t"; 
                    }
                    else 
                    { 
                        iValue = "#f"; 
                    }
                    
                    if (!isBetaFlag())
                    { 
                        iValue = "#f"; 
                    }
                }
                else if (omarklist[i] == "Tolerance Angle")
                {
                    iValue = iBasicSettingProperty[omarklist[i]];
                }

                // The file key comes from the name map. Keys with a trailing space in the map
                // therefore produce a space before the tabs.
                oProprtyLine.Add(propertyNames[omarklist[i]] + "\t\t" + iValue);
            }

            createNonUIBasicStPropertyfileLine(ref oProprtyLine);

        }

        /// <summary>
        /// Appends the settings that the user cannot edit: mesh and under-relaxation reporting are
        /// off for port-flow and on otherwise. Default under-relaxation and boundary-condition
        /// setup are always on.
        /// </summary>
        internal static void createNonUIBasicStPropertyfileLine(ref List<string> oProprtyLine)
        {
            
            if (getsolutionType()==(int)enusDesignType.portflow)
            {
                oProprtyLine.Add("report-mesh?\t" + "#f");
                oProprtyLine.Add("report-urf?\t\t" + "#f"); 
            }
            else
            {
                oProprtyLine.Add("report-mesh?\t" + "#t");
                oProprtyLine.Add("report-urf?\t\t" + "#t"); 
            }

            oProprtyLine.Add("set-default-urf?\t" + "#t");
            oProprtyLine.Add("set-bc?\t\t" + "#t");
        }

        #endregion Basics
    }
}
