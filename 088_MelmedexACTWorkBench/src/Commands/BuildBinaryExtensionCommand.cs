/*
 * Builds a scripted extension into a compiled package. It gets the workbench addin's manager,
 * looks up the extension's xml definition by Id and optional Version, and requires the extension
 * to have a GUID. It then compiles the extension to "<Name>.wbex" under OutputFolder. Progress
 * messages bracket the build, and every failure path calls SendProgressFinish before the exception
 * propagates.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Interop;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.Core.Locale;
using System.Runtime.Remoting.Messaging;
using Melmedex.Core;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ACT.WorkBench.Commands
{
  [CommandAttribute("BuildBinaryExtension", Namespace = "Extensions", Exposure = ExposureLevel.DocumentedInternal)]
  public partial class BuildBinaryExtensionCommand : ICommand
  {
    [ParameterAttribute(DeprecatedAlias="ExtensionName")]
    public String Id = null;

    [ParameterAttribute(IsOptional=true)]
    public String Version = null;

    [ParameterAttribute()]
    public String OutputFolder = null;

    [ParameterAttribute()]
    public Int32 SecurityOption = 0;

    /// <summary>
    /// Executes the BuildBinaryExtension command.
    /// </summary>
    /// <param name="context">Context for getting the addin manager of the addin from.</param>
    public void Execute(IFullContext context)
    {
      var service = (Addin)context.AddinManager.GetAddin(typeof(Addin).FullName);
      var manager = service.Manager;

      // Without a manager the command returns silently, with no progress messages and no error.
      if (manager == null)
      {
        return ;
      }

      var extensionManager = manager.ExtensionManager;
      var extensions = ((_ExtensionManagerClass)manager.ExtensionManager).ExtensionDefinitionCollection;

      DefinitionVersion versionIdentifier = ExtensionHelper.VersionFromString(this.Version);

      // The last flag is true only when a Version string was supplied. The parsed version
      // identifier is passed alongside it.
      var extension = extensions.Query(this.Id, "xml", versionIdentifier, true, this.Version != null);

      if (extension == null)
      {
        string innerError = Message.Format("Unable to find the scripted version of the extension.");
        manager.SendProgressFinish();
        throw new Exception(innerError);
      }

      if (!extension.Identifier.HasGUID)
      {
        string innerError = Message.Format("The extension does not have a GUID. The build was aborted.");
        manager.SendProgressFinish();
        throw new Exception(innerError);
      }

      manager.SendProgressInfo(Message.Format("Starting to build extension {0}...\n\n", extension.Name), 0);

      try
      {
        // The AppStoreId of the original data model is passed to the compiler. A null or
        // whitespace value is normalized to an empty string, so the compiler never receives null.
        String uiDllOriginalAppStoreId = manager.GetExtensionReader(extension).GetOriginalDataModel().AppStoreId;

        if (string.IsNullOrWhiteSpace(uiDllOriginalAppStoreId))
        {
          uiDllOriginalAppStoreId = "";
        }

        // For example, OutputFolder "C:\out" with extension Name "Demo" gives "C:\out\Demo.wbex".
        // A result greater than zero is treated as a build failure.
        Int32 result = extensionManager.CompileExtension(extension, Path.Combine(this.OutputFolder, extension.Name + ".wbex"), SecurityOption, uiDllOriginalAppStoreId);

        if (result > 0)
        {
          manager.SendProgressFinish();
          // This exception lands in the catch below, which reports "Build Failed" and rethrows it.
          throw new Exception();
        }
      }
      catch
      {
        // Any exception from reading the model, compiling or the result check is reported at 100%
        // and rethrown unchanged.
        manager.SendProgressInfoE(Message.Format("\nBuild Failed.\n"), 100);
        manager.SendProgressFinish();
        throw;
      }

      manager.SendProgressInfo(Message.Format("\nBuild Completed.\n"), 100);
      manager.SendProgressFinish();
    }

  }

}
