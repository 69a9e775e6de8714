
// Some namespaces as defaults
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using IDataObject = Melmedex.ACT.Interfaces.Analysis.IDataObject;
using Melmedex.ACT.Common;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Analysis;
// custom additions
using System.Linq;
using MechanicalTools;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.Core.Units;

using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Core.SimData;
using System.ComponentModel;
using System.Globalization;

namespace LSDynaSolverExtension
{
   ///<summary>Generic data model for LS-Dyna</summary>
   ///<remarks>Type-independant (geometry, mesh, environment, etc.)</remarks>
   public partial class WBLSDynaModel
   {
      //Component Shell
      protected bool ComponentContainsSolidElements(ISelectionInfo info)
      {
         // Any selection type other than mesh elements gives false without looking up a single
         // element.
         if (info.SelectionType != SelectionTypeEnum.MeshElements)
            return false; // invalid selection
         // FindIndex yields -1 only when no id maps to a kHex8, kHex20, kTet4, kTet10, kPyramid5
         // or kPyramid13 element, so one matching element is enough for true, and an empty id list
         // gives false. The element is looked up again for each type compared.
         if (info.Ids.ToList().FindIndex(id => Mesh.ElementById(id).Type == ElementTypeEnum.kHex8 || Mesh.ElementById(id).Type == ElementTypeEnum.kHex20 || Mesh.ElementById(id).Type == ElementTypeEnum.kTet4 || Mesh.ElementById(id).Type == ElementTypeEnum.kTet10 || Mesh.ElementById(id).Type == ElementTypeEnum.kPyramid5 || Mesh.ElementById(id).Type == ElementTypeEnum.kPyramid13) != -1)
            return true;
         else
            return false; // no match
      }

      /// <summary>
      /// Same test as the solid check, but for the surface types kQuad4, kQuad8, kTri3 and kTri6.
      /// </summary>
      protected bool ComponentContainsShellElements(ISelectionInfo info)
      {
         if (info.SelectionType != SelectionTypeEnum.MeshElements)
            return false; // invalid selection
         if (info.Ids.ToList().FindIndex(id => Mesh.ElementById(id).Type == ElementTypeEnum.kQuad4 || Mesh.ElementById(id).Type == ElementTypeEnum.kQuad8 || Mesh.ElementById(id).Type == ElementTypeEnum.kTri3 || Mesh.ElementById(id).Type == ElementTypeEnum.kTri6) != -1)
            return true;
         else
            return false; // no match
      }

      /// <summary>
      /// Only kBeam3 and kBeam4 count, so a selection holding nothing but solids or shells gives
      /// false.
      /// </summary>
      protected bool ComponentContainsBeamElements(ISelectionInfo info)
      {
         if (info.SelectionType != SelectionTypeEnum.MeshElements)
            return false; // invalid selection
         if (info.Ids.ToList().FindIndex(id => Mesh.ElementById(id).Type == ElementTypeEnum.kBeam4 || Mesh.ElementById(id).Type == ElementTypeEnum.kBeam3) != -1)
            return true;
         else
            return false; // no match
      }

      // ----------------------------------------------------------------------
      // callbacks for custom load features
      // ----------------------------------------------------------------------

