/*
 * Fills an engine setup's stored properties with default values and builds its crank-angle
 * time-step profile. Each method finds the setup's DataReference through
 * GetICESetupDataRefAndDataContainerRef, reads properties with GetEntityPropertyQuery and writes
 * them back with SetEntityPropertyCommand, so the property store is the only state they share.
 * Most initializers fill a property only when its stored value is empty, which leaves existing
 * values in place. Time steps are built in stages: valve, layer and injection windows are stored
 * as TimeStepEvents entries of start, duration and step, and ForgeTimeStepProfile then turns them
 * into the paired TIMESTEP Angle and TIMESTEP Size profiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.ICEngine.GUI;
using Melmedex.UI.Toolkit;

namespace Melmedex.ICEngine
{
    public partial class ICUtility 
    {
        
        /// <summary>
        /// Writes default species model settings only when getsolverType returns 1 and
        /// SpeciesModelSettings is still empty, so calling it again never overwrites stored
        /// settings.
        /// </summary>
        internal static void InitializeCombustionModel()
        {
            int sType = ICUtility.getsolverType();
            if (sType != 1) return;

            DataReference dRef;
            DataContainerReference dataContainerRef;
            GetICESetupDataRefAndDataContainerRef(out dataContainerRef, out dRef);
            Dictionary<string, string> speciesPropDict = new Dictionary<string, string>();

            speciesPropDict = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(dRef, "SpeciesModelSettings");
            // A non-empty dictionary is left exactly as stored.
            if (speciesPropDict.Count != 0)
            {
                return;
            }

            speciesPropDict["Engine Type"] = "CI Engine";
            speciesPropDict["Species Model"] = "Laminar Finite Rate";
            speciesPropDict["Material Input"] = "Fluent";
            speciesPropDict["Mixture Material"] = "n-heptane-air";
            string thermalDBFilePath = GetFluentThermalDBFilePath();
            // The stored file entry is the value CopyAndRegisterICEFile returns for the path from
            // GetFluentThermalDBFilePath; getDefaulfBasicSettingDictionary later copies this entry
            // into ICE Thermal Data File.
            speciesPropDict["Thermal Data File"] = CopyAndRegisterICEFile(thermalDBFilePath, null);

            SetEntityPropertyCommand.InvokeAndWait(dRef, "SpeciesModelSettings", speciesPropDict);


        }


        /// <summary>
        /// Seeds the SpciesData property for the mixture named in SpeciesModelSettings, and only
        /// when SpciesData is empty. SpeciesModelSettings must already hold Mixture Material, as
        /// InitializeCombustionModel writes it, or the dictionary lookup throws
        /// KeyNotFoundException.
        /// </summary>
        internal static void InitializeSpeciesData()
        {
            DataReference dRef;
            DataContainerReference dataContainerRef;
            GetICESetupDataRefAndDataContainerRef(out dataContainerRef, out dRef);
            Dictionary<string, string> speciesDataDict = new Dictionary<string, string>();
            Dictionary<string, string> speciesModelDict = new Dictionary<string, string>();

            speciesDataDict = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(dRef, "SpciesData");
            speciesModelDict = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(dRef, "SpeciesModelSettings");

            if (speciesDataDict.Count != 0)
            {
                return;
            }

            List<string> speciesList = GetSpceiesListFromFluentDataBase(speciesModelDict["Mixture Material"]);
            

            // Only the first species, n2 and o2 get entries; every other species is left out. The
            // index test comes first, so n2 or o2 in first place would get 1,0,0. Example: the
            // list c7h16, o2, n2, co2 yields c7h16=1,0,0, o2=0,0.233,0, n2=0,0.767,0 and nothing
            // for co2.
            for (int i = 0; i < speciesList.Count; i++)
            {
                if (i == 0)
                {
                    speciesDataDict[speciesList[i]] = "1,0,0";
                }
                else
                {
                    if (speciesList[i] == "n2")
                    {
                        speciesDataDict[speciesList[i]] = "0,0.767,0";
                    }
                    else if (speciesList[i] == "o2")
                    {
                        speciesDataDict[speciesList[i]] = "0,0.233,0";
                    }
                }
            }

            // An empty species list leaves the written dictionary empty, so a later call runs the
            // seeding again.
            SetEntityPropertyCommand.InvokeAndWait(dRef, "SpciesData", speciesDataDict);


        }

        /// <summary>
        /// Prepares default solver settings for a combustion case. It reads eight setup properties,
        /// fills monitors and post-plane images only where their stored dictionaries are empty, and
        /// completes the basic settings. It then writes everything back and sets injection and
        /// spark defaults.
        /// </summary>
        internal static void InitializeDefaultSolverSettingSectorCombustion()
        {

            Dictionary<string, string> bcD = new Dictionary<string, string>();
            Dictionary<string, string> mD = new Dictionary<string, string>();
            Dictionary<string, string> imD = new Dictionary<string, string>();
            Dictionary<string, string> isD = new Dictionary<string, string>();
            Dictionary<string, string> isrD = new Dictionary<string, string>();
            Dictionary<string, string> sddP = new Dictionary<string, string>();

            List<string> patchNameList = new List<string>();
            Dictionary<string, string> speciesModelSettings = new Dictionary<string, string>();


            DataReference drICE;
            DataContainerReference dataContainerRef;
            GetICESetupDataRefAndDataContainerRef(out dataContainerRef, out drICE);

            bcD = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(drICE, "BoundaryConditions");
            mD = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(drICE, "MonitorSettings");
            imD = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(drICE, "PostPlaneImages");
            isD = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(drICE, "Sparks");
            isrD = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(drICE, "BasicSettings");
            patchNameList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(drICE, "PatchSettings");
            speciesModelSettings = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(drICE, "SpeciesModelSettings");
            sddP = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(drICE, "SpciesData");


            SetEntityPropertyCommand.InvokeAndWait(drICE, "SpeciesModelSettings", speciesModelSettings);


            // GetNSList(2) supplies the zones used in the monitor definitions, and GetNSList(1)
            // supplies the surface names scanned for post-plane surfaces.
            List<string> nslCprsr = ICUtility.GetNSList(2);
            List<string> nslPiston = ICUtility.GetNSList(1);

            string zonesCprsr = "";
           
            // Each name gets a trailing comma. Names a and b therefore give zones=a,b,; in every
            // monitor string, and an empty list gives zones=;.
            for (int i = 0; i < nslCprsr.Count; i++)
            {
                zonesCprsr += nslCprsr[i] + ",";
            }
            
            // Monitors are defined only when none are stored, so existing monitor settings are
            // kept unchanged.
            if (mD.Count==0)
            {
                mD["max-temp-mon"] = "Type=Volume;Report Type=Max;Field Variable=Temperature;zones=" + zonesCprsr + ";";
                mD["max-pres-mon"] = "Type=Volume;Report Type=Max;Field Variable=Pressure;zones=" + zonesCprsr + ";";
                mD["max-vel-mon"] = "Type=Volume;Report Type=Max;Field Variable=Velocity;zones=" + zonesCprsr + ";";
                mD["mass-mon"] = "Type=Volume;Report Type=Volume Integral;Field Variable=Density;zones=" + zonesCprsr + ";";
                mD["vol-avg-pres-mon"] = "Type=Volume;Report Type=Volume-Average;Field Variable=Pressure;zones=" + zonesCprsr + ";";
                mD["vol-avg-temp-mon"] = "Type=Volume;Report Type=Volume-Average;Field Variable=Temperature;zones=" + zonesCprsr + ";";
                mD["mass-avg-tke-mon"] = "Type=Volume;Report Type=Mass-Average;Field Variable=Turbulent Kinetic Energy;zones=" + zonesCprsr + ";";
                mD["mesh-skewness-mon"] = "Type=Volume;Report Type=Max;Field Variable=Cell Equivolume Skew;zones=" + zonesCprsr + ";";
                mD["vol-mon"] = "Type=Volume;Report Type=Volume;zones=" + zonesCprsr + ";";

            }

           
            // Post Plane Image
            String szPistonSurfaces = "";
            String szPeriodicSurfaces = "";
            for (int i = 0; i < nslPiston.Count; i++)
            {
                // These are substring matches, so a name containing ice-cyl joins both the piston
                // and the periodic surface strings.
                if (nslPiston[i].IndexOf("ice-piston") >= 0 || nslPiston[i].IndexOf("ice-cyl") >= 0 || nslPiston[i].IndexOf("ice-sectorTopFaces") >= 0 ||nslPiston[i].IndexOf("ice-sector-top-faces") >= 0)
                {
                    szPistonSurfaces += nslPiston[i] + ",";
                }
                if (nslPiston[i].IndexOf("ice-periodic") >= 0 || nslPiston[i].IndexOf("ice-cyl") >= 0)
                {
                    szPeriodicSurfaces += nslPiston[i] + ",";
                }
            }
            // Images are generated only when PostPlaneImages is empty.
            if (imD.Count == 0)
            {

                List<string> srfViews = GetPostPlaneViewList();
                // The counter starts at 1 and advances once per image, so each kept view produces
                // two consecutive keys.
                int oImagCnt = 1;
                for (int i = 0; i < srfViews.Count; i++)
                {
			// Views whose name contains injection are skipped. Example: views top, injection-1 and
			// side give image1 and image2 for top (velocity magnitude, then temperature) and
			// image3 and image4 for side.
			if ( !srfViews[i].Contains("injection") )
			{
				imD["image" + oImagCnt] = "surfaces=" + srfViews[i] + ",;View=" + srfViews[i] + "-view" + ";Qauntity=velocity-magnitude" + ";DPM=No" + ";Start Interval=0" + ";End Interval=720" + ";Fequency=4" + ";Animation=Yes" + ";Table=Yes" + ";Rows=5" + ";Columns=3" + ";Tag=" + ";";
				oImagCnt++;
				imD["image" + oImagCnt] = "surfaces=" + srfViews[i] + ",;View=" + srfViews[i] + "-view" + ";Qauntity=temperature" + ";DPM=No" + ";Start Interval=0" + ";End Interval=720" + ";Fequency=4" + ";Animation=Yes" + ";Table=Yes" + ";Rows=5" + ";Columns=3" + ";Tag=" + ";";
				oImagCnt++;
			}
                }
                

            }

            // The dialog receives the stored image count plus one, counted after any defaults were
            // added.
            GUI.PostImagesCreateDialog.setNumOfImages(imD.Count + 1);


            // Order matters here. InitializeCombustionModel must write SpeciesModelSettings first,
            // because getDefaulfBasicSettingDictionary reads that property back from the store to
            // fill ICE Thermal Data File.
            InitializeCombustionModel();
            getDefaulfBasicSettingDictionary(ref isrD);

            // Properties not filled above are written back exactly as they were read.
            SetEntityPropertyCommand.InvokeAndWait(drICE, "BoundaryConditions", bcD);
            SetEntityPropertyCommand.InvokeAndWait(drICE, "MonitorSettings", mD);
            SetEntityPropertyCommand.InvokeAndWait(drICE, "PostPlaneImages", imD);
            SetEntityPropertyCommand.InvokeAndWait(drICE, "Sparks", isD);
            SetEntityPropertyCommand.InvokeAndWait(drICE, "BasicSettings", isrD);
            SetEntityPropertyCommand.InvokeAndWait(drICE, "PatchSettings", patchNameList);
            SetEntityPropertyCommand.InvokeAndWait(drICE, "SpciesData", sddP);
            //Injection and Sparks defaults
            InitializeInjections();

           InitializeSparks();
        }

       

        

        /// <summary>
        /// Stores the defaults from getDefaulfInitSettingDictionary in InitSettings, but only when
        /// no initial settings are stored yet.
        /// </summary>
        internal static void setDefaulfInitSetting()
        {
            DataReference dRef;
            DataContainerReference dataContainerRef;
            GetICESetupDataRefAndDataContainerRef(out dataContainerRef, out dRef);
            Dictionary<string, string> nameToInitDescpt = new Dictionary<string, string>();
            nameToInitDescpt = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(dRef, "InitSettings");
            if (nameToInitDescpt.Count != 0) return;

            getDefaulfInitSettingDictionary(ref nameToInitDescpt);
            SetEntityPropertyCommand.InvokeAndWait(dRef, "InitSettings", nameToInitDescpt);
        }


        /// <summary>
        /// Sets the default initial flow values as strings. It overwrites only these keys and keeps
        /// any other keys already in the dictionary.
        /// </summary>
        internal static void getDefaulfInitSettingDictionary(ref Dictionary<string, string> nameToInitDescpt)
        {
            nameToInitDescpt["Gauge Pressure"] = "0";
            nameToInitDescpt["X Velocity"] = "0";
            nameToInitDescpt["Y Velocity"] = "0";
            nameToInitDescpt["Z Velocity"] = "0";
            nameToInitDescpt["Temperature"] = "300";
            nameToInitDescpt["Turbulent Kinetic Energy"] = "1";
            nameToInitDescpt["Turbulent Dissipition Rate"] = "1";



        }



        /// <summary>
        /// This function returns the angle for IVC to EVO
        /// </summary>
        /// <returns>Angle in Crank Angle Degree</returns>
        internal static double getNumOfCAValue()
        {
            // The result defaults to 720 degrees. Only a combustion run (solution type 3) that is
            // not full engine full cycle (combustion type 2) gets a computed span.
            double iNumOfCAValue = 720.0;

            DataContainerReference conRef;
            DataReference dataRef;
            ICUtility.GetICEDataRefAndDataContainerRef(out conRef, out dataRef);


            if (ICUtility.getsolutionType() != 3) //SOLUTION_COMBUSTION
            {
                return iNumOfCAValue;
            }

            if (ICUtility.getCombustionSolutionType() == 2)//--Full Engine Full Cycle
            {
                return iNumOfCAValue;
            }

            double dStartAngle = 0;
            // The start angle is read through GetCrankAngleFromDysettingFile and EVO through
            // GetIVCandEVO; 0 and 720 remain in use if those calls leave their references
            // unchanged.
            ICUtility.GetCrankAngleFromDysettingFile(ref dStartAngle);

            double dIVC, dEVO;
            dIVC = 0;
            dEVO = 720;

            ICUtility.GetIVCandEVO(ref dIVC, ref dEVO);

            // The span wraps over the 720 degree cycle when EVO comes before the start angle.
            // Example: start 340 and EVO 130 give 720 - 340 + 130 = 510, while start 340 and EVO
            // 500 give 500 - 340 = 160.
            if (dEVO < dStartAngle)
            {
                iNumOfCAValue = 720 - dStartAngle + dEVO;
            }
            else
            {
                iNumOfCAValue = dEVO - dStartAngle;
            }
            return iNumOfCAValue;

        }

        /// <summary>
        /// Fills basic settings in one of two ways. An empty dictionary gets the full default set
        /// and the method returns. A non-empty dictionary only has its solution and combustion
        /// simulation types refreshed and Engine Speed added if missing, so its other stored values
        /// survive.
        /// </summary>
        internal static void getDefaulfBasicSettingDictionary(ref Dictionary<string, string> nameToBCDescpt)
        {
            DataReference dRef;
            DataContainerReference dataContainerRef;
            GetICESetupDataRefAndDataContainerRef(out dataContainerRef, out dRef);

            Dictionary<string, string> speciesModelSettings = new Dictionary<string, string>();
            speciesModelSettings = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(dRef, "SpeciesModelSettings");


            if (nameToBCDescpt.Count == 0)
            {
                // Solution type codes map 1 to Cold Flow, 2 to Port Flow and 3 to Combustion; any
                // other code leaves Solution Type unset.
                if (ICUtility.getsolutionType() == 3)
                    nameToBCDescpt["Solution Type"] = "Combustion";
                if (ICUtility.getsolutionType() == 2)
                    nameToBCDescpt["Solution Type"] = "Port Flow";
                if (ICUtility.getsolutionType() == 1)
                    nameToBCDescpt["Solution Type"] = "Cold Flow";

                // Combustion codes 1, 2 and 3 map to Sector, Full Engine Full Cycle and Full
                // Engine IVC to EVO; for any other code the key is not set.
                if (ICUtility.getCombustionSolutionType() == 1)
                    nameToBCDescpt["Combustion Simulation Type"] = "Sector";
                else if (ICUtility.getCombustionSolutionType() == 2)
                    nameToBCDescpt["Combustion Simulation Type"] = "Full Engine Full Cycle";
                else if (ICUtility.getCombustionSolutionType() == 3)
                    nameToBCDescpt["Combustion Simulation Type"] = "Full Engine IVC to EVO";

                nameToBCDescpt["Data Sampling"] = "Yes";
                nameToBCDescpt["Initialize Flow"] = "Yes";
                nameToBCDescpt["Engine Speed"] = ICUtility.getRPM().ToString();
                // Port flow (type 2) turns off Report Mesh and Report Urf, and every other type
                // sets both to Yes.
                if (ICUtility.getsolutionType() == 2)
                {
                    nameToBCDescpt["Report Mesh"] = "No";
                    nameToBCDescpt["Report Urf"] = "No";
                }
                else
                {
                    nameToBCDescpt["Report Mesh"] = "Yes";
                    nameToBCDescpt["Report Urf"] = "Yes";
                }

                nameToBCDescpt["Set Default Models"] = "Yes";
                nameToBCDescpt["Initialize FMG"] = "Yes";
                // Port flow gets an auto save frequency of 0 and other types get 30, both with
                // Crank Angle as the save type.
                if (ICUtility.getsolutionType() == 2)
                {
                    nameToBCDescpt["Auto Save Frequency"] = "0";
                    nameToBCDescpt["Auto Save Type"] = "Crank Angle";
                }
                else
                {
                    nameToBCDescpt["Auto Save Frequency"] = "30";
                    nameToBCDescpt["Auto Save Type"] = "Crank Angle";
                }
                // The run length comes from getNumOfCAValue, so it is 720 unless the case is a
                // combustion run other than full engine full cycle.
                nameToBCDescpt["Number Of CA to Run"] = getNumOfCAValue().ToString();
                nameToBCDescpt["Deactivate Port"] = "No";
                nameToBCDescpt["ICE Swirl Number"] = "1.3";


                nameToBCDescpt["ICE Chemkin File"] = "";
                nameToBCDescpt["ICE Thermal Data File"] = "";

                // The thermal data file is carried over from SpeciesModelSettings only for
                // combustion runs that already have that key; otherwise it stays empty.
                if (ICUtility.getsolutionType() == 3)
                    if (speciesModelSettings.ContainsKey("Thermal Data File"))
                        nameToBCDescpt["ICE Thermal Data File"] = speciesModelSettings["Thermal Data File"];

                nameToBCDescpt["Deactivate Port"] = "No";
                nameToBCDescpt["Tolerance Angle"] = "2";
                return;
            }

            // Only non-empty dictionaries reach this point. The two type keys are rewritten with
            // the same mapping as above so they follow the current solution type.
            if (ICUtility.getsolutionType() == 3)
                nameToBCDescpt["Solution Type"] = "Combustion";
            if (ICUtility.getsolutionType() == 2)
                nameToBCDescpt["Solution Type"] = "Port Flow";
            if (ICUtility.getsolutionType() == 1)
                nameToBCDescpt["Solution Type"] = "Cold Flow";

            if (ICUtility.getCombustionSolutionType() == 1)
            {
                nameToBCDescpt["Combustion Simulation Type"] = "Sector";
            }
            else if (ICUtility.getCombustionSolutionType() == 2)
            {
                nameToBCDescpt["Combustion Simulation Type"] = "Full Engine Full Cycle";
            }
            else if (ICUtility.getCombustionSolutionType() == 3)
            {
                nameToBCDescpt["Combustion Simulation Type"] = "Full Engine IVC to EVO";
            }

            // Engine Speed is added only when missing, so a stored speed is kept.
            if (!nameToBCDescpt.ContainsKey("Engine Speed"))
                nameToBCDescpt["Engine Speed"] = ICUtility.getRPM().ToString();
        }


        /// <summary>
        /// Builds the time-step profile unless the run is port flow, or a TIMESTEP profile already
        /// exists and lOverride is false. With lOverride true, the events are regenerated from the
        /// solver settings file and the injections, and the TIMESTEP profiles are replaced.
        /// </summary>
        internal static void InitializeTimeStepProfile(bool lOverride = false)
        {
            if (getsolutionType() == 2)//for port flow
            {
                return;
            }

            DataReference dRef;
            DataContainerReference dataContainerRef;
            GetICESetupDataRefAndDataContainerRef(out dataContainerRef, out dRef);

            List<string> propertyNamesList = new List<string>();
            Dictionary<string, List<double>> propertyData = new Dictionary<string, List<double>>();
            ;

            propertyNamesList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(dRef, "Profiles");
            propertyData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(dRef, "ProfileData");

            for (int i = 0; i < propertyNamesList.Count; i++)
            {
                // Any profile name containing TIMESTEP counts as an existing profile.
                if (propertyNamesList[i].Contains("TIMESTEP") && !lOverride) return;
            }

            // Order matters here. SetTimpeStepsForValveEvents clears TimeStepEvents before
            // refilling it, so injection events must be added after it, and ForgeTimeStepProfile
            // must run last to turn the complete event set into profiles.
            SetTimpeStepsForValveEvents();

            Dictionary<string, string> injProp = new Dictionary<string, string>();

            injProp = (Dictionary<string, string>)GetEntityPropertyQuery.InvokeAndWait(dRef, "Injections");
            SetTimeStepsForAllInjections(injProp);
            ForgeTimeStepProfile();
        }

        /// <summary>
        /// Turns TimeStepEvents into the TIMESTEP Angle and TIMESTEP Size profiles. Each event is a
        /// list of start angle, duration and step size, and the start and end angles of all events
        /// become profile points. Each point gets the smallest step among the events covering it,
        /// capped at 0.25, which also applies where no event covers the point.
        /// </summary>
        internal static void ForgeTimeStepProfile()
        {
            DataReference dRef;
            DataContainerReference dataContainerRef;

            GetICESetupDataRefAndDataContainerRef(out dataContainerRef, out dRef);

            List<string> propertyNamesList = new List<string>();
            Dictionary<string, List<double>> propertyData = new Dictionary<string, List<double>>();

            Dictionary<string, List<double>> timeStepEvents = new Dictionary<string, List<double>>();

            timeStepEvents = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(dRef, "TimeStepEvents");
            propertyNamesList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(dRef, "Profiles");
            propertyData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(dRef, "ProfileData");

            List<double> lAngle = new List<double>();
            List<double> lTStep = new List<double>();
            //----fidn all the unique angle values from the time step events

            foreach(string szKey in timeStepEvents.Keys)
            {
                // Uniqueness is decided by exact double equality, so 10 and 10.0001 become two
                // separate points.
                double dStart = timeStepEvents[szKey][0];
                double dEnd = timeStepEvents[szKey][0] + timeStepEvents[szKey][1];
                if (!lAngle.Contains(dStart))
                    lAngle.Add(dStart);
                if (!lAngle.Contains(dEnd))
                    lAngle.Add(dEnd);
            }
            lAngle.Sort();

            //---find minimum step value
          

            for (int i = 0; i < lAngle.Count; i++)
            {
                // 0.25 serves as both the default and the upper bound for a point's step.
                double dStep = 0.25;
                foreach(string szKey in timeStepEvents.Keys)
                {
                    // Example: events [10,5,0.125] and [12,10,0.05] give points 10, 12, 15 and 22
                    // with steps 0.125, 0.05, 0.05 and 0.25. At 15 the first event no longer
                    // covers the point because its end is excluded.
                    if (isOverlappingEvent(lAngle[i], timeStepEvents[szKey]) == true )
                    {
                        if (dStep > timeStepEvents[szKey][2])
                            dStep = timeStepEvents[szKey][2];
                    }
                }
                lTStep.Add(dStep);
            }

            string szAnglekey = "TIMESTEP Angle";
            string szStepkey = "TIMESTEP Size";
            
                // Each profile name is added only once, and both data lists are replaced
                // wholesale, so earlier TIMESTEP points are discarded.
                if (!propertyNamesList.Contains(szAnglekey))
                {
                    propertyNamesList.Add(szAnglekey);
                }
                if (!propertyNamesList.Contains(szStepkey))
                {
                    propertyNamesList.Add(szStepkey);
                }

                propertyData[szAnglekey] = new List<double>(lAngle);
                propertyData[szStepkey] = new List<double>(lTStep);
                SetEntityPropertyCommand.InvokeAndWait(dRef, "Profiles", propertyNamesList);
                SetEntityPropertyCommand.InvokeAndWait(dRef, "ProfileData", propertyData);
        
        
        }

        /// <summary>
        /// Reports whether an angle is the start or end of an event, within areEqual's 0.001
        /// tolerance. A start match also requires the step to equal the event's step, while an end
        /// match ignores the step. The start test comes first, so a zero-length event with a
        /// matching step gives -start. Example: for event [10,5,0.125], angle 10 with step 0.125
        /// gives -start, angle 15 gives -end, and angle 10 with step 0.05 gives false.
        /// </summary>
        internal static bool getNameIndexfOverlappingEvent(double iAngle,double iTimeStp,List<double> iEvent,ref string oName)
        {
            oName = "";
            
            
            double dStart = iEvent[0];
            double dEnd = iEvent[0] + iEvent[1];

            if( areEqual(iAngle,dStart)   &&areEqual(iTimeStp,iEvent[2]))
            {
                oName = "-start";
                return true;
            }
            if( areEqual(iAngle,dEnd) )
            {
                oName = "-end";
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tests whether an angle lies in the half-open range from start to start plus duration.
        /// The end angle itself is outside, and an event with zero or negative duration never
        /// matches.
        /// </summary>
        internal static bool isOverlappingEvent(double iAngle, List<double> iEvent)
        {
            double dStart = iEvent[0];
            double dEnd = iEvent[0] + iEvent[1];

            if (iAngle >= dStart && iAngle < dEnd)
            {
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses an absolute tolerance that is inclusive at the bound: with the default 0.001,
        /// 10.0005 equals 10 but 10.002 does not.
        /// </summary>
        internal static bool areEqual(double iVal1,double iVal2,double iTolerence = 0.001)
        {
            if (Math.Abs(iVal1 - iVal2) <= iTolerence)
                return true;
            return false;
        }

        /// <summary>
        /// Returns true when the start or end of the first event falls inside the closed range of
        /// the second. Only the first event's endpoints are tested, so argument order matters:
        /// event1 [0,100] with event2 [10,5] gives false, and swapping them gives true.
        /// </summary>
        internal static bool OverlappingEvents(List<double> iEvent1, List<double> iEvent2)
        {
            double dStart = iEvent1[0];
            double dEnd = iEvent1[0] + iEvent1[1];

            double dStart2 = iEvent2[0];
            double dEnd2 = iEvent2[0] + iEvent2[1];

            if (dStart >= dStart2 && dStart <= dEnd2)
            {
                return true;
            }
            if( dEnd >= dStart2 && dEnd <= dEnd2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds TimeStepEvents from the solver settings file alone, skipping port flow runs.
        /// Every stored event, injection events included, is cleared first.
        /// </summary>
        internal static void SetTimpeStepsForValveEvents()
        {
            if (getsolutionType() == 2)//for port flow
            {
                return;
            }

            DataReference dRef;
            DataContainerReference dataContainerRef;

            GetICESetupDataRefAndDataContainerRef(out dataContainerRef, out dRef);

            Dictionary<string, List<double>> ODProfProps = new Dictionary<string, List<double>>();
            ODProfProps = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(dRef, "TimeStepEvents");
            ODProfProps.Clear();
            

            GetTimeStepDictionaryForColdfFlow(ref ODProfProps);

            SetEntityPropertyCommand.InvokeAndWait(dRef, "TimeStepEvents", ODProfProps);
        }

        /// <summary>
        /// Adds one time-step event per injection key, skipping port flow runs. Each
        /// AddInjectionToTimeStep call reads and writes TimeStepEvents on its own, so the events
        /// accumulate in the store.
        /// </summary>
        internal static void SetTimeStepsForAllInjections(Dictionary<string,string> lnameToInjectionDescpt)
        {
            if (getsolutionType() == 2)//for port flow
            {
                return;
            }
            DataReference dRef;
            DataContainerReference dataContainerRef;

            GetICESetupDataRefAndDataContainerRef(out dataContainerRef, out dRef);

            
            foreach (string key in lnameToInjectionDescpt.Keys)            
            {
                AddInjectionToTimeStep( key,lnameToInjectionDescpt);
            }
        }

        /// <summary>
        /// Turns one injection description into a TimeStepEvents entry keyed by the injection name
        /// plus -unsteady-ca, replacing any entry with that key. The entry holds the Start CA
        /// angle, the absolute distance to End CA and a fixed 0.05 step; if either angle fails to
        /// convert, nothing is stored. Example: Start CA 350 and End CA 370 give [350,20,0.05],
        /// while Start CA 370 and End CA 350 give [370,20,0.05], which spans 370 to 390.
        /// </summary>
        internal static void AddInjectionToTimeStep(string iKey, Dictionary<string, string> iDictionary )
        {
            DataReference dRef;
            DataContainerReference dataContainerRef;

            GetICESetupDataRefAndDataContainerRef(out dataContainerRef, out dRef);

            UtilityClass ov = new UtilityClass();
            double dAngle, dAngleEnd;
            double dTimeStp = 0.05;

            string szValue = "";

            // iDictionary must contain iKey, or the indexer throws before any parsing happens.
            ov.GetPropertyValueFromPropertyDictionary(iDictionary[iKey], "Start CA", ref szValue);
            try
            {
                
                dAngle = ConvertToDblICE(szValue);
            }
            catch
            {
                return;
            }

            ov.GetPropertyValueFromPropertyDictionary(iDictionary[iKey], "End CA", ref szValue);
            try
            {
                dAngleEnd = ConvertToDblICE(szValue);
            }
            catch
            {
                return;
            }

            Dictionary<string, List<double>> ODProfProps = new Dictionary<string, List<double>>();
            ODProfProps = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(dRef, "TimeStepEvents");

            List<double> lItem = new List<double>(); ;
            lItem.Add(dAngle);
            lItem.Add(Math.Abs(dAngleEnd - dAngle));
            lItem.Add(dTimeStp);

            ODProfProps[iKey + "-unsteady-ca"] = lItem;

            SetEntityPropertyCommand.InvokeAndWait(dRef, "TimeStepEvents", ODProfProps);
        }

        /// <summary>
        /// Removes an injection's start and end angles, with their paired step sizes, from the
        /// existing TIMESTEP Angle and TIMESTEP Size profiles, using the angles from the old
        /// description. It does nothing if either angle fails to convert or no TIMESTEP profile
        /// exists. It does not recompute the steps of the remaining points.
        /// </summary>
        internal static void RemoveInjectionToTimeStep(string iKey, Dictionary<string, string> ioldDictionary)
        {
            DataReference dRef;
            DataContainerReference dataContainerRef;

            GetICESetupDataRefAndDataContainerRef(out dataContainerRef, out dRef);

            UtilityClass ov = new UtilityClass();
            double dAngle, dAngleEnd;

            string szValue = "";

            ov.GetPropertyValueFromPropertyDictionary(ioldDictionary[iKey], "Start CA", ref szValue);
            try
            {
                dAngle = ConvertToDblICE(szValue);
            }
            catch
            {
                return;
            }

            ov.GetPropertyValueFromPropertyDictionary(ioldDictionary[iKey], "End CA", ref szValue);
            try
            {
                dAngleEnd = ConvertToDblICE(szValue);
            }
            catch
            {
                return;
            }
            List<string> propertyNamesList = new List<string>();
            Dictionary<string, List<double>> propertyData = new Dictionary<string, List<double>>();

            propertyNamesList = (List<string>)GetEntityPropertyQuery.InvokeAndWait(dRef, "Profiles");
            propertyData = (Dictionary<string, List<double>>)GetEntityPropertyQuery.InvokeAndWait(dRef, "ProfileData");

            bool isValveBouding = false;
            // Any profile name containing TIMESTEP is taken to mean that both TIMESTEP Angle and
            // TIMESTEP Size exist in ProfileData; if either is missing, the lookups below throw
            // KeyNotFoundException.
            for (int i = 0; i < propertyNamesList.Count; i++)
            {
                if (propertyNamesList[i].Contains("TIMESTEP"))
                {
                    isValveBouding = true;
                    break;
                }
            }
            if (isValveBouding == false)
            { 
                return; 
            }

            List<double> lAngle = new List<double>();
            List<double> lTStep = new List<double>();
            string szAnglekey = "TIMESTEP Angle";
            string szStepkey = "TIMESTEP Size";
            lAngle = propertyData[szAnglekey];
            lTStep = propertyData[szStepkey];

            // Matching is exact, and only the first occurrence is removed. The step at the same
            // index is removed too, which relies on the two lists staying the same length and
            // aligned.
            if (lAngle.Contains(dAngle))
            {
                int iIndex = lAngle.IndexOf(dAngle);
                lAngle.RemoveAt(iIndex);
                lTStep.RemoveAt(iIndex);
            }
            if (lAngle.Contains(dAngleEnd))
            {
                int iIndex = lAngle.IndexOf(dAngleEnd);
                lAngle.RemoveAt(iIndex);
                lTStep.RemoveAt(iIndex);
            }

            // If no points remain, the method returns before writing anything back.
            if (lAngle.Count == 0)
                return;

            // An exchange sort on the angles that swaps the step list in the same way, keeping
            // each angle paired with its size. Example: angles 30, 10 with sizes 0.05, 0.25 become
            // 10, 30 with 0.25, 0.05.
            for (int i = 0; i < lAngle.Count; i++)
            {
                for (int j = i + 1; j < lAngle.Count; j++)
                {
                    if (lAngle[i] > lAngle[j])
                    {
                        double temp = lAngle[i];
                        lAngle[i] = lAngle[j];
                        lAngle[j] = temp;

                        temp = lTStep[i];
                        lTStep[i] = lTStep[j];
                        lTStep[j] = temp;
                    }
                }
            }

            if (!propertyNamesList.Contains(szAnglekey))
            {
                propertyNamesList.Add(szAnglekey);
            }
            if (!propertyNamesList.Contains(szStepkey))
            {
                propertyNamesList.Add(szStepkey);
            }

            propertyData[szAnglekey] = new List<double>(lAngle);
            propertyData[szStepkey] = new List<double>(lTStep);
            //----------------------end remove
            SetEntityPropertyCommand.InvokeAndWait(dRef, "Profiles", propertyNamesList);
            SetEntityPropertyCommand.InvokeAndWait(dRef, "ProfileData", propertyData);
    
        
        }


        /// <summary>
        /// Parses the solver settings file for valve values, layer insert and delete angles and the
        /// piston type. It then adds valve open and close events and, for piston type 3, layer
        /// events to iTimeStepEvents before passing the dictionary to
        /// GetTimeStepDictionaryForBoundingAngles. Conversion failures from ConvertToDblICE or
        /// Convert.ToInt32 are not caught here.
        /// </summary>
        internal static void GetTimeStepDictionaryForColdfFlow(ref Dictionary<string, List<double>> iTimeStepEvents)
        {
            String szSolverFilePath = "";
            getsolversettingFilePath(ref szSolverFilePath);

            // StreamReader throws if the path does not name a readable file. The using block
            // disposes the reader on every exit.
            using (StreamReader sr = new StreamReader(szSolverFilePath))
            {
                string line;
                // Stays 0 unless a piston_type line is read; layer events are added only when that
                // value is 3.
                int piston_t=0;

                #region----------------setting all variables here -----------reading file----------------------------
                List<double> startTimesvPv = new List<double>();
                List<double> endTimesvPv = new List<double>();
                List<double> tStpTimesvPv = new List<double>();
                List<string> inameList = new List<string>();
                List<string> names = new List<string>();
                double ivEventEnd;
                double evEventEnd;
                double evEventStep,ivEventStep;
                // Both valve and layer events use a 0.125 step, which is below the 0.25 that
                // ForgeTimeStepProfile assigns to points no event covers.
                ivEventStep = 0.125;
                ivEventEnd = 5;//end valve event
                 
                evEventStep = 0.125;
                evEventEnd = 2;//end valve event

                while ((line = sr.ReadLine()) != null)
                {
                    // The lines after setup_valve_list are consumed here until one has fewer than
                    // six tokens. That ending line is not checked against the other keywords,
                    // because the outer loop reads the next line.
                    if (line.IndexOf("setup_valve_list") >= 0)
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            string[] stringparts;
                            stringparts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                            // A line with fewer than six tokens ends the valve list, because
                            // fields 2, 4 and 5 are read.
                            if (stringparts.Length < 6)
                            {
                                break;
                            }
                            else
                            {
                                // Token 4 becomes the start value, token 5 the end value and token
                                // 2 the valve name with quotes removed. The three lists grow
                                // together, so index i refers to the same valve in each.
                                startTimesvPv.Add(ConvertToDblICE(stringparts[4]));
                                endTimesvPv.Add(ConvertToDblICE(stringparts[5]));
                                inameList.Add(stringparts[2].Replace("\"", ""));
                            }

                        }
                    }
                    else if (line.IndexOf("insert_angle") >= 0 || line.IndexOf("delete_angle ") >= 0 )
                    {
                        string[] stringparts;
                        stringparts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (stringparts.Length >= 2)
                        {
                            // Each angle is recorded twice, once as read and once 360 degrees
                            // later, under layer1 and layer2 names. A later line of the same kind
                            // reuses those names and so replaces the earlier events. Example:
                            // insert_angle 180 gives insert-layer1 at 180 and insert-layer2 at
                            // 540.
                            tStpTimesvPv.Add(ConvertToDblICE(stringparts[1]));
                            tStpTimesvPv.Add(ConvertToDblICE(stringparts[1]) + 360);

                            if (line.IndexOf("insert_angle") >= 0)
                            {
                                names.Add("insert-layer1");
                                names.Add("insert-layer2");
                            }
                            else
                            {
                                names.Add("delete-layer1");
                                names.Add("delete-layer2");
                            }
                        }
                    }
                    else if (line.IndexOf("start_crank_angle") >= 0)
                    {

                        string[] stringparts;
                        stringparts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (stringparts.Length >= 2)
                        {
                          ConvertToDblICE(stringparts[1]);
                        }
                        continue;
                    }
                    else if (line.IndexOf("piston_type") >= 0)
                    {
                        string[] stringparts;
                        stringparts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (stringparts.Length >= 2)
                        {
                            // Convert.ToInt32 throws FormatException if the token is not an
                            // integer.
                            piston_t = Convert.ToInt32(stringparts[1]);
                        }
                        continue;
                    }
                }
                #endregion

                #region set time step 
                // Valve events are added only for cold flow runs and for full engine full cycle
                // combustion runs.
                if (getsolutionType() == 1 || (getsolutionType() == 3 && getCombustionSolutionType() == 2))
                {
                    for (int i = 0; i < startTimesvPv.Count; i++)
                    {
                        List<double> ioDict = new List<double>();

                        // Open events start at the valve's start value and last 5 degrees. Close
                        // events start 5 degrees before the end value so that they finish on it.
                        // Example: valve iv with 340 and 580 gives iv-open [340,5,0.125] and
                        // iv-close [575,5,0.125].
                        ioDict.Add(startTimesvPv[i]);
                        ioDict.Add(ivEventEnd);
                        ioDict.Add(ivEventStep);

                        iTimeStepEvents[inameList[i] + "-open"] = ioDict;
                    }
                    for (int i = 0; i < endTimesvPv.Count; i++)
                    {
                        List<double> ioDict = new List<double>();

                        ioDict.Add(endTimesvPv[i] - 5);
                        ioDict.Add(ivEventEnd);
                        ioDict.Add(ivEventStep);

                        iTimeStepEvents[inameList[i] + "-close"] = ioDict;
                    }
                }
                if (piston_t == 3)
                {
                    for (int i = 0; i < tStpTimesvPv.Count; ++i)
                    {
                        List<double> ioDict = new List<double>();

                        // Layer events start 1 degree before each angle and last 2 degrees, so
                        // angle 180 gives [179,2,0.125], centred on the layer angle.
                        ioDict.Add(tStpTimesvPv[i]-1);
                        ioDict.Add(evEventEnd);
                        ioDict.Add(evEventStep);

                        // names and tStpTimesvPv are filled in pairs, so their indices match.
                        iTimeStepEvents[names[i]] = ioDict;
                    }
                }
               
                // Runs after the valve and layer events are added, on the same dictionary passed
                // by reference.
                GetTimeStepDictionaryForBoundingAngles(ref iTimeStepEvents);
                #endregion
            }
          
        }

        
    }
}
