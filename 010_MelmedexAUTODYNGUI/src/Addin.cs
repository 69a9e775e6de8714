/*
 * Adds an explicit-dynamics component system to the host application when the external app reports
 * itself installed. Load registers the assembly's commands, the translation file and two component
 * templates (solution and results), then a system template that groups them. The GUI Load
 * registers the GUI operations under the same install check, and it registers an image folder in
 * every case. Unload unregisters the commands. Both load paths log and rethrow any exception. The
 * static helpers find the first selected container of a given type and decide whether a menu item
 * is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.Utilities;

namespace Melmedex.AUTODYN.GUI
{
  public class Addin : AddinBase, UI.Interfaces.IDefineGui
  {
    /// <summary>
    /// Console messages bracket the work. When IsAppInstalled returns false nothing is registered,
    /// yet "Load Finished" is still printed. Commands are registered before the templates that name
    /// those command types.
    /// </summary>
    public override void Load(AddinLoadContext context)
    {
      System.Console.WriteLine("Melmedex.AUTODYN:         Load Started" );
      try
      {
        // Check if the AUTODYN App is actually installed before trying 
        // to load this plugin.
        if (IsAppInstalled())
        {
          context.CommandManager.RegisterAllFromExecutingAssembly();

          // Load the localization of our strings if not already loaded.
          TranslationFile.LoadTranslation("Addins/AUTODYN");

          // Register all the commands that create or edit Workbench components.
          RegisterAUTODYNSystems(context);
        }
      }
      catch
      {
        System.Console.WriteLine("Melmedex.AUTODYN:Load:AUTODYN Not Installed" );
        throw;
      }
      System.Console.WriteLine("Melmedex.AUTODYN:         Load Finished" );
    }

    /// <summary>
    /// Unregisters whatever the executing assembly registered, whether or not Load registered
    /// anything.
    /// </summary>
    public override void Unload(AddinUnloadContext context)
    {
      System.Console.WriteLine("Melmedex.AUTODYN:         UnLoad Started" );
      context.CommandManager.UnregisterAllFromExecutingAssembly();
      System.Console.WriteLine("Melmedex.AUTODYN:         UnLoad Finished" );
    }

    /// <summary>
    /// Copies the params array into a list and back, returning a new array that holds the same set
    /// references in the same order.
    /// </summary>
    static private IEnumerable<String>[] typeSets(params IEnumerable<String>[] sets)
    {
      return new List<IEnumerable<String>>(sets).ToArray();
    }

    /// <summary>
    /// Delegates to the commands assembly's install check, which both load paths call afresh each
    /// time.
    /// </summary>
    private static bool IsAppInstalled()
    {
      return AUTODYN.Commands.Addin.IsAppInstalled();
    }

    /// <summary>
    /// Only the GUI operation registration depends on the install check. The image directory is
    /// registered whenever the steps before it do not throw.
    /// </summary>
    public void Load(UI.GuiDefineContext context)
    {
      // Check if the AUTODYN App is actually installed before trying 
      // to load this plugin.
      try
      {
        if (IsAppInstalled())
        {
          context.RegisterAllFromExecutingAssembly();
        }

        // Register some images for use in the plugin.
        string imagesFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "/../../../Images";
        // The folder is three levels above this assembly's directory. For example, an assembly in
        // X/a/b/c gives X/a/b/c/../../../Images, which resolves to X/Images.
        context.RegisterImageDirectory(imagesFolder);
      }
      catch
      {
        System.Console.WriteLine("Melmedex.AUTODYN:Load:GUI:AUTODYN Not Installed" );
        throw;
      }

    }


    /// <summary>
    /// Registers the AUTODYN systems into the system selector.
    /// </summary>
    /// <param name="context"></param>
    protected void RegisterAUTODYNSystems(AddinLoadContext context)
    {
      // The solution template takes two validation codes joined as the text "10022 or 10020". Its
      // required inputs are alternatives, one inner array each: a single AUTODYN_Remap,
      // MechanicalSetup or SimulationGeneratedMesh source, or the empty array. Its output type
      // "AutodynSetup" is the data type that ShouldEnable and the GUI operations look up inside a
      // solution container.
      context.TemplateRepository.AddComponentTemplate("AUTODYN_Solution")
                                .SetValidationCodes(string.Format("{0} or {1}", 10022, 10020))
                                .SetCreatingCommand(typeof(AUTODYN.Commands.CreateSolution))
                                .SetUpdateCommand(typeof(AUTODYN.Commands.UpdateSolution))
                                .SetRefreshCommand(typeof(AUTODYN.Commands.RefreshSolution))
                                .SetComponentStatusQuery(typeof(AUTODYN.Commands.GetSolutionStatus))
                                .SetDuplicateContainerCommand(typeof(AUTODYN.Commands.CloneSolution))
                                .SetDataSourceListChangedCommand(typeof(AUTODYN.Commands.SetSolutionSourcesChanged))
                                .SetComponentPropertyDataQuery(typeof(AUTODYN.Commands.GetSolutionPropertyData))
                                .SetIsShareable(false)
                                .SetDeletingCommand(typeof(AUTODYN.Commands.DeleteSolution))
                                .SetCanUseTransferDataQuery(typeof(AUTODYN.Commands.GetSolutionCanUseTransfer))
                                .SetRequiredInputTypes(new RequiredInput[][]{
                      new RequiredInput[]{ new RequiredInput("AUTODYN_Remap", 1) }
                  , new RequiredInput[]{ new RequiredInput("MechanicalSetup", 1) }
                  , new RequiredInput[]{ new RequiredInput("SimulationGeneratedMesh", 1) }
                  , new RequiredInput[]{} // This closes off the multiple permutations.
                      })
                                .SetComponentImageName("setup")
                                .SetComponentTypeAbbreviation("Setup")
                                .SetOutputTypes("AutodynSetup")
                                ;

      // Unlike the solution template, the results template sets a clean command but no refresh,
      // delete or transfer query, and it declares no required inputs.
      context.TemplateRepository.AddComponentTemplate("AUTODYN_Results")
                                .SetValidationCodes(string.Format("{0} or {1}", 10022, 10020))
                                .SetCreatingCommand(typeof(AUTODYN.Commands.CreateResults))
                                .SetUpdateCommand(typeof(AUTODYN.Commands.UpdateResults))
                                .SetComponentStatusQuery(typeof(AUTODYN.Commands.GetResultsStatus))
                                .SetComponentPropertyDataQuery(typeof(AUTODYN.Commands.GetResultsPropertyData))
                                .SetDuplicateContainerCommand(typeof(AUTODYN.Commands.CloneResults))
                                .SetDataSourceListChangedCommand(typeof(AUTODYN.Commands.SetResultsSourcesChanged))
                                .SetCleanCommand(typeof(AUTODYN.Commands.CleanResults))
                                .SetIsShareable(false)
                                .SetComponentImageName("Analysis2")
                                .SetComponentTypeAbbreviation("Analysis")
                                .SetOutputTypes() // Just need an 'empty' function call here to complete the design.
                                ;

      // Create the Autodyn component system
      string setup = Message.Format("Setup");
      string app = Message.Format("Autodyn");
      string analysis = Message.Format("Analysis");
      string componentCategory = Message.Format("Component Systems");
      string lsdynaPhysics = Message.Format("Explicit Dynamics");
      string lsdynaToolboxGroup = Message.Format("AUTODYN");

      // The system template uses literal strings for category and toolbox group. Only the
      // localized physics label and default name come from the Message.Format values above.
      SystemTemplateRecord system = context.TemplateRepository.AddSystemTemplate("AUTODYN")
                                                               .SetCategory("Component Systems")
                                                               .SetPhysics(new string[] { lsdynaPhysics })
                                                               .SetToolboxGroup("Component Systems")
                                                               .SetSystemType("Autodyn")
                                                               .SetImage("Autodyn")
                                                               .SetSystemTypeAbbreviation("ATD")
                                                               .SetDefaultSystemName(app)
                                                               .SetIsParametric(false)
                                                               .SetSystemHelpId("wb2sb_autodynapp")
                                                               .SetToolboxDisplayText("Autodyn")                                                               
                                                               ;
      // Display names and template names are paired by position: setup goes with AUTODYN_Solution
      // and analysis with AUTODYN_Results. The two arrays must keep the same length and order.
      system.AddComponentGroup(new string[] { setup, analysis }, new string[] { "AUTODYN_Solution",  "AUTODYN_Results"});
    }

    /// <summary>
    /// Returns any 'Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution' container in  the UISelection list.
    /// </summary>
    /// <param name="project">The project</param>
    /// <returns>Melmedex.Core.DataModel.ProjectSystem.DataContainerReference of type 'Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution'</returns>
    internal static DataContainerReference GetSolutionDataContainer(UI.Views.View vw, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
    {
      // Walks the view's selection in order and returns the first container whose type string
      // equals the fully qualified solution key. If GetContainerType throws for one item, the
      // exception is logged and the scan moves on to the next. An empty selection or no match
      // yields null, which the GUI callbacks treat as "hide" and ShouldEnable treats as "disable".
      foreach (DataContainerReference dcr in vw.GetSelection<DataContainerReference>().Items)
      {
        try
        {
          if (project.GetContainerType(dcr) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution")
            return dcr;
        }
        catch (Exception e)
        {
          System.Console.WriteLine("Exception caught in AUTODYN.Addin.GetSolutionDataContainer: {0}", e.ToString());
        }
      }
      return null;
    }

    /// <summary>
    /// Returns any 'Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results' container in  the UISelection list.
    /// </summary>
    /// <param name="project">The project</param>
    /// <returns>Melmedex.Core.DataModel.ProjectSystem.DataContainerReference of type 'Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results'</returns>
    internal static DataContainerReference GetAnalysisDataContainer(UI.Views.View vw, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
    {
      // Same first-match scan as the solution lookup, keyed on the results container type.
      foreach (DataContainerReference dcr in vw.GetSelection<DataContainerReference>().Items)
      {
        try
        {
          if (project.GetContainerType(dcr) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results")
            return dcr;
        }
        catch (Exception e)
        {
          System.Console.WriteLine("Exception caught in AUTODYN.Addin.GetAnalysisDataContainer: {0}", e.ToString());
        }
      }
      return null;
    }

    /// <summary>
    /// Returns any 'Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Remap' container in  the UISelection list.
    /// </summary>
    /// <param name="project">The project</param>
    /// <returns>Melmedex.Core.DataModel.ProjectSystem.DataContainerReference of type 'Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Remap'</returns>
    internal static DataContainerReference GetMaterialsDataContainer(UI.Views.View vw, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
    {
      // Same first-match scan, keyed on the remap container type. Here the log line carries only
      // the exception text.
      foreach (DataContainerReference dcr in vw.GetSelection<DataContainerReference>().Items)
      {
        try
        {
          if (project.GetContainerType(dcr) == "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Remap")
            return dcr;
        }
        catch (Exception e)
        {
          System.Console.WriteLine(e.ToString());
        }
      }
      return null;
    }

    /// <summary>
    /// Returns false for a null container or for a container without any AutodynSetup data
    /// reference, and true otherwise.
    /// </summary>
    internal static bool ShouldEnable(GuiInformationContext context, DataContainerReference dcr)
    {
      if (dcr == null)
        return false;

      DataReference dataRef = null;
      // The read lock is held only while the data references are enumerated. The loop keeps the
      // first AutodynSetup reference and leaves, and disposing the lock releases it before the IPC
      // lookup.
      using (IDisposable dispose = context.QueryContext.ContainerReadLock(dcr))
      {
        foreach (DataReference item in context.QueryContext.Project.GetDataReferencesByType(dcr, "AutodynSetup"))
        {
          dataRef = item;
          break;
        }
      }
      if (dataRef == null)
        return false;

      AUTODYN.Commands.AUTODYNIPC ipc = AUTODYN.Commands.Addin.GetIPCForReference(context.QueryContext, dataRef);
      if (ipc == null)
        return true; //should be ok.

      return true;
    }
  }
}