      // writes data of loads belonging current analysis
      private void WriteCustomizations(StreamWriter file)
      {
         // first find current analysis container
         if (_analysis.Parent is IMechanicalDataModel mechanicalDataModel)
         {
            // find all user defined features
            if (Solver.Extension is Extension extension)
            {
               // The extensions are copied into a list so that removing this extension below
               // leaves the application's own collection untouched.
               var extensions = extension.ApplicationContext.Extensions.ToList();
               // Objects are gathered only from the other loaded extensions. If this extension is
               // not in the list, Remove returns false and nothing is written.
               if (extensions.Remove(extension))
               {
                  var allObjects = new List<IUserObject>();
                  foreach (var ext in extensions)
                  {
                     // AllCreatedObjects of every remaining extension are pooled before any
                     // filtering, so objects from all analyses are in the pool at this point.
                     allObjects.AddRange(ext.AllCreatedObjects);
                  }
                  // Objects owned by every analysis other than the current one are collected here
                  // so they can be excluded below.
                  var allObjectsFromRemainingAnalysises = new List<IUserObject>();

                  // don't write any object from other analysises
                  var remainingAnalysises = mechanicalDataModel.AnalysisList.Where(analysis => analysis.Id != _analysis.Id);
                  foreach (var remainingAnalysis in remainingAnalysises)
                  {
                     allObjectsFromRemainingAnalysises.AddRange(remainingAnalysis.UserObjects);
                  }

                  // The filters run in sequence. Results and solver objects go first, then objects
                  // owned by another analysis, then suppressed loads, then mechanical objects tied
                  // to a different analysis, and last anything lacking the custom_dyna attribute.
                  allObjects.RemoveAll(o => o is IUserResult);
                  allObjects.RemoveAll(o => o is IUserSolver);
                  // The method group hands each object to List.Contains, which matches by Equals.
                  allObjects.RemoveAll(allObjectsFromRemainingAnalysises.Contains);
                  allObjects.RemoveAll(o => o is IUserLoad load && load.Suppressed);
                  allObjects.RemoveAll(o => o is IMechanicalUserObject mo && mo.Analysis != null && mo.Analysis.Id != _analysis.Id);
                  allObjects.RemoveAll(o => !o.Attributes.Contains("custom_dyna"));

                  // get all commands of previously found user defined features
                  foreach (var userObject in allObjects)
                  {
                     // Two passes put every object's "pre" commands ahead of any "solve" commands.
                     // For example, loads A and B are written as A-pre, B-pre, A-solve, B-solve.
                     ExecuteCallBackForCustomLoad(file, userObject, "pre");
                  }
                  foreach (var userObject in allObjects)
                  {
                     ExecuteCallBackForCustomLoad(file, userObject, "solve");
                  }
               }
            }
         }
      }

      /// <summary>
      /// Writes the command text one custom load produces for the requested location, "pre" or
      /// "solve".
      /// </summary>
      private void ExecuteCallBackForCustomLoad(StreamWriter file, IUserObject userObject, string location)
      {
         // Objects without the custom_dyna attribute write nothing.
         if (userObject.Attributes.Contains("custom_dyna"))
         {
            if (userObject.Extension is Extension extension)
            {
               // The user object's Id is resolved to its simulation entity. Only SimLoad entities
               // are asked for command callbacks, so any other entity kind writes nothing.
               SimEntity simEntity = extension.ApplicationContext.GetSimEntityById(userObject.Id);
               if (simEntity != null)
               {
                  if (simEntity is SimLoad simUserObject)
                  {
                     var callbacks = simUserObject.GetCommandsCallbacks(location);
                     // Only the first callback returned is used. If it is not a GetCommands, the
                     // as cast gives null and nothing is written.
                     var callback = callbacks.FirstOrDefault() as GetCommands;
                     if (callback != null)
                     {
                        // The callback's own Location must equal the requested one, so a callback
                        // registered for "pre" writes nothing during the "solve" pass.
                        if (callback.Location == location)
                        {
                           // The callback writes into an in-memory buffer, receiving the load and
                           // _solverdata, and the buffered text is then appended to the file in a
                           // single write.
                           StringWriter writer = new StringWriter();
                           callback.Invoke(userObject as IUserLoad, _solverdata, writer);
                           file.Write(writer.ToString());
                        }
                     }
                  }
               }
            }
         }
      }

