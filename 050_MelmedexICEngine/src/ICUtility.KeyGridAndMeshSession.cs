/*
 * Supplies the crank-angle helpers behind the engine's key grid and its link to the meshing
 * session. Valve timing (IVC, EVO, IVO) comes from one of two places. When solution type 3 with a
 * combustion type other than 2 uses IVC-to-EVO option 2, it comes from the setup entity's
 * properties; otherwise it comes from the valve rows of the solver setting file. These angles
 * drive the validity checks for key grid and spark angles. InitilizeValuesKeyGrid reads the
 * per-angle key grid maps, rebuilds the default entries when needed, writes every map back and
 * then refreshes status and the mesh info file. Several helpers wrap a short-lived KeyGridUpdater
 * that is cleared by id after use, or send a script command to the mesh system and read its answer
 * from a temporary file.
 */
namespace Melmedex.ICEngine
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows;

	using Melmedex.Core.Commands;
	using Melmedex.Core.Commands.Standard;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.Units;
	using Melmedex.ProjectSchematic;
	using Melmedex.ProjectSchematic.Queries;
	using Melmedex.UI.Toolkit;

	using Melmedex.ICEngine.Commands;
	using Melmedex.ICEngine.GUI;
	using Melmedex.Utilities;

	#endregion


	public partial class ICUtility
	{
		#region ICE Directives

		/// <summary>
		/// Fills the "bound" entry with three numbers: a start angle, a span in degrees, and a
		/// fraction of period. Any existing "bound" entry is overwritten. When neither condition
		/// holds, the dictionary is left untouched.
		/// </summary>
		internal static void GetTimeStepDictionaryForBoundingAngles(ref Dictionary<string, List<double>> iTimeStepEvents)
		{

			// Solution type 1, or type 3 with combustion type 2, always bounds the whole 720
			// degree cycle starting at 0.
			if(getsolutionType() == 1 || ( getsolutionType() == 3 && getCombustionSolutionType() == 2 ) )
			{
				List<double> lTimeStepData = new List<double>();
				lTimeStepData.Add(0);
				lTimeStepData.Add(720);
				lTimeStepData.Add(0.25);//fraction of period
				iTimeStepEvents["bound"] = lTimeStepData;

			}
			else if(getsolutionType() == 3 && getCombustionSolutionType() != 2 && getIVCtoEVOOption() == 2)
			{
				DataContainerReference lComponentDataRef ;
				DataReference lComponentSystemSetupRef;

				GetICEDataRefAndDataContainerRef(out lComponentDataRef,out lComponentSystemSetupRef,null);

                // The same local is reused for both reads; the first read is EVO and the second is
                // IVC, each converted to degrees.
                Quantity lUI_FixedIVC = (Quantity)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef , "EVO");
				double lEvo = lUI_FixedIVC.GetConvertedValue("degree");
                lUI_FixedIVC = (Quantity)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "IVC");
				double lIVC = lUI_FixedIVC.GetConvertedValue("degree");

				List<double> lTimeStepData = new List<double>();
				lTimeStepData.Add(lIVC);
				// The span is the distance from IVC forward to EVO, wrapped within the 720 degree
				// cycle. With IVC 580 and EVO 130 the span is 270, starting at 580.
				lTimeStepData.Add(((lEvo-lIVC)%720+720)%720);
				lTimeStepData.Add(0.25);//fraction of period
				iTimeStepEvents["bound"] = lTimeStepData;
			}
		}

		/// <summary>
		/// This method sorts both lists in the ascending order of the first list
		/// </summary>
		internal static void addProfilePoint(double lValue1, double lValue2, ref List<double> lData1, ref List<double> lData2)
		{
			// Exchange sort on lData1 into ascending order. Every swap in lData1 is mirrored in
			// lData2, so each pair stays aligned. lData2 must be at least as long as lData1, or
			// indexing throws.
			for(int count = 0; count < lData1.Count; count++)
			{
				for(int count2 = count+1; count2 < lData1.Count; count2++)
				{
					if(lData1[count] > lData1[count2])
					{
						double lTemp;

						lTemp             = lData1[count];
						lData1[count]  = lData1[count2];
						lData1[count2] = lTemp;

						lTemp             = lData2[count];
						lData2[count]  = lData2[count2];
						lData2[count2] = lTemp;
					}
				}
			}

		}

		#endregion

		#region Key Grid Helper Methods

		/// <summary>
		/// Tells whether a crank angle lies in the closed-valve window from IVC forward to EVO,
		/// wrapping across the 720 degree cycle.
		/// </summary>
		internal static bool isKeyGridAngleValid(double lCrankA)
		{
			double lIVC = 0;
			double lEVO = 0;

			// The valve angles are fetched before the early exit below, so the setup query or the
			// settings-file read happens even when the result is always true.
			GetIVCandEVO(ref lIVC,ref lEVO);//This is thermodynamic IVC and Evo

			// Note the unqualified combustion check: combustion type 2 accepts every angle
			// whatever the solution type.
			if(getsolutionType() == 1 ||getCombustionSolutionType() == 2)
			{
				return true;
			}
			// Subtracting 720 brings values above 720 into (0, 720]. Negative values are left
			// unchanged.
			while(lCrankA > 720)
				lCrankA-=720;

			while(lIVC > 720)
			{
				lIVC -= 720;
			}
			while(lEVO > 720)
			{
				lEVO -= 720;
			}


			bool oisValid  = false;

			// With IVC 580 and EVO 130, the angle 600 passes the first test and 100 passes the
			// second, while 300 fails both. If IVC is not above EVO, the OR accepts every angle.
			if( lIVC <= lCrankA || lCrankA <= lEVO)
				oisValid = true;

			return oisValid;
		}

		/// <summary>
		/// Tells whether a crank angle lies in the window from IVC to 10 degrees past the first
		/// multiple of 360 at or after IVC, wrapped into the cycle.
		/// </summary>
		internal static bool isSparkBOIValid(double lCrankA)
		{
			double lIVC = 0;
			double lEVO = 0;

			GetIVCandEVO(ref lIVC,ref lEVO);//This is thermodynamic IVC and Evo

			while(lCrankA > 720)
				lCrankA-=720;

			double lIVO = 0;
			// Steps by 360 until reaching IVC. With IVC 580 this goes 0, 360, 720; with IVC 200 it
			// stops at 360.
			while(lIVO < lIVC)
				lIVO+=360;

			double lSparkSOI = 10;

			// The fixed 10 degree offset is added to that multiple. IVC 580 gives 730, which wraps
			// to 10 below; IVC 200 gives 370.
			double lSparkEOI = lIVO+lSparkSOI;
			while(lSparkEOI > 720)
			{
				lSparkEOI-=720;
			}
			
			// For IVC 580 and end 10, the window crosses 720, so 600 and 5 are valid but 300 is
			// not. For IVC 200 and end 370, the normal window accepts only 200 to 370.
			if(lSparkEOI < lIVC) // reverse region
			{
				if(lCrankA >= lIVC || lCrankA <= lSparkEOI)
					return true;
			}
			else // normal region
			{
				if(lCrankA >= lIVC && lCrankA <= lSparkEOI)
					return true;
			}
			return false;
		}


		#endregion

		#region GetIVCandEVO
		/// <summary>
		/// Returns intake valve closing and exhaust valve opening in degrees. In the imported-setup
		/// case both come straight from the setup entity's IVC and EVO properties.
		/// </summary>
		internal static void GetIVCandEVO(ref double oIVC,ref double oEVO)
		{
			if(getsolutionType() == 3 && getCombustionSolutionType() != 2 && getIVCtoEVOOption() == 2)
			{
				//If User imports IVC and EVO directly through Solver setup
				DataContainerReference lComponentDataRef ;
				DataReference lComponentSystemSetupRef;
                
				GetICEDataRefAndDataContainerRef(out lComponentDataRef,out lComponentSystemSetupRef,null);

				Quantity lUI_FixedEVO = (Quantity)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef,"EVO");
				oEVO = lUI_FixedEVO.GetConvertedValue("degree");
                Quantity lUI_FixedIvo = 	(Quantity)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef,"IVC");
				oIVC = lUI_FixedIvo.GetConvertedValue("degree");
			}
            else
            {
				// The settings-file path is obtained by reference. The StreamReader throws if the
				// file cannot be opened.
				string lDyFile = "";
				getsolversettingFilePath(ref lDyFile);
				using(var lReader = new System.IO.StreamReader(lDyFile))
				{
					// The starting values 0 and 720 mean IVC can only rise through max and EVO
					// only fall through min. If no valve rows exist, the result is 0 and 720.
					oIVC = 0;
					oEVO = 720;
					string lLine;

					// The outer loop keeps scanning after a valve block ends, so every marker line
					// in the file contributes rows.
					while(( lLine = lReader.ReadLine() ) != null)
					{
						// Valve rows follow the marker line. Reading stops at the first row that
						// splits into fewer than six tokens.
						if(lLine.IndexOf("setup_valve_list")>=0)
						{
							while((lLine = lReader.ReadLine()) != null)
							{
								string[] array = lLine.Split(new char[] {' ','\t'},StringSplitOptions.RemoveEmptyEntries);

								if(array.Length < 6)
									break;
								// A row counts as intake when its third token contains "invalve";
								// every other six-token row is treated as exhaust. Intake rows
								// here use the sixth token (index 5), and the latest one wins.
								// Example: intake rows 560 and 580 give 580.
								if(array[2].Contains("invalve"))
								{
									double opening =ConvertToDblICE( array[5]);
									if(opening> oIVC)
										oIVC = opening;
								}
								else
								{
									// Exhaust rows use the fifth token (index 4), and the earliest
									// one wins. Example: 130 and 150 give 130.
									double closing = ConvertToDblICE(array[4]);
									if(closing < oEVO)
										oEVO = closing;
								}

							}
						}
					}
				}
			}
		}
		#endregion

		#region GetIVOandEVO

		/// <summary>
		/// Introduction of this method is part of fix PR 3353
		/// the problem is IVO and IVC both represnts same value for gas/diesel engines but for
		/// ic engines both are different
		/// so for gas/diesel engines we should always do cylinerDominentOption
		/// for ic and gasDiesel we should depend on solver settings file
		/// </summary>
		internal static void GetIVOandEVO(ref double oIVO,ref double oEVO)
		{
			// Same two sources as GetIVCandEVO. In the imported-setup case, oIVO receives the
			// setup's IVC property.
			if(getsolutionType() == 3 && getCombustionSolutionType() != 2 && getIVCtoEVOOption() == 2)
			{
				//If User imports IVC and EVO directly through Solver setup
				DataContainerReference lComponentDataRef ;
				DataReference lComponentSystemSetupRef;
				GetICEDataRefAndDataContainerRef(out lComponentDataRef,out lComponentSystemSetupRef,null);

				Quantity lUI_FixedEVO = (Quantity)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef,"EVO");
				oEVO  = lUI_FixedEVO.GetConvertedValue("degree");
				Quantity lUI_FixedIvo = (Quantity)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef,"IVC");

				oIVO = lUI_FixedIvo.GetConvertedValue("degree");
				

			}
			else
			{
				string lDyFile = "";
				getsolversettingFilePath(ref lDyFile);
				using(var lReader = new System.IO.StreamReader(lDyFile))
				{
					// The same defaults and max/min merging apply as in GetIVCandEVO.
					oIVO   = 0;
					oEVO   = 720;
					string lLine;

					while((lLine = lReader.ReadLine())!=null)
					{
						if(lLine.IndexOf("setup_valve_list") >= 0)
						{
							while((lLine = lReader.ReadLine()) != null)
							{
								string[] array = lLine.Split(new char[] {' ','\t'},StringSplitOptions.RemoveEmptyEntries);

								if(array.Length < 6)
									break;
								if(array[2].Contains("invalve"))
								{
									// Unlike GetIVCandEVO, intake rows here are read from the
									// fifth token (index 4), the same column as exhaust rows.
									double opening = ConvertToDblICE(array[4]);
									if(opening > oIVO)
										oIVO = opening;
								}
								else
								{
									double closing = ConvertToDblICE(array[4]);
									if(closing < oEVO)
										oEVO = closing;
								}

							}
						}
					}
				}
			}
		}

		#endregion

		#region Key Grid Data Input
		/// <summary>
		/// Opens an updater on the setup container, asks it to refresh the default angle status,
		/// then releases it by id. The updater must not be used after clearUpdaters.
		/// </summary>
		internal static void UpdatedefaultAngleStatus()
		{
			DataContainerReference lComponentDataRef ;
			DataReference lComponentSystemSetupRef;
			GetICESetupDataRefAndDataContainerRef(out lComponentDataRef,out lComponentSystemSetupRef);


			KeyGridUpdater lKGUpdater ;
			KeyGridUpdater.CreateUpdaterAsync(lComponentDataRef,CurrentContext.AsCommandContext,out lKGUpdater,false);

			lKGUpdater.UpdatedefaultAngleStatus();

			KeyGridUpdater.clearUpdaters(lKGUpdater.GetUpdaterId());
		}
		/// <summary>
		/// Loads the key grid properties, rebuilds the default-angle entries on first use or when
		/// the stored default no longer matches the settings file, and then writes every map back.
		/// Callers see the result only through the setup entity's properties and the files it
		/// touches.
		/// </summary>
		internal static void InitilizeValuesKeyGrid()
		{
			setUnitMaps();//this method is just defines the ICEngine units. Which will aid us in conversion.

			double lDefaultAngle  = 0;
			List<double>                            lSelectedCrankAngles = new List<double>();
			List<double>                            lUnUsedCrankAngles   = new List<double>();
			Dictionary<double,string>               lCADescription       = new Dictionary<double,string>();
			Dictionary<double,string>               lCAMeshStatus        = new Dictionary<double,string>();
			Dictionary<double,string>               lCAMeshZoneList      = new Dictionary<double,string>();
			Dictionary<double,double>               lCASkewness          = new Dictionary<double,double>();
			Dictionary<double,double>               lCANumElements       = new Dictionary<double,double>();
			Dictionary<double,string>               lCAMeshFile          = new Dictionary<double,string>();
			Dictionary<double,string>               lCAMeshTopoType      = new Dictionary<double,string>();
			Dictionary<double,string>               lCAMeshSettings       = new Dictionary<double,string>();
			Dictionary<double,int>                  lCAModelId           = new Dictionary<double,int>();

			DataContainerReference lComponentDataRef ;
			DataReference lComponentSystemSetupRef;
			GetICESetupDataRefAndDataContainerRef(out lComponentDataRef,out lComponentSystemSetupRef);

			// Each property is cast directly to its collection type, so a property holding another
			// type throws InvalidCastException here.
			lSelectedCrankAngles = (List<double>)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "SelectedCrankAngles");
			lUnUsedCrankAngles   = (List<double>)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "UnUsedCrankAngles");

			lCADescription  = (Dictionary<double,string>)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "CADescription");
			lCAMeshStatus   = (Dictionary<double,string>)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "CAMeshStatus");
			lCAMeshZoneList = (Dictionary<double,string>)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "CAMeshZoneList");
			lCASkewness     = 
				(Dictionary<double,double>)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "CASkewness");
			lCAModelId      = 
				(Dictionary<double,int>)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "CAModelId");
			lCANumElements  = 
				(Dictionary<double,double>)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "CANumElements");
			lCAMeshFile     = 
				(Dictionary<double,string>)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "CAMeshFile");
			lCAMeshTopoType     = 
				(Dictionary<double,string>)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "CAMeshTopoType");
			lCAMeshSettings     = 
				(Dictionary<double,string>)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "CAMeshSettings");

			lDefaultAngle   = (double)GetEntityPropertyQuery.InvokeAndWait(lComponentSystemSetupRef, "DefaultAngle");

			double lSDefaultAngle = 0.0;
			// The settings-file default angle is the reference value; a stored DefaultAngle that
			// differs from it triggers the self-heal branch.
			GetCrankAngleFromDysettingFile(ref lSDefaultAngle);

			bool lneedToUpdateDefaults = false;
			// Both lists empty marks a key grid that has never been initialised.
			if(lSelectedCrankAngles.Count == 0 && lUnUsedCrankAngles.Count == 0)
			{
				lneedToUpdateDefaults =true;
			}
			else if(lDefaultAngle != lSDefaultAngle) // self heal
			{
				lneedToUpdateDefaults = true;

				// remove the earlier informatio
				lSelectedCrankAngles.Remove(lDefaultAngle);
				if(lCADescription.ContainsKey(lDefaultAngle))	
					lCADescription.Remove(lDefaultAngle);
				if(lCAMeshStatus.ContainsKey(lDefaultAngle))		
					lCAMeshStatus.Remove(lDefaultAngle);
				if(lCASkewness.ContainsKey(lDefaultAngle))		
					lCASkewness.Remove(lDefaultAngle);
				if(lCANumElements.ContainsKey(lDefaultAngle))	
					lCANumElements.Remove(lDefaultAngle);
				if(lCAMeshFile.ContainsKey(lDefaultAngle))
				{
					// Only IOException from the delete is swallowed. Other exceptions from path
					// lookup or deletion propagate, and the map entry is then not removed.
					try
					{
						string lKeyGridPath = "";
						getKeyGridDirectorty(ref lKeyGridPath);
						lKeyGridPath = Path.Combine(lKeyGridPath,lCAMeshFile[lDefaultAngle]);
						File.Delete(lKeyGridPath);
					}
					catch(System.IO.IOException ) {}
		
					lCAMeshFile.Remove(lDefaultAngle);
					ResetCrankAngleBackupFiles(lDefaultAngle);
				}
			}

			if(lneedToUpdateDefaults)
			{
				// From here on, the default angle is the settings-file value, and it is the one
				// written back as DefaultAngle.
				lDefaultAngle = lSDefaultAngle;

				double lSkewness =0;
				double lNumElements  =0;
				string lZoneList="";
				// Mesh details come from a temporary updater; see GetMeshDetails.
				GetMeshDetails(ref lSkewness,ref lNumElements,ref lZoneList);
				string lTopoString = "";
				GetDefaultTopoString(ref lTopoString);

				lSelectedCrankAngles.Add(lSDefaultAngle);
				lCADescription[lSDefaultAngle]="Initial";
				lCAMeshStatus[lSDefaultAngle] ="Mesh Generated";
				lCASkewness[lSDefaultAngle] = lSkewness;
				lCANumElements[lSDefaultAngle] = lNumElements;
				lCAMeshZoneList[lSDefaultAngle] = lZoneList;
				lCAMeshTopoType[lDefaultAngle] = lTopoString;
				int lModelId = GetMeshModelerId(lComponentDataRef,CurrentContext.AsCommandContext);

				// A negative modeler id removes any stale model id for the default angle instead
				// of storing it.
				if(lModelId >= 0)
					lCAModelId[lSDefaultAngle] = lModelId;
				else if(lCAModelId.ContainsKey(lSDefaultAngle))
					lCAModelId.Remove(lSDefaultAngle);

				double lIa = 0;
				double lDa = 0;
				// With insert 30 and delete 150, the candidates are 30, 150, 390 and 510, covering
				// both 360 degree halves of the cycle.
				if(toIncludeInsertDeleteAnglesinDefaults(ref lIa,ref lDa))
				{
					List<double> lAnglesToGenerate = new List<double>();
					lAnglesToGenerate.Add(lIa);
					lAnglesToGenerate.Add(lDa);
					lAnglesToGenerate.Add(lIa+360);
					lAnglesToGenerate.Add(lDa+360);

					for(int ri = 0; ri < lAnglesToGenerate.Count ; ri++)
					{
						// A candidate is added only when it is new and inside the valid window. It
						// starts as "Not generated" and inherits the default's topology string
						// until overridden below.
						if(!lSelectedCrankAngles.Contains(lAnglesToGenerate[ri]) && isKeyGridAngleValid(lAnglesToGenerate[ri]))
						{
							lSelectedCrankAngles.Add(lAnglesToGenerate[ri]);
							lCAMeshStatus[lAnglesToGenerate[ri]] ="Not generated";
							lCAMeshTopoType[lAnglesToGenerate[ri]] =lCAMeshTopoType[lSDefaultAngle];

						}
					}

					UtilityClass lUtilityClass = new UtilityClass();
					Dictionary<string,string> lTopoStringMap= new Dictionary<string,string>();
					// Splits the default topology string on ';' and '=' into a map. The lookups
					// below need both "Topology Option" and "Chamber Decomposition" keys to be
					// present, or they throw KeyNotFoundException.
					lUtilityClass.createPropertyDictionaryFromString(lCAMeshTopoType[lSDefaultAngle], ref lTopoStringMap, ';', '=');

					if(isKeyGridAngleValid(lIa))
					{
						// Insert angles keep the default chamber decomposition. The description is
						// set for any valid angle, including one that was already selected.
						lCADescription[lIa]= "Insert Layer";
						lCAMeshTopoType[lIa] = string.Format("Topology Option={0};Chamber Decomposition={1}", lTopoStringMap["Topology Option"], lTopoStringMap["Chamber Decomposition"]);
					}

					if(isKeyGridAngleValid(lDa))
					{
						// Delete angles keep the topology option but always get chamber
						// decomposition "No".
						lCADescription[lDa]="Delete Layer";
						lCAMeshTopoType[lDa] = string.Format("Topology Option={0};Chamber Decomposition={1}",lTopoStringMap["Topology Option"],"No");
					}

					if(isKeyGridAngleValid(lIa+360))
					{
						lCADescription[lIa+360]="Insert Layer";
						lCAMeshTopoType[lIa+360] = string.Format("Topology Option={0};Chamber Decomposition={1}",lTopoStringMap["Topology Option"],lTopoStringMap["Chamber Decomposition"]);
					}

					if(isKeyGridAngleValid(lDa+360))
					{
						lCADescription[lDa+360]="Delete Layer";
						lCAMeshTopoType[lDa+360] = string.Format("Topology Option={0};Chamber Decomposition={1}",lTopoStringMap["Topology Option"],"No");
					}
				}

				string lMeshType = "";
				string lMeshSize = "";

				// Both values are filled by reference. Only the mesh size is used here, to scale
				// the spark radius.
				GetDefaultMeshTypeSize(ref lMeshSize,ref lMeshType);
				string lDefaultMeshSettings = "";
				GetDefaultMeshSettings(out lDefaultMeshSettings);
				lCAMeshSettings[lDefaultAngle]=lDefaultMeshSettings;

				//Adding SparkSOI to Defaults,for combustion and combustionCharged type of solutions when sparks are present
				List<double[]> lsparkLocation = new List<double[]>();
				GetSparkLocation(ref lsparkLocation);
				// Spark text is added only for solution type 3 when at least one spark location
				// exists.
				if(getsolutionType() ==3 && lsparkLocation.Count >0)
				{
					double lSparkRadius =0;
					// The spark radius is the mesh size times a conversion factor. A mesh size of
					// 2 with a factor of 3 gives 6.
					lSparkRadius = _sperkRadiusConvFactor * ConvertToDblICE(lMeshSize);
					if(isSparkBOIValid(lDefaultAngle))
					{
						// The spark entry is appended directly to the default mesh settings
						// string, with no separator added here.
						lCAMeshSettings[lDefaultAngle] += string.Format("Spark SOI=Yes;SOI Radius={0}",lSparkRadius.ToString());
					}
					else
					{
						lCAMeshSettings[lDefaultAngle] += string.Format("Spark SOI=No",lSparkRadius.ToString());
					}
				}


			}

			// All twelve properties are written back even when no defaults changed, so the reads
			// above and these writes always pair up.
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "SelectedCrankAngles", (object)lSelectedCrankAngles);
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "UnUsedCrankAngles", (object)lUnUsedCrankAngles);
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "CADescription", (object)lCADescription);
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "CAMeshStatus", (object)lCAMeshStatus);
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "CAMeshZoneList", (object)lCAMeshZoneList);
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "CASkewness", (object)lCASkewness);
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "CAModelId", (object)lCAModelId);
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "CANumElements", (object)lCANumElements);
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "CAMeshFile", (object)lCAMeshFile);
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "CAMeshTopoType", (object)lCAMeshTopoType);
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "CAMeshSettings", (object)lCAMeshSettings);
			SetEntityPropertyCommand.InvokeAndWait(lComponentSystemSetupRef, "DefaultAngle", (object)lDefaultAngle);
			// The status refresh and the mesh info file run only after every property has been
			// stored.
			UpdatedefaultAngleStatus();
			WriteMeshInfoFile();

		}

		/// <summary>
		/// <para>
		/// In all models were decomposition or decomposition case exists
		/// </para>
		/// <para>
		/// dynfile.cas -> decomposition_type ( 1,2 or except 0 ) => Decomposition type ( include insert/delete anglesxdata)
		/// dynfile.cas -> piston_type (1,2)                      => Decomposition type ( Insert/delet not include)
		/// dynfile.cas not exixts -> 1                           => Decomopsition type ( not include insert/delete angles)
		/// dynfile.cas ->decomposition_type == 0                 => NonDecomposition Model
		/// </para>
		/// finally get the combination for chamber decomposition and Topology combination to store in defauls kuykey grids
		/// Full has #t; Single has #f;
		/// For single Chamber Decomposition is not valid solution; So Set as 'No';
		/// </summary>
		internal static void GetDefaultTopoString(ref string oTopoString,IProtectedContext context=null)
		{
			// Starts at 1, so if GetTopoType returns early without a context, the option stays
			// "Full".
			int lTopoType = 1;

			string lOptionType = "";
			string lChamberDecomp="";

			GetTopoType(ref lTopoType,context);

			if(lTopoType == 1)
				lOptionType = "Full";
			else
				lOptionType = "Single";

			int lDecompType =1;
			GetDecompositionType(ref lDecompType,context);

			// Decomposition types 1 and 0 map to "Yes", 3 maps to "Program Controlled", and any
			// other value, such as 2, maps to "No". For example, topology 1 with type 0 yields
			// "Topology Option=Full;Chamber Decomposition=Yes".
			if(lDecompType == 1 || lDecompType == 0)
				lChamberDecomp = "Yes";
			else if(lDecompType == 3)
				lChamberDecomp = "Program Controlled";
			else
				lChamberDecomp = "No";

			oTopoString = string.Format("Topology Option={0};Chamber Decomposition={1}",lOptionType,lChamberDecomp);

		}

		/// <summary>
		/// Generate topology type from dyfile
		/// If dynfile does not contain the topology type tag "ice_mesh_topology" the return full oth
		/// if #t type is Full
		/// else 
		/// single
		/// </summary>
		/// <returns>type of mesh topology</returns>
		internal static void GetTopoType(ref int iTopoType, IProtectedContext context = null)
		{
			// Falls back to the current command context. With no context at all, iTopoType keeps
			// the caller's value.
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return;

			string lTopoType = "";
			GetValueFromDysettingFile("ice_mesh_topology",ref lTopoType);

			if(String.IsNullOrEmpty(lTopoType)) 
			{
				iTopoType = 1;
				return;
			}

			// The match is case-sensitive. "#t" or lower-case "yes" anywhere in the value means
			// full topology (1); any other non-empty value means single (2).
			if(lTopoType.Contains("#t") || lTopoType.Contains("yes"))
			{
				iTopoType = 1;
				return;
			}
			iTopoType = 2;
		}
		internal static void GetDecompositionType(ref int oDecompType, IProtectedContext context = null)
		{
			// Defaults to 1 before any check, so a missing context or missing keys still yield 1.
			oDecompType = 1;
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return;

			string lDecompType = "";

			GetValueFromDysettingFile("decomposition_type",ref lDecompType);
			lDecompType = lDecompType.Trim();

			// When decomposition_type is absent or blank, piston_type is used in its place.
			if(string.IsNullOrEmpty(lDecompType))
			{
				lDecompType="";
				GetValueFromDysettingFile("piston_type",ref lDecompType);
				lDecompType = lDecompType.Trim();
			}

			if(string.IsNullOrEmpty(lDecompType))
			{
				oDecompType = 1;
				return;
			}

			// Convert.ToInt32 throws FormatException when the text is not an integer.
			oDecompType = Convert.ToInt32(lDecompType);

		}


		/// <summary>
		/// <para>
		/// Forevery ICengine Model; freeze /mesh paramteres have Insert and Delete angles
		/// For some models this parameters will be available
		/// Model From Script                 -> No Such parametes
		/// dynfile.cas -> piston_type ==0|1  -> No such paramters
		/// </para>
		/// </summary>
		internal static bool toIncludeInsertDeleteAnglesinDefaults(ref double oInsertA,ref double oDeleteA,IProtectedContext context = null)
		{
			// Both outputs are reset to 0 first, so every false return leaves them at zero.
			oInsertA = oDeleteA = 0;
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return false;

			string lPistonType = "";
			GetValueFromDysettingFile("piston_type",ref lPistonType);
			if(string.IsNullOrEmpty(lPistonType))
				return false;

			// The test looks at characters, not the number, so any value containing a '0' or '1'
			// digit (for example "10") returns false. A value such as "2" continues.
			if(lPistonType.Contains("0") || lPistonType.Contains("1"))
				return false;


			lPistonType = "";
			GetValueFromDysettingFile("insert_angle",ref lPistonType);
			// A non-numeric angle leaves its output at 0, yet the method still returns true.
			if(isNumber(lPistonType))
				oInsertA = ConvertToDblICE(lPistonType);

			lPistonType = "";
			GetValueFromDysettingFile("delete_angle",ref lPistonType);
			if(isNumber(lPistonType))
				oDeleteA = ConvertToDblICE(lPistonType);

			return true;
		}

		/// <summary>
		/// Fills skewness, element count and zone list from a KeyGridUpdater built on the setup
		/// system reference, which is passed as both of its references. With no context, the
		/// outputs are unchanged.
		/// </summary>
		internal static void GetMeshDetails(ref double iSkewness, ref double iNelements,ref string iZoneList, IProtectedContext context = null)
		{
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return;

			DataContainerReference lSetupComponentDataRef ;
			DataReference lSetupComponentSystemSetupRef;
			GetICESetupDataRefAndDataContainerRef(out lSetupComponentDataRef,out lSetupComponentSystemSetupRef,context);


			DataReference lReferenceInfo = Addin.GetSystemReferenceFromContainerReference(context,lSetupComponentDataRef);

			KeyGridUpdater lKGUpdater = new KeyGridUpdater(lReferenceInfo,lReferenceInfo, context);
			lKGUpdater.GetMeshDetails(ref iSkewness, ref iNelements ,ref iZoneList);
			KeyGridUpdater.clearUpdaters(lKGUpdater.GetUpdaterId());

		}
		/// <summary>
		/// Round trip through a file: the mesh system is told to write its panel defaults into
		/// icetempMeshSettings.txt in the updater's data location, and the first line of that file
		/// becomes oSettings.
		/// </summary>
		internal static void GetMeshAMPSettings(ref string oSettings, IProtectedContext context = null)
		{
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return;


			string WorkingDirectory = "";
			DataContainerReference lSetupCSysContainerRef;
			DataReference lSetupCSysRef;
			GetICESetupDataRefAndDataContainerRef(out lSetupCSysContainerRef,out lSetupCSysRef,context);

			KeyGridUpdater lKGUpdater;
			KeyGridUpdater.CreateUpdaterAsync(lSetupCSysContainerRef,context,out lKGUpdater);
			lKGUpdater.getDataSavingLocationPath(ref WorkingDirectory);
			KeyGridUpdater.clearUpdaters(lKGUpdater.GetUpdaterId());

			WorkingDirectory = Path.Combine(WorkingDirectory,"icetempMeshSettings.txt");
			// Backslashes are doubled, and doubled forward slashes become quadrupled, so the path
			// survives inside the double-quoted script literal built below.
			WorkingDirectory = WorkingDirectory.Replace("\\","\\\\");
			WorkingDirectory = WorkingDirectory.Replace("//","////");
			if(WorkingDirectory == "")
				return;

			string lCommand = "";
			lCommand = lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.ICEWritePanelDefaults(\""+WorkingDirectory+"\");";
			DataReference lMeshCSysRef;
			// The command goes to the slave mesh system's "ICE Solver Setup" container, so the
			// container variable is reassigned to that one.
			KeyGridUpdater.GetSlaveSystem(lSetupCSysContainerRef,context,out lMeshCSysRef);

			lSetupCSysContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(lMeshCSysRef,"ICE Solver Setup");
			ICESendCommandToMesh.InvokeAndWait(context,lSetupCSysContainerRef,lCommand);

			// The file is read only after InvokeAndWait returns. Only its first line is used; an
			// empty file gives null.
			StreamReader lStreamReader = new StreamReader(WorkingDirectory);
			oSettings = lStreamReader.ReadLine();
			lStreamReader.Close();
		}

		/// <summary>
		/// Works like GetMeshAMPSettings but asks the mesh system to write one named session
		/// variable. A non-empty oSettings is treated as already known and returned unchanged, with
		/// no command sent.
		/// </summary>
		internal static void GetMeshAMPSessionVariable(String variableName, ref string oSettings, IProtectedContext context = null)
		{
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return;

			if(!string.IsNullOrEmpty(oSettings))
				return;

			string WorkingDirectory = "";

			DataContainerReference lSetupCSysContainerRef ;
			DataReference lSetupCSysRef;
			GetICESetupDataRefAndDataContainerRef(out lSetupCSysContainerRef,out lSetupCSysRef,context);

			KeyGridUpdater lKGUpdater ;
			KeyGridUpdater.CreateUpdaterAsync(lSetupCSysContainerRef,context,out lKGUpdater);
			lKGUpdater.getDataSavingLocationPath(ref WorkingDirectory);
			KeyGridUpdater.clearUpdaters(lKGUpdater.GetUpdaterId());

			WorkingDirectory = Path.Combine(WorkingDirectory,"icetempMeshSettings.txt");
			WorkingDirectory = WorkingDirectory.Replace("\\","\\\\");
			WorkingDirectory = WorkingDirectory.Replace("//","////");
			if(WorkingDirectory == "")
				return;

			string lCommand = "";
			DataReference lMeshCSysRef;
			StreamReader lStreamReader ;
			// The variable name is escaped so quotes or backslashes in it cannot end the script
			// string early.
			lCommand = lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.ICEWriteSessionVariable(\""+WorkingDirectory +"\",\"" + EscapeScriptString(variableName) +  "\");";
			KeyGridUpdater.GetSlaveSystem(lSetupCSysContainerRef,context,out lMeshCSysRef);
			lSetupCSysContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(lMeshCSysRef,"ICE Solver Setup");
			ICESendCommandToMesh.InvokeAndWait(context,lSetupCSysContainerRef,lCommand);

			lStreamReader = new StreamReader(WorkingDirectory);
			oSettings = lStreamReader.ReadLine();

			lStreamReader.Close();
		}

		/// <summary>
		/// To store the data in ICSecret; it's wrapper function of ICSetSessionVaribale in wbAddinScriptObject from Mesh RBD 
		/// </summary>
		internal static void SetMeshAMPSessionVariable(string iVarName,string iVarValue, IProtectedContext context = null)
		{
			// One-way counterpart of GetMeshAMPSessionVariable: it sends the set command and reads
			// nothing back. An empty or null name sends nothing.
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return;

			if(String.IsNullOrEmpty(iVarName))
				return;

			DataContainerReference lSetupCSysContainerRef;
			DataReference lSetupCSysRef;


			GetICESetupDataRefAndDataContainerRef(out lSetupCSysContainerRef,out lSetupCSysRef,context);

			string lCommand="";
			DataReference lMeshCSysRef;
			// EscapeScriptString returns null for a null value, which concatenates as empty text,
			// so the script receives "".
			lCommand = lMeshCommandString + "ICEDS.Script.wbAddinScriptObject.ICSetSessionVaribale(\"" + EscapeScriptString(iVarName) + "\",\"" + EscapeScriptString(iVarValue) + "\");";
			KeyGridUpdater.GetSlaveSystem(lSetupCSysContainerRef,context,out lMeshCSysRef);
			lSetupCSysContainerRef = GetContainerForSystemComponentQuery.InvokeAndWait(lMeshCSysRef,"ICE Solver Setup");
			ICESendCommandToMesh.InvokeAndWait(context,lSetupCSysContainerRef,lCommand);
		}

		/// <summary>
		/// Escapes a value for use inside a double quoted script string literal
		/// </summary>
		private static string EscapeScriptString(string iValue)
		{
			// Null is passed through unchanged.
			if(iValue == null)
				return iValue;

			// Backslashes must be doubled before quotes are escaped. Otherwise the backslash added
			// for each quote would itself be doubled. Example: a"b\c becomes a\"b\\c.
			return iValue.Replace("\\","\\\\").Replace("\"","\\\"");
		}

		/// <summary>
		/// Asks a temporary updater on the setup system for the geometry state. Returns false when
		/// no context exists.
		/// </summary>
		internal static bool GetGeomState(IProtectedContext context = null)
		{
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return false;

			DataContainerReference lSetupCSysContainerRef;
			DataReference lSetupCSysRef;
			GetICESetupDataRefAndDataContainerRef(out lSetupCSysContainerRef,out lSetupCSysRef,context);

			DataReference lReferenceInfo = Addin.GetSystemReferenceFromContainerReference(context,lSetupCSysContainerRef);

			KeyGridUpdater lKGUpdater = new KeyGridUpdater(lReferenceInfo,lReferenceInfo, context);
			bool oState = lKGUpdater.GetGeomState();
			KeyGridUpdater.clearUpdaters(lKGUpdater.GetUpdaterId());
			return oState;

		}

		/// <summary>
		/// Same pattern as GetGeomState, but for the mesh state.
		/// </summary>
		internal static bool GetMeshState(IProtectedContext context = null)
		{
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return false;

			DataContainerReference lSetupCSysContainerRef;
			DataReference lSetupCSysRef;
			GetICESetupDataRefAndDataContainerRef(out lSetupCSysContainerRef,out lSetupCSysRef,context);

			DataReference lReferenceInfo = Addin.GetSystemReferenceFromContainerReference(context,lSetupCSysContainerRef);

			KeyGridUpdater lKGUpdater = new KeyGridUpdater(lReferenceInfo,lReferenceInfo, context);
			bool oState = lKGUpdater.GetMeshState();
			KeyGridUpdater.clearUpdaters(lKGUpdater.GetUpdaterId());
			return oState;
		}


		/// <summary>
		/// Delegates saving of the mesh data for one crank angle to a temporary updater, which is
		/// then cleared by id. Does nothing without a context.
		/// </summary>
		internal static void SaveMeshDatfile(double iCrankAngle, IProtectedContext context = null)
		{
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return;

			DataContainerReference lSetupCSysContainerRef;
			DataReference lSetupCSysRef;
			GetICESetupDataRefAndDataContainerRef(out lSetupCSysContainerRef,out lSetupCSysRef,context);

			DataReference lReferenceInfo = Addin.GetSystemReferenceFromContainerReference(context,lSetupCSysContainerRef);

			KeyGridUpdater lKGUpdater = new KeyGridUpdater(lReferenceInfo,lReferenceInfo, context);
			lKGUpdater.SaveMeshDatfile(iCrankAngle);
			KeyGridUpdater.clearUpdaters(lKGUpdater.GetUpdaterId());
		}
		/// <summary>
		/// Same pattern as SaveMeshDatfile, for the geometry file of one crank angle.
		/// </summary>
		internal static void SaveGeomfile(double iCrankAngle, IProtectedContext context = null)
		{
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return;

			DataContainerReference lSetupCSysContainerRef;
			DataReference lSetupCSysRef;
			GetICESetupDataRefAndDataContainerRef(out lSetupCSysContainerRef,out lSetupCSysRef,context);

			DataReference lReferenceInfo = Addin.GetSystemReferenceFromContainerReference(context,lSetupCSysContainerRef);

			KeyGridUpdater lKGUpdater = new KeyGridUpdater(lReferenceInfo,lReferenceInfo, context);
			lKGUpdater.SaveGeomfile(iCrankAngle);
			KeyGridUpdater.clearUpdaters(lKGUpdater.GetUpdaterId());
		}

		/// <summary>
		/// Deletes key grid files whose names contain "CA-&lt;angle&gt;-" anywhere. The trailing
		/// dash keeps angle 3 from matching "CA-30-". The angle uses the default double formatting,
		/// so 30.5 becomes "CA-30.5-".
		/// </summary>
		internal static void CleanMeshFiles(double iCrankAngle, IProtectedContext context = null)
		{
			if(context == null)
				context = CurrentContext.AsCommandContext;

			if(context == null)
				return;

			DataContainerReference lSetupCSysContainerRef;
			DataReference lSetupCSysRef;
			GetICESetupDataRefAndDataContainerRef(out lSetupCSysContainerRef,out lSetupCSysRef,context);

			string WorkingDirectory = "";
			getKeyGridDirectorty(ref WorkingDirectory,context);

			string lfilePrefix = "CA-"  + iCrankAngle +"-";
			string[] lfilesToDelete = FileSystem.GetFilesWithoutError(WorkingDirectory);

			// The directory is rescanned once for each entry returned by GetFilesWithoutError.
			// Matches are removed on the first pass, so later passes find none, and an empty
			// listing deletes nothing.
			foreach(string lFileToDelete in lfilesToDelete )
			{
				System.IO.DirectoryInfo lDir = new System.IO.DirectoryInfo(WorkingDirectory);
				foreach (System.IO.FileInfo lFile in lDir.GetFiles())
				{
					if(lFile.Name.IndexOf(lfilePrefix) >= 0)
						lFile.Delete();
				}
			}


		}
		#endregion

	}
}
