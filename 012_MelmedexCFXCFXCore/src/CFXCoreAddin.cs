/*
 * Connects the CFX setup and solution systems to the host project. Load registers commands,
 * translations, migration handlers and file types, plus system templates that are gated on whether
 * both CFX executables are found, then creates listeners that Unload releases. Migrate upgrades
 * saved data in two ways: it adds system coupling data objects to setup containers that lack them,
 * and it switches output-type parameter values to inputs. The GUI Load adds a selection handler
 * that attaches a property translator to solution containers picked in the schematic. The
 * remaining overrides create containers, re-key them on load, and list files to skip for archives
 * and design point copies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using static Melmedex.CFX.CFXCore.App.CFXPreProxy;
using static Melmedex.CFX.CFXCore.App.CFXSolverManagerProxy;
using Melmedex.CFX.CFXCore.Commands;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.CFXCore.Migration;
using Melmedex.CFX.CFXCore.Utils;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Commands;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Preference.Commands;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.WBDBMigrate.DataModel;
using Melmedex.WBDBMigrate.Manager;

using Melmedex.Addins.Infrastructure.StaticHelpers;


namespace Melmedex.CFX.CFXCore
{
  public partial class CFXCoreAddin : PersistableAddinBase, IDefineGui
  {

    /// <summary>
    /// One migrator instance is shared: Load registers its handlers and Migrate runs its post-step
    /// pass.
    /// </summary>
    private AddinMigrator migrator = new AddinMigrator();

    internal const string MeshImplementationType = "CFXMeshImplementation";
    internal const string PhysicsImplementationType = "CFXSetupProperties";
    internal const string ResultsImplementationType = "CFXSolutionProperties";
    internal const string CFXDirectory = "CFX";
    internal const string CommandNamespace = "CFXCoreAddin";
    /// <summary>
    /// Created the first time a component is selected, and then reused for every solution container
    /// the handler registers it on.
    /// </summary>
    private DownloadInformationComponentSolveSettingsEntityPropertyTranslator propertyTranslator;
    /// <summary>
    /// Both this listener and obs are created in Load and released in Unload.
    /// </summary>
    private OutputsGeneratedListener outputsGeneratedListener;
    private DesignPointFileRemapObserver obs;
    /// <summary>
    /// Held so Unload can detach the SelectionChanged handler that the GUI Load attached; null
    /// until then.
    /// </summary>
    private FrameworkEvents guiEvents;

    public override Version Version
    {
      get { return new Version(18, 1, 0, 0); }
    }

    public override void Migrate(PersistenceContext context, PersistenceScope scope)
    {
      // Bitwise test, so the post-step migration runs only when every Complete bit is in scope.
      // The coupling and input-locking passes below run for any scope.
      if ((scope & PersistenceScope.Complete) == PersistenceScope.Complete)
      {
        migrator.PostStepMigration(context, scope, this, FoundationAddin.ContainerKey);
      }

      // update system coupling containers
      foreach (DataContainerReference containerReference in context.CommandContext.Project.GetContainersByType("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer"))
      {
        DataReference systemCouplingSetupData =
          ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, containerReference, "SystemCouplingSetupData").TryFirst();
        // Only setup containers with no SystemCouplingSetupData reference get the two objects, so
        // a container already carrying them is left alone.
        if (systemCouplingSetupData == null)
        {
          DataObjectContainer dataObjectContainer =
            SystemCouplingParticipantHelper.GetDataObjectContainer(context.CommandContext, containerReference);
          // The two objects are built against the container under a write lock and are not kept in
          // variables.
          using (context.CommandContext.ContainerWriteLock(containerReference))
          {
            new SystemCouplingSetupDataTransferProvider("Setup Coupling Data",
                                                        dataObjectContainer);
            new PersistedSystemCouplingData("PersistedSystemCouplingData",
                                            dataObjectContainer);
          }
        }
      }

      // Lock inputs.
      var systemSetupContainerReferences = context.CommandContext.Project.GetContainersByType("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer");
      var solutionContainerReferences = context.CommandContext.Project.GetContainersByType("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");
      var cfdpostContainerReferences = context.CommandContext.Project.GetContainersByType("Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer");
      // Setup, post-analysis and solution containers are processed in that order, one container at
      // a time.
      foreach (var containerReference in systemSetupContainerReferences.Concat(cfdpostContainerReferences).Concat(solutionContainerReferences))
      {
        IEnumerable<DataReference> parameterAdapterReferences;
        
        // The read lock covers only the query and is released before the loop, and then taken
        // again for each property read.
        using (context.CommandContext.ContainerReadLock(containerReference))
        {
          parameterAdapterReferences = context.Project.GetDataReferencesByType(containerReference, "ParameterAdapter");
        }

        foreach (var dataReference in parameterAdapterReferences)
        {
          ReadOnlyDictionary<string, object> properties;

          using (context.CommandContext.ContainerReadLock(containerReference))
          {
            properties = context.Project.GetProperties(dataReference);
          }

          var paramInfo = new ParamInfo(properties);

          // For an output-type parameter adapter, the usage of its Value member is set to Input.
          if (paramInfo.isOutputType())
          {
            dataReference.GetTypeSpec(context.CommandContext).GetMember("Value").Usage = SpecUsage.Input;
          }          
          
        }  
      }
    }

    public override void Load(AddinLoadContext context)
    {
      Console.WriteLine( "Melmedex.CFX.CFXCore: Load Started" );
      context.CommandManager.RegisterAllFromExecutingAssembly();
      LoadTimeInitializer.RegisterCommandsAndQueries(context);
      LoadTimeInitializer.LoadTranslation();
      
      migrator.RegisterMigrationHandlers( context );

      // The import callback is registered only when the WBDB migration manager exists.
      if (Melmedex.WBDBMigrate.Addin.Manager.Instance != null)
      {
        Melmedex.WBDBMigrate.Addin.Manager.RegisterCallback(new ResumeWBDBDelegate(WBProjectItemImport));
      }

      
      // Each system template in the file passes through shouldSystemTemplateBeRegistered. If the
      // CFX executables are missing, no system templates are registered.
      TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(
       context, Path.Combine(ApplicationConfiguration.DefaultConfiguration.GetModuleRoot(@"Addins/CFX/CFXCore/Xml"), @"CFXCoreAddinTemplates.xml"),
       shouldSystemTemplateBeRegistered);

      // Load feature enable/disable XML
      Features.Current.LoadFeaturesFromAssembly(Assembly.GetExecutingAssembly(), @"Melmedex.CFX.CFXCore.Xml.CFXCoreAddin.features.xml");

      FoundationAddin.AppManager.RegisterApplication("CFXPre", new CFXPreConstructor());
      FoundationAddin.AppManager.RegisterApplication("CFXSM", new CFXSolverManagerConstructor());

      context.FileTypeRepository.AddFileTypeTemplate("CFXPreCase")
        .SetDescription(Message.Format("CFX-Pre Case File"))
        .SetExtensions("cfx")
        .SetImportFileCommand(typeof(ImportSetupFileToNewSystemCommand))
        .SetIcon("CFXPre");

      context.FileTypeRepository.AddFileTypeTemplate("CFXSolverInput")
        .SetDescription(Message.Format("CFX-Solver Input File"))
        .SetExtensions("def", "mdef")
        .SetImportFileCommand(typeof(ImportSetupFileToNewSystemCommand))
        .SetIcon("CFXPre");

      context.FileTypeRepository.AddFileTypeTemplate("CFXSolverResults")
        .SetDescription(Message.Format("CFX-Solver Results File"))
        .SetExtensions("res", "bak", "mres", "trn")
        .SetImportFileCommand(typeof(ImportSolutionFileToNewSystemCommand))
        .SetIcon("CFXSolver");

      context.FileTypeRepository.AddFileTypeTemplate("CFXSolverOutput")
        .SetDescription(Message.Format("CFX-Solver Output File"))
        .SetExtensions("out")
        .SetIcon("CFXSolver");

      context.FileTypeRepository.AddFileTypeTemplate("CFXInitialPartition")
        .SetDescription(Message.Format("CFX-Solver Initial Partition File"))
        .SetExtensions("par")
        .SetIcon("CFXSolver");

      Factory<IApplicabilityEvaluator>.RegisterType(
        typeof(CFXSolutionSourceApplicabilityFilterEvaluator), 
        "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer");

      try
      {
        // If the preferences command fails, the failure is logged and rethrown, so Load stops here
        // and the listener and observer below are not created.
        LoadPreferencesCommand.InvokeAndWait(context.CommandManager.RootContext, "CFXPreferences");
      }
      catch (CommandFailedException)
      {
        Console.WriteLine( "Melmedex.CFX.CFXCore: Preferences Failed to Load" );
        throw;
      }

      // Listens for generated mesh outputs tied to CFX setup containers.
      outputsGeneratedListener =
        OutputsGeneratedListener.Subscribe("SimulationGeneratedMesh", "CMDBMesh",
                                           "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer");

      obs = new DesignPointFileRemapObserver(typeof(CFXCoreAddin).ToString(), FoundationAddin.ContainerKey);

      Console.WriteLine( "Melmedex.CFX.CFXCore: Load Finished" );
    }

    /// <summary>
    /// Three states: null means not yet checked; after the first read it holds the cached result.
    /// </summary>
    private bool? _cfxAppsInstalled = null;

    private bool CFXAppsInstalled
    {
      get
      {
        if (!_cfxAppsInstalled.HasValue)
        {
          // Set to false before probing. Any exception then leaves a value in place, so the check
          // is not repeated, and an InvalidOperationException is caught as not installed.
          _cfxAppsInstalled = false;
          try
          {
            var cfxAppInfo = new CFXAppInfo(".", @"cfx5pre");
            var preProgramPath = cfxAppInfo.GetExecutablePath(Environment.OSVersion.Platform);
            // Environment variable references in the executable path are expanded before
            // File.Exists is checked.
            var preProgramPathWithReplacedEnvironmentVariables = Environment.ExpandEnvironmentVariables(preProgramPath);
            bool cfxPreInstalled = System.IO.File.Exists(preProgramPathWithReplacedEnvironmentVariables);

            cfxAppInfo = new CFXAppInfo(".", @"cfx5solve");
            var solveProgramPath = cfxAppInfo.GetExecutablePath(Environment.OSVersion.Platform);
            var solveProgramPathWithReplacedEnvironmentVariables = Environment.ExpandEnvironmentVariables(solveProgramPath);
            bool cfxSolverInstalled = System.IO.File.Exists(solveProgramPathWithReplacedEnvironmentVariables);

            // True only when both the pre-processor and solver executables exist.
            _cfxAppsInstalled = cfxPreInstalled && cfxSolverInstalled;
          }
          catch (System.InvalidOperationException)
          {
            _cfxAppsInstalled = false;
          }

        }
        
        return _cfxAppsInstalled.Value;
      }
    }


    private bool shouldSystemTemplateBeRegistered(SystemClass currentSystemTemplate)
    {
      // Ignores the template and gives the same cached answer for every system template.
      return CFXAppsInstalled;
    }
    
    
    public override void Unload(AddinUnloadContext context)
    {
      if (outputsGeneratedListener != null)
      {
        outputsGeneratedListener.Dispose();
        outputsGeneratedListener = null;
      }

      // Unlike the listener, the observer is not null-checked before it is unsubscribed.
      obs.Unsubscribe();

      if (guiEvents != null)
      {
        guiEvents.UIEvents.SelectionChanged -= UIEvents_SelectionChanged;
        guiEvents = null;
      }

      // Removes every command this assembly registered.
      context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
    }

    /// <summary>
    /// Resolves the file type by name, then registers the file with a null second argument.
    /// </summary>
    public static void addFile(IProtectedContext context, string p_filename, string p_filetype)
    {
      DataReference filetype = GetFileTypeQuery.InvokeAndWait(context, p_filetype);
      RegisterFileCommand.InvokeAndWait(context, p_filename, null, filetype);
    }

    /// <summary>
    /// Marks WBDB files and items as migrated by extension, with a case-sensitive compare that
    /// includes the dot. For example, "run.def" is registered as CFXSolverInput, while ".DEF"
    /// matches no branch. .dir, .out and .cfdx files are marked migrated without being registered.
    /// </summary>
    public static void WBProjectItemImport(WBDB wbdb, IProtectedContext commandContext)
    {
      foreach (WBFile wbFile in wbdb.FileList)
      {
        string path = wbFile.Path;
        string ext = Path.GetExtension(path);
        if (ext == ".gtm")
        {
          addFile(commandContext, path, "CFXGTMMesh");
          wbFile.MigrationInformation.IsMigrated = true;
        }
        else if (ext == ".cfx")
        {
          addFile(commandContext, path, "CFXPreCase");
          wbFile.MigrationInformation.IsMigrated = true;
        }
        else if (ext == ".def")
        {
          addFile(commandContext, path, "CFXSolverInput");
          wbFile.MigrationInformation.IsMigrated = true;
        }
        else if (ext == ".res")
        {
          addFile(commandContext, path, "CFXSolverResults");
          wbFile.MigrationInformation.IsMigrated = true;
        }
        else if (ext == ".dir" || ext == ".out" || ext == ".cfdx")
        {
          wbFile.MigrationInformation.IsMigrated = true;
        }
      }

      foreach (WBProjectItem wbProjItem in wbdb.ProjectItems)
      {
        // Project items for the AdvancedCFD applet are marked migrated, with nothing else done to
        // them.
        if (wbProjItem.AssociatedApplet == "AdvancedCFD")
        {
          wbProjItem.MigrationInformation.IsMigrated = true;
        }
      }
    }


    void IDefineGui.Load(GuiDefineContext context)
    {
      context.RegisterAllFromExecutingAssembly();
      // The images folder is three levels above the assembly's own folder.
      string imageDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/../../../Images";
      context.RegisterImageDirectory(imageDir);

      FrameworkEvents fMgr = FrameworkEvents.Instance;

      fMgr.UIEvents.SelectionChanged += UIEvents_SelectionChanged;
      guiEvents = fMgr;

      // The setup-container evaluator is registered here with the GUI, while the
      // solution-container evaluator is registered in Load.
      Factory<IApplicabilityEvaluator>.RegisterType(
        typeof(CFXSetupSourceApplicabilityFilterEvaluator),
        "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer");

    }

    private void UIEvents_SelectionChanged(object sender, FrameworkEventArgs e)
    {
      var eventInfo = e.EventInformation as UISelectionEvent;
      // Acts only when exactly one DataReference is selected in the project schematic view.
      if(eventInfo != null && eventInfo.View is ProjectSchematic.View.ProjectSchematicView && eventInfo.GetSelection<DataReference>().Count == 1)
      {
        DataReference dataReference = eventInfo.GetSelection<DataReference>()[0];
        if(dataReference.Type == "Component")
        {
          if(propertyTranslator == null)
          {
            propertyTranslator =
                new DownloadInformationComponentSolveSettingsEntityPropertyTranslator();
          }
          // Follows the component's DataContainer property to its container, so the translator is
          // attached only when that container is a CFX solution container.
          var containerReference = DataModelHelper.GetProperty<DataContainerReference>(CurrentContext.AsCommandContext, dataReference, "DataContainer");
          if(eventInfo.View.Project.GetContainerType(containerReference) == "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer")
          {
            DataReferenceTableModel.RegisterPropertyTranslator(containerReference, propertyTranslator);
          }
        }
      }
    }

    #region containerCreation

    public override IDataContainer CreateContainer(string typeToCreate)
    {
      return new CFXDataObjectContainer(Assembly.GetAssembly(typeof (CFXCoreAddin)), typeToCreate);
    }

    public override PersistenceScope GetContainerPersistenceScope(string containerType)
    {
      // Every container type gets full persistence scope, whatever type is passed in.
      return PersistenceScope.Complete;
    }

    public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
    {
      // Re-keys the loaded container to the foundation addin's key before registering the "misc"
      // managed directory.
      context.ReKeyContainer(reference, FoundationAddin.ContainerKey);
      context.Project.FileManager.RegisterManagedDirectory("misc", "general managed directory");
    }

    #endregion containerCreation

    #region Project Archive


    public override IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext context, string sourceRootDirectory)
    {
      // Design point duplication skips physics files and keeps current results. Project archive
      // passes false, so current results are not kept.
      return HandleGetFilesToSkip(context, FileCategory.Physics, true);
    }

    private static IEnumerable<string> HandleGetFilesToSkip(IQueryContext context, FileCategory fileKind, bool keepCurrentResultsForDPDuplication)
    {
      // Makes the query context current while ProjectArchiveHelper collects the files to skip.
      using (CurrentContext.Use(context))
      {
        var manager = new ProjectArchiveHelper(fileKind, keepCurrentResultsForDPDuplication);
        return manager.FindFilesToSkipForArchive();
      }
    }

    public override IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext context, FileCategory fileKind, string sourceRootDirectory)
    {
      return HandleGetFilesToSkip(context, fileKind, false);
    }

    #endregion Project Archive
  }
}