      // bound true = boundary condition
      // bound false = nodal force/nodal displacement
      private double GetBirthAndDeathTime(IBoundaryLoadDataObject bound, string propName)
      {
         // Birth and death times come from an unsuppressed user load named BirthAndDeath whose
         // "Boundary Condition" property refers to this boundary object.
         var allUsers = _analysis.UserObjects.ToList();

         var userObjects = allUsers.FindAll(
             o => o is UserLoad &&
             o.Name == "BirthAndDeath" &&
             !((UserLoad)o).Suppressed);

         // When several BirthAndDeath loads exist, the first one that references bound by Id wins
         // and the rest are ignored.
         if (userObjects.Any())
         {
            IUserObject userObject = userObjects.FirstOrDefault(
                o => o.Properties.GetByName("Boundary Condition").Value is IDataObject dataObject &&
                dataObject.Id == bound.Id);
            // 0 is the default for both birth and death time when no load references this
            // boundary.
            if (userObject == null)
               return 0;

            ISimProperty simProperty = userObject.Properties.GetByName(propName);
            if (simProperty != null)
            {
               return Convert.ToDouble(simProperty.ValueString); // user defined load
            }
         }
         // Also reached when the load exists but has no property with the requested name.
         return 0; // user-defined load not found; return default value
      }

      /// <summary>
      /// The names passed by these two wrappers must match the BirthAndDeath load's property names
      /// exactly, or the lookup falls back to 0.
      /// </summary>
      private double GetBirthTime(IBoundaryLoadDataObject bound)
      {
         return GetBirthAndDeathTime(bound, "Birth Time");
      }

      private double GetDeathTime(IBoundaryLoadDataObject bound)
      {
         return GetBirthAndDeathTime(bound, "Death Time");
      }

      // ----------------------------------------------------------------------

      /// <summary>Returns false if the bodies of the assigned scoping geometry are not all of the same body type</summary>
      /// <param name="loadObj">User load for the Mechanical object</param>
      /// <param name="loadProperty">Section</param>
      public static bool IsSectionValid(IMechanicalUserLoad loadObj, ISimProperty loadProperty)
      {
         SelectionType selType;
         // GetComponentIds returns the scoped ids and reports the selection kind through selType,
         // which this check does not use.
         int[] id3 = GetComponentIds(loadObj, out selType);

         if (id3.Length > 0)
         {
            // The first id fixes the reference body type. If that id is not a body, no comparison
            // is made and the section counts as valid.
            var geoBody = loadObj.Analysis.GeoData.GeoEntityById(id3[0]) as IGeoBody;

            if (geoBody != null)
            {
               GeoBodyTypeEnum mainBodyType = geoBody.BodyType;

               // Ids that are not bodies are skipped. The first body whose type differs from the
               // reference ends the check with false, for example scoping that mixes bodies of two
               // different types.
               foreach (var id in id3)
               {
                  var geoBodyInner = loadObj.Analysis.GeoData.GeoEntityById(id) as IGeoBody;

                  if (geoBodyInner != null && geoBodyInner.BodyType != mainBodyType)
                  {
                     return false;
                  }
               }
            }
         }
         // An empty scope also counts as valid.
         return true;
      }

      /// <summary>
      /// Both overloads send the same tree refill script, one through a solver object and one
      /// through a load.
      /// </summary>
      internal static void RedrawTree(IUserSolver solver)
      {

         ExecuteJscriptCommand(solver, "DS.Script.fillTree();");

      }

      internal static void RedrawTree(IUserLoad load)
      {

         ExecuteJscriptCommand(load, "DS.Script.fillTree();");

      }

      /// <summary>
      /// Sends the worksheet visibility script through the load, the same way the tree refill is
      /// sent.
      /// </summary>
      internal static void ToggleWorksheetVisibility(IUserLoad load)
      {
         ExecuteJscriptCommand(load, @"DS.Script.toggleWorksheetVisibility();");
      }

      internal static void SetYesNoOptions(IUserSolver loadObj, ISimProperty loadProperty)
      {
         // After clearing, the option list holds just the No and Yes values, added in that order,
         // whatever options it had before.
         loadProperty.ClearOptions();
         loadProperty.AddOption(LSDynaSolverExtension.ID_NoPropertyValue);
         loadProperty.AddOption(LSDynaSolverExtension.ID_YesPropertyValue);
      }

