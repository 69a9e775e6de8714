/*
 * Appends the implicit-solver, adaptivity, output-database, include, command-snippet, springback
 * and closing sections of an LS-DYNA keyword deck for the current analysis. It reads the
 * Mechanical solver property tree and the analysis user objects. Each Write method takes the open
 * StreamWriter and appends cards in the order the caller invokes it. Most output settings come
 * from the top-level "Output Controls" group, or from the group of the same name nested under
 * "Restart Type" when a restart is set. Sets and curves get IDs from shared counters such as
 * GetNewComponentId and are written before the card that refers to them. Helpers map bodies and
 * scoped data objects to node, segment or part set IDs, and find whether a load is a "General
 * Preload" child of the active "DynamicRelaxation" object.
 */
#pragma warning disable 108,114,1591,436

using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;
using System.Windows.Forms;
using MechanicalTools;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Units;
using Melmedex.ACT.Automation.Mechanical;
using LSDynaSolverExtension.KeyWords;
using LSDynaSolverExtension.KeyWords.Control;
using LSDynaSolverExtension.KeyWords.Define;
using LSDynaSolverExtension.KeyWords.Database;
using LSDynaSolverExtension.KeyWords.Interface;
using static LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
    public partial class WBLSDynaModel
    {
        /// <summary>
        /// Writes implicit cards only when "Explicit Solution Only" under "Solver Controls" equals
        /// ID_NoPropertyValue. If the group, that property, or the "Implicit Controls" group is
        /// absent, it returns without writing anything. The four cards go out in a fixed order:
        /// general, solution, solver, auto.
        /// </summary>
        protected void WriteControlImplicit(StreamWriter file)
        {
            var typeGroup = (Solver.Properties.GetByName("Solver Controls") as ISimPropertyGroup);
            if (typeGroup == null)
            {
                return;
            }
            var propSolOnlyExpl = typeGroup.Properties.GetByName("Explicit Solution Only");
            if (propSolOnlyExpl == null)
            {
                return;
            }
            var solOnlyExpl = propSolOnlyExpl.ValueString;

            // Any value other than ID_NoPropertyValue leaves the deck with no implicit cards at
            // all.
            if (solOnlyExpl == ID_NoPropertyValue)
            {
                ISimProperty typeImpProp = Solver.Properties.GetByName("Implicit Controls");
                if (typeImpProp == null)
                {
                    return;
                }
                ISimPropertyGroup typeImpControls = typeImpProp as ISimPropertyGroup;
                if (typeImpControls == null)
                {
                    return;
                }
                ISimProperty typeProp = typeImpControls.Properties.GetByName("Type");

                // imflag starts at 0 and is set from the Type choice: ID_Implicit gives 1,
                // ID_ImplicitSeamLessSpringBack gives 2 and ID_AutomaticImplicitExplicitSwitching
                // gives 4. A value matching none of these keeps 0.
                int type = 0;
                if (typeProp.ValueString == ID_Implicit)
                    type = 1;
                if (typeProp.ValueString == ID_ImplicitSeamLessSpringBack)
                    type = 2;
                if (typeProp.ValueString == ID_AutomaticImplicitExplicitSwitching)
                    type = 4;
                // For a user-defined type, the curve comes from the first unsuppressed "Explicit
                // Implicit Switch" load, read with time on both axes. imflag becomes the negated
                // curve ID, so a curve with ID 12 gives imflag -12. The curve is written ahead of
                // the control cards, so the ID is defined where it is used. With no such load,
                // imflag stays 0.
                if (typeProp.ValueString == ID_UserDefined)
                {
                    var userObjects = _analysis.UserObjects.ToList();
                    var loads = userObjects.FindAll(o => (o is UserLoad) && o.Name == "Explicit Implicit Switch" && !((UserLoad)o).Suppressed);
                    if (loads.Any())
                    {
                        // If we have more than one...??..we just take the first one?!
                        var load = loads.First();
                        var load2 = load as IUserLoad;
                        var curve = GetImplicitSwitchCurve(load2, "Analysis", "Time", "Analysis", "Time");
                        type = (int)-curve.ID;
                        file.Write(curve);
                    }
                }
                var propDt0Time = typeImpControls.Properties.GetByName("Initial Time Step");
                var propLineSearch = typeImpControls.Properties.GetByName("Line Search");
                var propDispConv = typeImpControls.Properties.GetByName("Displacement Convergence");

                // The raw property values feed dt0 on the general card, and lstol and dctol on the
                // solution card.
                var dt0 = Convert.ToDouble(propDt0Time.Value);
                var lineSearch = Convert.ToDouble(propLineSearch.Value);
                var dispConv = Convert.ToDouble(propDispConv.Value);

                var controlImplicitEntry = new ControlImplicitGeneral { dt0 = dt0, imflag = type };
                var controlImplicitSolution = new ControlImplicitSolution { dctol = dispConv, lstol = lineSearch };
                // lprint is always 1. lsolvr is set to 5 only when SolverPrecision is
                // ID_SolverPrecision_Double; otherwise it keeps the ControlImplicitSolver default.
                // iauto on the auto card is always 1.
                var controlImplicitSolver = new ControlImplicitSolver {lprint = 1};

                if (SolverPrecision == ID_SolverPrecision_Double)
                    controlImplicitSolver.lsolvr = 5;
                var controlImplicitAuto = new ControlImplicitAuto { iauto = 1 };

                file.Write(controlImplicitEntry);
                file.Write(controlImplicitSolution);
                file.Write(controlImplicitSolver);
                file.Write(controlImplicitAuto);
            }
        }

        /// <summary>
        /// Writes a single adaptive card when at least one unsuppressed "Adaptive Region" user load
        /// exists, however many there are. Each setting is looked up by a slash-separated path on
        /// Solver.Properties and falls back to 0 when that property is absent.
        /// </summary>
        protected void WriteControlAdaptive(StreamWriter file)
        {
            var userObjects = _analysis.UserObjects.ToList();
            var adaptiveLoads = userObjects.FindAll(o => (o is IUserLoad) && o.Name == "Adaptive Region" && !((IUserLoad)o).Suppressed);

            if (adaptiveLoads.Any())
            {
                ControlAdaptive adaptiveEntry = new ControlAdaptive();
                var prop = Solver.Properties.GetByName("Adaptivity Controls/Time between refinements");
                adaptiveEntry.adpfreq = prop != null ? Convert.ToDouble(prop.Value) : 0;
                
                // The criterion maps to adpopt: ID_Energy gives 4, local angle change gives 1 and
                // global angle change gives 2. Any other value leaves adpopt at the
                // ControlAdaptive default, and adptol is then not set.
                var criterionProp = Solver.Properties.GetByName("Adaptivity Controls/Criterion");
                if (criterionProp != null)
                {
                    if (criterionProp.ValueString == ID_Energy)
                    {
                        adaptiveEntry.adpopt = 4;
                    }
                    else if (criterionProp.ValueString == ID_Local_Angle_Change)
                    {
                        adaptiveEntry.adpopt = 1;
                        var localAngleProp =
                            Solver.Properties.GetByName("Adaptivity Controls/Criterion/Local Angle Change");
                        // The tolerance is converted from the property's own unit string to
                        // degrees, so 0.1 radian is written as about 5.73. It is 0 if the nested
                        // angle property is absent.
                        adaptiveEntry.adptol = localAngleProp != null ? UnitsManager.ConvertUnit(Convert.ToDouble(localAngleProp.Value), localAngleProp.UnitString, "degree") : 0;
                    }
                    else if (criterionProp.ValueString == ID_Global_Angle_Change)
                    {
                        adaptiveEntry.adpopt = 2;
                        var globalAngleProp =
                         Solver.Properties.GetByName("Adaptivity Controls/Criterion/Global Angle Change");
                        adaptiveEntry.adptol = globalAngleProp != null ? UnitsManager.ConvertUnit(Convert.ToDouble(globalAngleProp.Value), globalAngleProp.UnitString, "degree") : 0; ;
                    }
                    
                }
                var maxRefinementLevelsProp =
                    Solver.Properties.GetByName("Adaptivity Controls/Maximum Number Of Refinement Levels");
                adaptiveEntry.maxvl = maxRefinementLevelsProp != null ? Convert.ToInt32(maxRefinementLevelsProp.ValueString) : 0;
                var birthTimeProp = Solver.Properties.GetByName("Adaptivity Controls/Birth Time");
                adaptiveEntry.tbirth = birthTimeProp != null ? Convert.ToDouble(birthTimeProp.ValueString) : 0;
                var deathTimeProp = Solver.Properties.GetByName("Adaptivity Controls/Death Time");
                adaptiveEntry.tdeath = deathTimeProp != null ? Convert.ToDouble(deathTimeProp.ValueString) : 0;

                file.Write(adaptiveEntry);
            }
        }

        // dyanmic relaxation curves
        private void WriteDynamicRelaxationCurvesForLoad(StreamWriter file, IBoundaryLoadDataObject obj, out long lcidX,
            out long lcidY, out long lcidZ)
        {
            // All three curve IDs start at 0, meaning no curve. Each stays 0 unless obj is
            // referenced by a "General Preload" child of the first unsuppressed
            // "DynamicRelaxation" user load.
            lcidX = 0;
            lcidY = 0;
            lcidZ = 0;
            var userObjects = _analysis.UserObjects.ToList();
            var generalPreSQueryDatas = userObjects.FindAll(o => (o is UserLoad) && o.Name == "DynamicRelaxation" && !((UserLoad)o).Suppressed);
            if (generalPreSQueryDatas.Any())
            {
                // Only the first DynamicRelaxation object is considered, even when several
                // unsuppressed ones exist.
                var dynamicRelaxation = generalPreSQueryDatas.First();
                // find the pretension load
                var loads = GetChildrenLoadsByName(dynamicRelaxation as UserLoad, "General Preload");
                if (loads.Any())
                {
                    // Each preload's "Load" property holds a name from which
                    // GetIdFromDecoratedName extracts an ID to compare with obj.Id. Find keeps
                    // only the first matching preload.
                    var load = loads.Find(o => GetIdFromDecoratedName(o.Properties.GetByName("Load").ValueString) == obj.Id);
                    if (load != null)
                    {
                        // A curve is written and its ID returned for each of X, Y and Z only when
                        // the dictionary has that key and the component on obj is neither null nor
                        // zero. For example, a load with only ComponentZ set writes one curve and
                        // returns lcidX = lcidY = 0 with lcidZ set.
                        var dict = GetKeyValueDynamicRelaxation(obj);
                        if (dict.ContainsKey("ComponentX") && !obj.IsNullOrZero("ComponentX"))
                        {
                            lcidX = dict["ComponentX"].ID;
                            file.Write(dict["ComponentX"]);
                        }
                        if (dict.ContainsKey("ComponentY") && !obj.IsNullOrZero("ComponentY"))
                        {
                            lcidY = dict["ComponentY"].ID;
                            file.Write(dict["ComponentY"]);
                        }
                        if (dict.ContainsKey("ComponentZ") && !obj.IsNullOrZero("ComponentZ"))
                        {
                            lcidZ = dict["ComponentZ"].ID;
                            file.Write(dict["ComponentZ"]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the unsuppressed direct children of load whose Name equals name, cast to
        /// IUserLoad. When load is not a UserLoad, including null, the list is empty, so callers
        /// can test Any() directly.
        /// </summary>
        private static List<IUserLoad> GetChildrenLoadsByName(IUserLoad load, string name)
        {
            var children = new List<IUserLoad>();
            var genericLoad = load as UserLoad;
            if (genericLoad != null)
            {
                var allChildren = genericLoad.Children.ToList();
                var childrenByName = allChildren.FindAll(o => (o is IUserLoad) && o.Name == name && !((IUserLoad)o).Suppressed);
                if (childrenByName.Any())
                    children.AddRange(childrenByName.Select(dataModelObject => dataModelObject as IUserLoad));
            }
            return children;
        }

        /// <summary>
        /// Performs the same preload lookup as WriteDynamicRelaxationCurvesForLoad but writes
        /// nothing. It only reports whether obj is referenced by a "General Preload" under the
        /// first unsuppressed DynamicRelaxation object. Unlike that method, it selects candidates
        /// by name alone, without the UserLoad type test.
        /// </summary>
        private bool LoadIsActiveForDynamicRelaxation(IBoundaryLoadDataObject obj)
        {
            var userObjects = _analysis.UserObjects.ToList();
            var generalPreSQueryDatas = userObjects.FindAll(o => o.Name == "DynamicRelaxation" && !(o as UserLoad).Suppressed);
            if (generalPreSQueryDatas.Any())
            {
                var dynamicRelaxation = generalPreSQueryDatas.First();
                // find the pretension load
                var loads = GetChildrenLoadsByName(dynamicRelaxation as UserLoad, "General Preload");
                if (loads.Any())
                {
                    var load = loads.Find(o => GetIdFromDecoratedName(o.Properties.GetByName("Load").ValueString) == obj.Id);
                    if (load != null)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the *END keyword line that closes the deck.
        /// </summary>
        protected void WriteEnd(StreamWriter file)
        {
            file.WriteLine("*END");
        }

        /// <summary>
        /// Inlines the contents of each unsuppressed "Include" user object's file, in user-object
        /// order, under a banner. The banner appears only when at least one such object exists.
        /// Objects without a "File Controls" group are skipped silently.
        /// </summary>
        protected void WriteIncludes(StreamWriter file)
        {
            var userObjects = _analysis.UserObjects.ToList();
            var includeLoads = userObjects.FindAll(o => o.Name == "Include" && !((IUserLoad)(o as IMechanicalUserLoad)).Suppressed);
            if (includeLoads.Any())
            {
                file.WriteLine("$-----------------------------------------------------------------------------");
                file.WriteLine("$---------------- INPUT FILE INCLUDES ----------------------------------------");
                file.WriteLine("$-----------------------------------------------------------------------------");
                foreach (var userObject in includeLoads)
                {
                  var typeGroup = (userObject.Properties.GetByName("File Controls") as ISimPropertyGroup);
                  if (typeGroup != null)
                  {
                    var includeFile = typeGroup.Properties.GetByName("FileName").ValueString;
                    try
                    {
                      // The file is opened read-only, and each line is copied with WriteLine. The
                      // copied text therefore always ends with a line break, even when the
                      // source's last line has none.
                      using (var fs = new FileStream(includeFile, FileMode.Open, FileAccess.Read))
                      using (var sr = new StreamReader(fs))
                      {
                        while (!sr.EndOfStream)
                        {
                          var line = sr.ReadLine();
                          file.WriteLine(line);
                        }
                      }
                    }
                    catch (Exception e)
                    {
                      // A missing or unreadable include file is reported to the user; the deck is
                      // still written without its contents.
                      Console.WriteLine(e);
                      WriteMechanicalErrorMessage(e.Message);
                    }
                  }
                }
            }
        }
  
    /// <summary>
    /// Appends raw command text from two sources, in this order: the unsuppressed "Cmd" user
    /// objects, then the unsuppressed entries of Access.CommandEditors. The banner is written only
    /// when the first source is non-empty. Text from the second source is appended whether or not a
    /// banner was written.
    /// </summary>
    protected void WriteCommandSnippets(StreamWriter file)
    {
      var userObjects = _analysis.UserObjects.ToList();
      var cmdSnippets = userObjects.FindAll(o => o.Name == "Cmd" && !((IUserLoad)(o as IMechanicalUserLoad)).Suppressed);
      if (cmdSnippets.Any())
      {
        file.WriteLine("$-----------------------------------------------------------------------------");
        file.WriteLine("$---------------- COMMAND SNIPPETS ----------------------------------------");
        file.WriteLine("$-----------------------------------------------------------------------------");
        foreach (var userObject in cmdSnippets)
        {
          // Text comes from the CmdEditor controller when one is attached, otherwise from the
          // object's "text" attribute. The two conditions exclude each other, so each object
          // contributes at most once, and one with neither source contributes nothing.
          var cmdControl = userObject.Controller as CmdEditor;
          if (cmdControl != null)
          {
            var cmdText = cmdControl.getcommand(); // copies the content of the command text box
            file.WriteLine(cmdText);
          }
          // cmd is not visible, but maybe
          if (cmdControl == null && userObject.Attributes.Contains("text"))
          {
            var newCmdText = userObject.Attributes.GetStringValue("text");
            file.WriteLine(newCmdText);
          }
        }
      }


      // variant 2 , USE the access method
      if (Access != null)
        {
            // Runs only when Access is non-null. Suppressed editors are skipped, and the remaining
            // texts are written in list order.
            var cmdEditor = Access.CommandEditors.FindAll(o => !o.Suppressed);
            if (cmdEditor.Any())
            {
                foreach (var userObject in cmdEditor)
                {
                  
                    {
                        var cmdText = userObject.Text;
                        // Write rather than WriteLine; a line break is added only when the text
                        // does not already end with one, so it cannot run into the next card.
                        file.Write(cmdText);
                        if (!string.IsNullOrEmpty(cmdText) && !cmdText.EndsWith("\n"))
                            file.WriteLine();
                        
                    }

                }
            }
        }
    }

    /// <summary>
    /// Writes up to three output cards: the binary extent card, the d3plot interval and the intfor
    /// interval. If neither the top-level nor the restart-nested "Output Controls" group is found,
    /// none of them is written.
    /// </summary>
    protected void WriteDatabaseSettings(StreamWriter file)
        {
            var solverOutControls = (Solver.Properties.GetByName("Output Controls") as ISimPropertyGroup);
            if (RestartType != RestartTypeEnum.None)
            {
                ISimProperty restartProperty = Solver.Properties.GetByName("Restart Type");
                var group = restartProperty as ISimPropertyGroup;
                if (group != null)
                {
                    solverOutControls = group.Properties.GetByName("Output Controls") as ISimPropertyGroup;
                }
            }
            
            if (solverOutControls != null)
            {
                long strflg = 0;
                long epsflg = 0;
                long sigflg = 0;

                // Stress set to ID_YesPropertyValue gives sigflg 1, and Plastic Strain set to
                // ID_YesPropertyValue gives epsflg 1. Otherwise each stays 0.
                var propStress = solverOutControls.Properties.GetByName("Stress");
                if (propStress.ValueString == ID_YesPropertyValue)
                {
                    sigflg = 1;
                }
                var propStrain = solverOutControls.Properties.GetByName("Strain");
                if (propStrain.ValueString == ID_YesPropertyValue)
                {
                    strflg = 11;
                }
                var propPlasStrain = solverOutControls.Properties.GetByName("Plastic Strain");
                if (propPlasStrain.ValueString == ID_YesPropertyValue)
                {
                    epsflg = 1; 
                }

                // set mises output automatically if strains are needed
                int stflmy = propStrain.ValueString == ID_YesPropertyValue ? 1 : 0;
                int epflpl = propPlasStrain.ValueString == ID_YesPropertyValue ? 1 : 0;
                int stflmi = 0;

                // The digit form puts stflmy in the ones place, epflpl in the tens and stflmi in
                // the hundreds, so strain plus plastic strain gives 11. The next line then assigns
                // stflmy alone, so the strflg written is 1 when Strain is ID_YesPropertyValue and
                // 0 otherwise.
                strflg = stflmy + epflpl * 10 + stflmi * 100;
                strflg = stflmy; // set mises output automatically if strains are needed

                // The extent card is written unless the restart type is a consecutive, small or
                // full restart. msscl is always 2.
                if (RestartType != RestartTypeEnum.ConsecutiveRestart && RestartType != RestartTypeEnum.SmallRestart && RestartType != RestartTypeEnum.FullRestart)
                {
                    //"$---------------- OUTPUT DATABASES ----------------------------------------";
                    var databaseExtentBinary = new DatabaseExtentBinary { sigflg = sigflg, strflg = strflg, epsflg = epsflg, msscl = 2 };
                    file.Write(databaseExtentBinary);
                }
            }


            // d3plot excluding Time 0.
            if (solverOutControls != null)
            {
                // The d3plot interval comes from "Calculate Results At". Program-controlled gives
                // Endtime/20, so an Endtime of 0.02 gives 0.001. Equally spaced points divide
                // Endtime by the "--- Value" count. ID_TimeString takes "Time" directly. Any other
                // choice leaves dt at 0.
                var propCalResFrq = solverOutControls.Properties.GetByName("Calculate Results At");
                double dtOut = 0;
                if (propCalResFrq.ValueString == ID_ProgramControlled || propCalResFrq.ValueString == IDEquallySpacedPoints)
                {
                    var propCalResNoP = solverOutControls.Properties.GetByName("--- Value");
                    if (RestartType != RestartTypeEnum.None)
                    {
                        // Under a restart, "--- Value" is looked up inside the "Calculate Results
                        // At" property when that property is a group; otherwise the top-level
                        // lookup stands.
                        var group = propCalResFrq as ISimPropertyGroup;
                        if (group != null)
                        {
                            propCalResNoP = group.Properties.GetByName("--- Value");
                        }
                    }
                    if (propCalResNoP != null)
                    {
                        // Even the program-controlled case needs the "--- Value" property to
                        // exist. If it is absent, dt stays 0 although the count of 20 does not use
                        // it.
                        long numberOutputsPlot = propCalResFrq.ValueString == ID_ProgramControlled ? 20 : Convert.ToInt64(propCalResNoP.ValueString); //get evaluation points out of the property
                        dtOut = Endtime / numberOutputsPlot;
                    }
                }
                if (propCalResFrq.ValueString == ID_TimeString)
                {
                    var propTime = solverOutControls.Properties.GetByName("Time");
                    if (RestartType != RestartTypeEnum.None)
                    {
                        var group = propCalResFrq as ISimPropertyGroup;
                        if (group != null)
                        {
                            propTime = group.Properties.GetByName("Time");
                        }
                    }

                    if (propTime != null)
                    {
                        double dtOutDouble = Convert.ToDouble(propTime.ValueString);
                        dtOut = dtOutDouble;
                    }
                }
                //"$---------------- OUTPUT D3PLOT Time Increment to DT ----------------------------------------";
                var databaseBinaryD3Plot = new DatabaseBinaryD3Plot { dt = dtOut };
                file.Write(databaseBinaryD3Plot);
            }
            // intdata Time Increment output
            if (solverOutControls != null)
            {
                // Repeats the d3plot interval computation on a fresh read of the same properties.
                // The intfor card therefore receives the same dt, for example 0.001 for an Endtime
                // of 0.02 with program-controlled output.
                var propCalResFrq = solverOutControls.Properties.GetByName("Calculate Results At");
                double dtOut = 0;
                if (propCalResFrq.ValueString == ID_ProgramControlled || propCalResFrq.ValueString == IDEquallySpacedPoints)
                {
                    var propCalResNoP = solverOutControls.Properties.GetByName("--- Value");
                    if (RestartType != RestartTypeEnum.None)
                    {
                        var group = propCalResFrq as ISimPropertyGroup;
                        if (group != null)
                        {
                            propCalResNoP = group.Properties.GetByName("--- Value");
                        }
                    }
                    if (propCalResNoP != null)
                    {
                        long numberOutputsPlot = propCalResFrq.ValueString == ID_ProgramControlled ? 20 : Convert.ToInt64(propCalResNoP.ValueString); //get evaluation points out of the property
                        dtOut = Endtime / numberOutputsPlot;
                    }
                }
                if (propCalResFrq.ValueString == ID_TimeString)
                {
                    var propTime = solverOutControls.Properties.GetByName("Time");
                    if (RestartType != RestartTypeEnum.None)
                    {
                        var group = propCalResFrq as ISimPropertyGroup;
                        if (group != null)
                        {
                            propTime = group.Properties.GetByName("Time");
                        }
                    }

                    if (propTime != null)
                    {
                        double dtOutDouble = Convert.ToDouble(propTime.ValueString);
                        dtOut = dtOutDouble;
                    }
                }
                //"$---------------- OUTPUT INTFOR Time Increment to DT in textfile ----------------------------------------";
                var databaseBinaryIntfor = new DatabaseBinaryIntfor { dt = dtOut };
                file.Write(databaseBinaryIntfor);
            }
        }

        /// <summary>
        /// Selects the Output Controls group by the same restart rule as WriteDatabaseSettings. The
        /// springback interface is written only when "Stress File for flexible parts" is
        /// ID_YesPropertyValue.
        /// </summary>
        protected void WriteInterfaceSpringBack(StreamWriter file)
        {
            var solverOutControls = (Solver.Properties.GetByName("Output Controls") as ISimPropertyGroup);
            if (RestartType != RestartTypeEnum.None)
            {
                ISimProperty restartProperty = Solver.Properties.GetByName("Restart Type");
                var group = restartProperty as ISimPropertyGroup;
                if (group != null)
                {
                    solverOutControls = group.Properties.GetByName("Output Controls") as ISimPropertyGroup;
                }
            }

            if (solverOutControls != null)
            {
                var propSpringBackSig = solverOutControls.Properties.GetByName("Stress File for flexible parts");
                if (propSpringBackSig != null)
                {
                    if (propSpringBackSig.ValueString == ID_YesPropertyValue)
                    {
                        // Every part in _parts with flexible stiffness behavior is collected. With
                        // none, the method returns without writing a set or a card.
                        var parts = _parts.FindAll(o => o.StiffnessBehavior == StiffnessTypeEnum.Flexible);
                        if (!parts.Any())
                        {
                            return; // we have no parts to work on
                        }
                        List<int> ids = parts.Select(part => part.RefId).ToList();
                        // A new set ID is allocated, and the part set over the flexible parts'
                        // RefIds is written before the card whose psid refers to it. ftype is
                        // always 2.
                        var nsid = GetNewComponentId();
                        WritePartSet(file, nsid, ids);
                        var lsSpringback = new InterfaceSpringBackLSDYNA { psid = nsid, ftype = 2 };
                        file.Write(lsSpringback);
                    }

                }
            }
        }

        private void WriteBodyNodalComponent(IGeoBody body, StreamWriter file, out int nsid)
        {
            IGeoEntity obj = body;
            // nsid is allocated from GetNewComponentId before the null test. A node set over the
            // body's single geometry ID is written only when body is non-null.
            nsid = GetNewComponentId();
            if (obj != null)
            {
                var geoId = obj.Id;
                fWriteNodeSet(file, nsid, new List<int> { geoId }, SelectionTypeEnum.GeometryEntities);
            }
        }

        /// <summary>
        /// Maps a single-scoped object's geometry selection to an LS-DYNA ID returned in nsid.
        /// Remote points and remote-point scoping reuse the ID already assigned to the selection
        /// component and write nothing; an empty ID list throws InvalidProgramException.
        /// </summary>
        private void WriteSingleComponentForDataObject(ISingleScopedDataObject obj, StreamWriter file, ComponentType ctype, out int nsid)
        {
            var selectionComponent = GetComponent(obj);
            var ids = selectionComponent.Ids;
            var selectionComponentId = selectionComponent.Id; //used for gettting the id of remote points
            var type = obj.GeometrySelection.GeometrySelectionType();
            switch (type)
            {
                case GeometrySelectionTypeEnum.RemotePoint:
                    if (ids.Count > 0) 
                    {
                        nsid = GetComponentLsdynaId(selectionComponentId);
                        return;
                    }
                    throw new InvalidProgramException();
                case GeometrySelectionTypeEnum.RemotePointScoping:
                    if (ids.Count > 0) 
                    {
                        nsid = GetRemotePointLsdynaId(selectionComponentId);
                        return;
                    }
                    throw new InvalidProgramException();
                // For a plain geometry selection, ctype picks what is written under a new ID: a
                // node set, a segment set over both shell faces, or a part set. ComponentType.Part
                // writes nothing and returns the part ID of the first entity, or 0 when the list
                // is empty.
                case GeometrySelectionTypeEnum.GeometrySelection:
                    nsid = 0;
                    if (ctype == ComponentType.NodeComponent)
                    {
                        nsid = GetNewComponentId();
                        fWriteNodeSet(file, nsid, ids, Melmedex.ACT.Interfaces.Common.SelectionTypeEnum.GeometryEntities);
                    }
                    if (ctype == ComponentType.SegmentComponent)
                    {
                        nsid = GetNewComponentId();
                        WriteSegmentSet(file, nsid, ids, ShellFaceTypeEnum.BothFaces);                       
                        
                    }
                    if (ctype == ComponentType.PartComponent)
                    {
                        nsid = GetNewComponentId();
                        WritePartSet(file, nsid, ids);
                    }
                    if (ctype == ComponentType.Part)
                    {
                    if (ids.Count > 0)
                          nsid = GetPartLsdynaId(ids[0]);
                    }
                    break;
                // Any other selection type yields 0 and writes nothing.
                default:
                    nsid = 0;
                    break;
            }

        }
    }
}
