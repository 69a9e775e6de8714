using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Persistence;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Addins.Infrastructure.Xml;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.WBDBMigrate.Manager;
using Melmedex.WBDBMigrate.DataModel;

using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.CFX.Foundation.Data;
using static Melmedex.CFX.Foundation.Utils.AppData;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.ProjectSchematic;
using Melmedex.CFX.CFDPost.Migration;
using Melmedex.CFX.CFDPost.App;

namespace Melmedex.CFX.CFDPost
{
  public class CFDPostAddin : PersistableAddinBase, IDefineGui
  {
    internal const string AnalysisImplementationType = "CFDResults";
    internal const string CommandNamespace = "CFDPostAddin";

    private DesignPointFileRemapObserver obs;

    public override Version Version
    {
      get { return new Version(17, 0, 0, 0); }
    }

    public override void Load(AddinLoadContext context)
    {
      System.Console.WriteLine("Melmedex.CFX.CFDPost: Load Started");

      // Register commands
      context.CommandManager.RegisterAllFromExecutingAssembly();
      LoadTimeInitializer.RegisterCommandsAndQueries(context);

      // Load translation
      LoadTimeInitializer.LoadTranslation();

      // Register migration handlers
      AddinMigrator.RegisterMigrationHandlers(context);

      // Register a containers that this addin will provide
      //
      // The following files has the Xml to register a custom container as well as files that contain partial system file templates
      // The load uses the schema and resolves the XIncludes that contain the partial templates

      if (Melmedex.WBDBMigrate.Addin.Manager.Instance != null)
        Melmedex.WBDBMigrate.Addin.Manager.RegisterCallback(new ResumeWBDBDelegate(WBProjectItemImport));

      // Each system template is registered only if the viewer executable is found (see
      // PostInstalled).
      TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(context,
    Path.Combine(Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/CFX/CFDPost/Xml"), "CFDPostAddinTemplates.xml"),
          shouldSystemTemplateBeRegistered);

      // Register the CFD-Post application proxy
      FoundationAddin.AppManager.RegisterApplication("CFDPost", new CFDPostProxy.CFDPostConstructor());

      // register file types
      context.FileTypeRepository.
  AddFileTypeTemplate("CFDPostState").
  SetDescription("CFD-Post State File").
  SetExtensions(new string[] { "cst" }).
  SetIcon("CFDPost");

      // Register add-in as using nonstandard pattern for design points update
      obs = new DesignPointFileRemapObserver(this.GetType().FullName, FoundationAddin.ContainerKey);

      System.Console.WriteLine("Melmedex.CFX.CFDPost: Load Finished");
    }

    /// <summary>
    /// Returns the files directly inside the "Post" directory of each analysis container for the
    /// design point. Subdirectories are not included despite the variable name.
    /// </summary>
    public override IEnumerable<string> GetFilesToRetainAfterPartialDesignPointUpdate(IQueryContext context, string designPointDirectoryName, IEnumerable<DataContainerReference> forContainers)
    {
      foreach (DataContainerReference container in forContainers)
      {
        if (container.Type == "Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer")
        {
          String systemDirName = context.Project.GetUniqueSystemDirectoryName(container);
          String addinDirectory = context.Project.FileManager.GetAddinDirectoryPath(designPointDirectoryName, systemDirName, "Post", false);
          if (Directory.Exists(addinDirectory))
          {
            String[] subDirectories = Directory.GetFiles(addinDirectory);
            foreach (String subdir in subDirectories)
            {
              yield return subdir;
            }
          }
        }
      }
    }

    public override bool IsContainerIndependentlyMergeable(string containerType)
    {
      if (containerType == "Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer")
      {
        return true;
      }

      return base.IsContainerIndependentlyMergeable(containerType);
    }

    //
    // run this test only once, just in case somebody is inefficient enough to keep
    //   accessing it over and over
    //
    private bool? _postInstalled = null;
    /// <summary>
    /// Computed once and cached. If the "CFX" lookup fails, this permanently switches the shared
    /// static flag to "CFD-Post", which also affects the proxy's later launches. An
    /// InvalidOperationException during lookup counts as not installed.
    /// </summary>
    private bool PostInstalled
    {
      get
      {
        if (!_postInstalled.HasValue)
        {
          try
          {
            CFXAppInfo appInfo = new CFDPostAppInfo(".");

            String execPath = appInfo.GetExecutablePath(System.Environment.OSVersion.Platform);

            string localExecPath = Environment.ExpandEnvironmentVariables(execPath);
            _postInstalled = File.Exists(localExecPath);

            if (!_postInstalled.Value)
            {
              // if we could not find the post in the proper place, check for "CFD-Post" as well
              if (CFDPostAppInfo.UseCFXDirectory)
              {
                CFDPostAppInfo.UseCFXDirectory = false;   // point at CFD-Post as well
                appInfo = new CFDPostAppInfo(".");

                // see if we can find Post with this setting
                execPath = appInfo.GetExecutablePath(System.Environment.OSVersion.Platform);
                localExecPath = Environment.ExpandEnvironmentVariables(execPath);

                _postInstalled = File.Exists(localExecPath);
              }
            }
          }
          catch (System.InvalidOperationException)
          {
            // this went out of bounds and is not installed
            _postInstalled = false;
          }
        }
        return _postInstalled.Value;
      }
    }

    private bool shouldSystemTemplateBeRegistered(SystemClass currentSystemTemplate)
    {
      return PostInstalled;
    }

    public static void addFile(IProtectedContext context, String p_filename, String p_filetype)
    {
      // New approach is to register a file type when CFDPost addin installed.
      DataReference fileType = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(context, p_filetype);
      DataReference fileRef = RegisterFileCommand.InvokeAndWait(context, p_filename, null, fileType);
      AssociateFileWithContainerCommand.InvokeAsync(context, fileRef, fileRef.Container);
    }

    /// <summary>
    /// .cst files are registered as state files. .dir, .out and .cfdx files are only marked
    /// migrated, without being registered. Items from the "AdvancedCFD" applet are marked migrated
    /// as well.
    /// </summary>
    public static void WBProjectItemImport(WBDB wbdb, IProtectedContext commandContext)
    {
      //Post can only possible own .cst, .dir/.out/.cfdx, so filter only these files belong to post category.
      foreach (WBFile file in wbdb.FileList)
      {
        String filename = file.Path;
        String ext = Path.GetExtension(filename);
        if (ext == ".cst")
        {
          // New approach is to register a file type when CFDPost addin installed.
          addFile(commandContext, filename, "CFDPostState");
          file.MigrationInformation.IsMigrated = true;
        }
        else if (ext == ".dir" || ext == ".out"|| ext == ".cfdx")
        {
          file.MigrationInformation.IsMigrated = true;
        }
      }

      foreach (WBProjectItem wbProjectItem in wbdb.ProjectItems)
      {
        if (wbProjectItem.AssociatedApplet == "AdvancedCFD")
          wbProjectItem.MigrationInformation.IsMigrated = true;
      }
    }

    public override void Unload(AddinUnloadContext context)
    {
      obs.Unsubscribe();
      context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
    }

    void IDefineGui.Load(Melmedex.UI.GuiDefineContext context)
    {
      context.RegisterAllFromExecutingAssembly();
      // Images are located three directories above the assembly folder.
      string imagesDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/../../../Images";
      context.RegisterImageDirectory(imagesDir);
    }

    /// <summary>
    /// Creates a data container of the provided type. Must be consistent and not create DataContainers that
    /// were not registered.
    /// </summary>
    /// <param name="typeToCreate"></param>
    /// <returns></returns>
    public override IDataContainer CreateContainer(string typeToCreate)
    {
      return new CFXDataObjectContainer(Assembly.GetAssembly(typeof(CFDPostAddin)), typeToCreate);
    }

    /// <summary>
    /// Gets how this container is persisted.
    /// </summary>
    /// <param name="containerType"></param>
    /// <returns></returns>
    public override PersistenceScope GetContainerPersistenceScope(string containerType)
    {
      return CFXDataObjectContainer.GetContainerPersistenceScope(containerType);
    }

    /// <summary>
    /// Rekeys loaded containers to the shared foundation key so that they match those of the
    /// foundation add-in.
    /// </summary>
    public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
    {
      context.ReKeyContainer(reference, FoundationAddin.ContainerKey);
    }
  }
}