      /// <summary>
      /// Reads the unit choice from the Solver Controls group, then applies the resulting
      /// UnitSystem to the units manager and, when available, to the analysis settings.
      /// </summary>
      protected virtual void SetSolverUnitsystem()
      {
         //Setting the solver unit standard
         var _solverControls = (Solver.Properties.GetByName("Solver Controls") as ISimPropertyGroup);
         if (_solverControls != null)
         {
            // The value is read as a string and compared with the case labels exactly.
            string unitsystem = _solverControls.Properties.GetByName("Unit System").ValueString;
            // A string that matches no case leaves UnitSystem at its previous value, which is
            // still applied below. For example, "nmm" becomes DS_SOLV_NMM.
            switch (unitsystem)
            {
               //Synchronization of the Options
               case "nmm": UnitSystem = "DS_SOLV_NMM"; break;
               case "µmks": UnitSystem = "DS_SOLV_UMKS"; break;
               case "Bft": UnitSystem = "DS_SOLV_BFT"; break;
               case "Bin": UnitSystem = "DS_SOLV_BIN"; break;
               case "mks": UnitSystem = "DS_SOLV_MKS"; break;
               case "cgs": UnitSystem = "DS_SOLV_CGS"; break;
            }
         }
         // also this one needed
         UnitsManager.SetUserUnitSystem(UnitSystem);
         // Access may be null, in which case only the units manager is updated.
         if (Access != null)
            Access.SetAnalysisSettingsUnitSystem(UnitSystem); // this seems needed
      }



      /// <summary>
      /// This method is called from C# as validation checker that will disable the timestepper widget if auto mode is on.
      /// </summary>
      public static void DoReadOnlyTimeStepping(IUserSolver solver, ISimProperty loadProperty)
      {
         // The sibling "Auto Time Stepping" property is looked up in the same group, and either
         // the Yes value or the program controlled value locks this field.
         if (loadProperty.ParentPropertyGroup.Properties.GetByName("Auto Time Stepping").ValueString == LSDynaSolverExtension.ID_YesPropertyValue || loadProperty.ParentPropertyGroup.Properties.GetByName("Auto Time Stepping").ValueString == LSDynaSolverExtension.ID_ProgramControlled)
         {
            // Both branches assign ReadOnly, so switching auto stepping off makes the field
            // editable again on the next check.
            loadProperty.ReadOnly = true;
         }
         else loadProperty.ReadOnly = false;
      }

