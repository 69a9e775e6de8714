/*
 * Publishes four system attributes under the VOLATILE:DX_ROM_BUILDER: prefix. One sets the action
 * to SaveSnapshot, and the other three hold the snapshot directory, file prefix and file
 * extension. RomBuilderUtilities supplies all three values, and only the directory depends on the
 * container in ContainerRef. RemoveRomBuilderPropertiesCommand strips keys with this same prefix
 * from non-parametric systems.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
  /// <summary>
  /// Set volatile attribute properties managed by RomBuilder system in order to communicate with existing non-parametric systems.
  /// </summary>
  [Melmedex.Core.Commands.Command("SetRomBuilderProperties",
                               Namespace="Parameters",
                               Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Protected)]
  public partial class SetRomBuilderPropertiesCommand :
    Melmedex.Core.Commands.ICommand
  {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        {
            SetRomBuilderPropertiesInvoker.InvokeAndWait(context, ContainerRef);
        }

    /// <summary>
    /// Must be set before Execute runs, because it selects whose snapshot directory is resolved.
    /// </summary>
    [Parameter]
    public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef;

    public void Execute(Melmedex.Core.Commands.IFullContext context)
    {
      string snapdir = RomBuilderUtilities.GetSnapshotPath(context, ContainerRef);
      string prependstring = RomBuilderUtilities.GetSnapshotFilePrefix();
      // A leading dot is added here, so an extension value of ext is stored as .ext in the
      // SNAPSHOT_EXTENSION attribute.
      string appendstring = "." + RomBuilderUtilities.GetSnapshotFileExt();

      SetSystemAttributeCommand.InvokeAndWait(context,  "VOLATILE:DX_ROM_BUILDER:ACTION", "SaveSnapshot");
      SetSystemAttributeCommand.InvokeAndWait(context,  "VOLATILE:DX_ROM_BUILDER:SNAPSHOT_DIR", snapdir);
      SetSystemAttributeCommand.InvokeAndWait(context,  "VOLATILE:DX_ROM_BUILDER:SNAPSHOT_PREFIX", prependstring);
      SetSystemAttributeCommand.InvokeAndWait(context,  "VOLATILE:DX_ROM_BUILDER:SNAPSHOT_EXTENSION", appendstring );
    }
  }
}