      /// <summary>
      /// Rebuilds the formulation options for the contact named in the load's "Contact" property.
      /// It also writes the resulting Formulation and shows only the control group that matches the
      /// chosen value.
      /// </summary>
      public static void SetContactFormulations(IMechanicalUserLoad loadObj, ISimProperty loadProperty, IMechanicalExtAPI main)
      {
         // clear first
         loadProperty.ClearOptions();
         // SimulationDataAccess supplies the contact regions and body interactions of the load's
         // analysis.
         SimulationDataAccess access = new SimulationDataAccess(main, loadObj.Analysis);

         string propValue = (string)loadObj.Properties.GetByName("Contact").Value;
         // res stays empty if the id matches neither a contact region nor a body interaction, and
         // that empty string is then written to Formulation.
         string res = "";
         if (!string.IsNullOrEmpty(propValue))
         {
            // -1 means no id could be read from the decorated name. In that case nothing below
            // runs and the option list stays empty.
            int id = GetIdFromDecoratedName(propValue);
            if (id != -1)
            {
               // The id is searched among contact regions and then among body interactions. If
               // both match, the body interaction result overwrites res.
               var cd = access.ContactRegions.ToList().Find(o => o.Id == id);
               if (cd != null)
               {
                  // Only bonded kinds add options. Every other contact type leaves the list empty
                  // after the clear above.
                  if (cd.ContactType == ContactTypeEnum.BondedNoSeparation || cd.ContactType == ContactTypeEnum.Bonded)
                  {
                     loadProperty.AddOption(LSDynaSolverExtension.ID_ProgramControlled);
                     loadProperty.AddOption(LSDynaSolverExtension.ID_Eroding);
                     loadProperty.AddOption(LSDynaSolverExtension.ID_Forming);
                  }
                  if (cd.ContactType == ContactTypeEnum.Frictionless || cd.ContactType == ContactTypeEnum.MPC)
                  {
                     // Frictionless and MPC contacts put the property back to its default value.
                     loadProperty.Value = loadProperty.DefaultValue; // reset to default as valid option is MPP
                  }
                  res = GetCustomFormulation(cd,loadObj.Analysis, out bool isFricStiff);
                  // A program controlled result is replaced by the default main option for this
                  // contact region.
                  if (res == LSDynaSolverExtension.ID_ProgramControlled)
                  {
                     res = GetDefaultContactMainOption(cd,loadObj.Analysis,false); // default for Obj Plugin 
                  }
               }
               var bid = access.BodyInteractions.ToList().Find(o => o.Id == id);
               if (bid != null)
               {
                  if (bid.ContactType == ContactTypeEnum.BondedNoSeparation || bid.ContactType == ContactTypeEnum.Bonded)
                  {
                     loadProperty.AddOption(LSDynaSolverExtension.ID_ProgramControlled);
                     // Bonded body interactions get a different option set from bonded contact
                     // regions, including general and single-surface choices.
                     loadProperty.AddOption(LSDynaSolverExtension.ID_General);
                     loadProperty.AddOption(LSDynaSolverExtension.ID_Eroding);
                     loadProperty.AddOption(LSDynaSolverExtension.ID_SingleSurfaceOnly);
                  }
                  // The out flags are not used by this method.
                  res = GetCustomFormulation(bid,loadObj.Analysis, out bool isDerivedBodyInteration, out bool isGeneral);
                  // The same program controlled substitution applies here, using the body
                  // interaction.
                  if (res == LSDynaSolverExtension.ID_ProgramControlled)
                  {
                     res = GetDefaultContactMainOption(bid,loadObj.Analysis,false); // default for Obj Plugin 
                  }
               }
               // finally modify Formulation
               loadObj.Properties.GetByName("Formulation").ValueString = res;
               ISimProperty prop;
               // Every control group is hidden first, so afterwards at most one of them is shown,
               // the one matching the current formulation value.
               loadObj.Properties.GetByName("Eroding Controls").Visible = false;
               loadObj.Properties.GetByName("Drawbead Controls").Visible = false;
               loadObj.Properties.GetByName("Rigid Controls").Visible = false;
               // Interference Controls may be absent on this load, hence the null checks before it
               // is touched.
               prop = loadObj.Properties.GetByName("Interference Controls");
               if (prop != null)
                  prop.Visible = false;
               if (loadProperty.ValueString == LSDynaSolverExtension.ID_Eroding)
                  loadObj.Properties.GetByName("Eroding Controls").Visible = true;
               if (loadProperty.ValueString == LSDynaSolverExtension.ID_Drawbead)
                  loadObj.Properties.GetByName("Drawbead Controls").Visible = true;
               if (loadProperty.ValueString == LSDynaSolverExtension.ID_Rigid)
                  loadObj.Properties.GetByName("Rigid Controls").Visible = true;
               if (loadProperty.ValueString == LSDynaSolverExtension.ID_Interference)
                  if (prop != null)
                     prop.Visible = true;
            }
         }
      }

      #region Get available analysis from current context
      /// <summary>
      /// Collects the analyses that list the given LS-DYNA analysis among their links. For each
      /// such analysis, the rest of its linked list and the analysis itself are added.
      /// </summary>
      internal static IEnumerable<IAnalysis> GetChildAnalysises(IAnalysis analysis)
      {
         // AnalysisComparer decides equality, so an analysis reached through several links is
         // stored only once.
         var childAnalysis = new HashSet<IAnalysis>(new AnalysisComparer()); // reusing existing AnalysisComparer class

         // Get available mechanical extension for accessing all analysis
         if (analysis.Solver.Extension is Extension extension)
         {
            // Without both the Extension and the mechanical API, nothing is collected and an empty
            // list is returned.
            if (extension.ExtensionAPI is IMechanicalExtAPI main)
            {
               foreach (var availableAnalysis in main.DataModel.AnalysisList)
               {
                  if (availableAnalysis.Id != analysis.Id)
                  {
                     var access = new SimulationDataAccess(main, availableAnalysis);
                     // The linked list belongs to the other analysis, not to the one passed in.
                     var list = access.GetLinkedAnalysisList();

                     // first remove the LS-DYNA analysis before storing list
                     if (list.Any())
                     {
                        // Only the first entry whose solver name is LSDYNA@LSDYNA is considered,
                        // and it is removed so the stored list excludes it.
                        var lsdynaAnalysis = list.Find(o => o.SolverName == "LSDYNA@LSDYNA");
                        list.Remove(lsdynaAnalysis);
                        // The match is by Id. For example, if analysis B links [A (LS-DYNA), C]
                        // and A is the given analysis, then C and B are added.
                        if (lsdynaAnalysis != null && lsdynaAnalysis.Id == analysis.Id)
                        {
                           childAnalysis.UnionWith(list);
                           childAnalysis.Add(availableAnalysis); // also add result box
                        }
                     }
                  }
               }
            }
         }
         // The set is copied to a list whose order follows the HashSet's enumeration.
         return childAnalysis.ToList();
      }

      #endregion

      #region new methods to write the model for the solver


      /// <summary>
      /// Writes the SEC file entries corresponding to the LS-DYNA model solution
      /// </summary>
      /// <param name="file">SEC file to write the model information into</param>
      protected virtual void WriteSecInputFileImpl(StreamWriter file)
      {
         // Builds a SolverEngine from the current analysis and this model, then writes its
         // entries. Derived classes can override this to supply another engine.
         SolverEngine solverEngine = new SolverEngine(_analysis, this);
         WriteSecEntries(file, solverEngine);
      }

      /// <summary>
      /// Writes SEC file entries for the specified SolverEngine
      /// </summary>
      /// <param name="file">Where the entries will be appended</param>
      /// <param name="solverEngine">The solver name, with the rest of the executable file path that will mark
      /// which engine has to be used in the solution</param>
      protected void WriteSecEntries(StreamWriter file, SolverEngine solverEngine)
      {
         // The command arguments feed the Arguments entry. The solver string is used only to build
         // the launcher path at the end.
         String commandArgs = solverEngine.CommandArguments;

         String solver = solverEngine.SolverString;

         WriteModifierEntry(file, "SolverTag", "Lsdyna");
         WriteModifierEntry(file, "OperationMode", "Normal");

         // The product version comes from the application configuration, not from the model.
         string prodVer = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString;

         WriteInputDataEntry(file, "ProductVersion", prodVer);

         WriteModifierEntry(file, "EnableApplicationBootstrapping", "True");
         WriteModifierEntry(file, "EnableBootstrapping", "True");

         // Any value other than the double precision id, including an empty one, is written as
         // "Simple".
         String Precision = SolverPrecision == LSDynaSolverExtension.ID_SolverPrecision_Double ? "Double" : "Simple";
         WriteModifierEntry(file, "Precision", Precision);

         WriteInputDataList(file, "SelectivePluginList",
            new List<String> { "plugins.common", "bootstrap.rsm" });

         WriteModifierEntry(file, "EnableRsmBootstrapping", "True");

         // Only the exact string "MPP" selects distributed mode. Every other value takes the
         // shared memory branch.
         if (DistributedSolution == "MPP")
         {
            WriteModifierEntry(file, "Distributed", "On");

            // We need specify these explicitly so that structural ccl commands (like structural ok) are not passed
            // to SGU engine's command-line incorrectly for MPP solution
            WriteModifierEntry(file, "SharedMemoryParallel", "Off");
            WriteModifierEntry(file, "ExecutionMode", "Parallel");

            // Restart files are flagged only for full or small restarts, and only in MPP mode.
            if (RestartType == RestartTypeEnum.Full || RestartType == RestartTypeEnum.SmallRestart)
            {
               WriteModifierEntry(file, "DynaRunningWithRestartFiles", "True");
            }
         }
         else
         {
            WriteModifierEntry(file, "Distributed", "Off");

            // We need specify these explicitly so that structural ccl commands (like structural ok) are not passed
            // to SGU engine's command-line incorrectly for SMP solution
            WriteModifierEntry(file, "SharedMemoryParallel", "On");
            WriteModifierEntry(file, "ExecutionMode", "Parallel");
         }
         // InvariantCulture keeps the process count free of culture-specific formatting.
         WriteInputDataEntry(file, "NumberOfProcesses", NumberOfProcessors.ToString(CultureInfo.InvariantCulture));
         WriteInputDataEntry(file, "Arguments", commandArgs);
         // A memory value of 0 omits the entry entirely. Otherwise the value is suffixed with M,
         // so 500 becomes "500M".
         if (MemoryAllocatedByUser != 0)
         {
            WriteInputDataEntry(file, "DynaPrimaryMemory",
               MemoryAllocatedByUser + "M"
            );
         }
         // Per-process memory applies only to MPP runs and is likewise skipped at 0.
         if (DistributedSolution == "MPP" && Memory2AllocatedByUser != 0)
         {
            WriteInputDataEntry(file, "DynaPerProcessMemory",
               Memory2AllocatedByUser + "M"
            );
         }

         // The launcher path is built from the install root environment variable, e.g.
         // "%ROOT%\MELMEDEX\bin\winx64\" + solver + ".exe"; the expanded path is not written to the
         // file.
         string awpRootEnvVar = "%" + Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName + "%";
         string anssolverLauncherFilePath = awpRootEnvVar + "\\MELMEDEX\\bin\\winx64\\" + solver + ".exe";

         String fullLauncher = Environment.ExpandEnvironmentVariables(anssolverLauncherFilePath);
      }

      /// <summary>
      /// Writes a named InputData block whose values follow a #list marker, one per line. For
      /// example, SelectivePluginList produces #begin, InputData, SelectivePluginList, #list,
      /// plugins.common, bootstrap.rsm, #end and a blank line.
      /// </summary>
      private static void WriteInputDataList(StreamWriter file, String nameList, List<String> valueList)
      {
         file.WriteLine("#begin");
         file.WriteLine("InputData");
         file.WriteLine(nameList);
         file.WriteLine("#list");
         // An empty list still writes the header lines and #end.
         foreach (var value in valueList)
         {
            file.WriteLine(value);
         }
         file.WriteLine("#end");
         file.WriteLine();
      }

      // General method to write input data string to SEC file
      private static void WriteInputDataEntry(StreamWriter file, String name, String value)
      {
         // Each block is five lines plus a blank separator line. For example: #begin, InputData,
         // NumberOfProcesses, 4, #end.
         file.WriteLine("#begin");
         file.WriteLine("InputData");
         file.WriteLine(name);
         file.WriteLine(value);
         file.WriteLine("#end");
         file.WriteLine();
      }

      // General method to write modifier string to SEC file
      private static void WriteModifierEntry(StreamWriter file, String name, String value)
      {
         // Same layout as an InputData block, with Modifier as the kind. For example: #begin,
         // Modifier, Precision, Double, #end.
         file.WriteLine("#begin");
         file.WriteLine("Modifier");
         file.WriteLine(name);
         file.WriteLine(value);
         file.WriteLine("#end");
         file.WriteLine();
      }

      #endregion
   }
}
