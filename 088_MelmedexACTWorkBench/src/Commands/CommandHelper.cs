using Melmedex.ACT.Core;
using Melmedex.ACT.WorkBench.Project;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.WorkBench.Commands
{
  /// <summary>
  /// Contains Project API commands.
  /// </summary>
  public static class CommandHelper
  {
    /// <summary>
    /// Loads an extension in the current workbench session.
    /// </summary>
    /// <param name="identifier">The extension to load</param>
    public static void LoadExtension(IDefinitionIdentifier identifier)
    {
      // Each call blocks until the command finishes and identifies the extension by unique id,
      // version string and display name.
      LoadExtensionCommand.InvokeAndWait(Addin.Context, identifier.UniqueId, ExtensionHelper.AsString(identifier.Version), ExtensionHelper.FormatName(identifier));
    }

    /// <summary>
    /// Unloads an extension from the current workbench session.
    /// </summary>
    /// <param name="identifier">The extension to unload</param>
    public static void UnloadExtension(IDefinitionIdentifier identifier)
    {
      UnloadExtensionCommand.InvokeAndWait(Addin.Context, identifier.UniqueId, ExtensionHelper.AsString(identifier.Version), ExtensionHelper.FormatName(identifier));
    }

    /// <summary>
    /// Installs an extension from a package file.
    /// </summary>
    /// <param name="filename">The full name of the package file</param>
    /// <param name="force">Do not ask the user to install the extension</param>
    public static void InstallExtension(string filename, bool force = false)
    {
      // Only the file name and force flag vary; the remaining arguments are fixed for every
      // caller.
      InstallExtensionCommand.InvokeAndWait(Addin.Context, filename, force, true, (string)null);
    }

    /// <summary>
    /// Uninstall an extension.
    /// </summary>
    /// <param name="identifier">The identifier of the extension to uninstall</param>
    public static void UninstallExtension(IDefinitionIdentifier identifier)
    {
      // Same arguments as unloading, plus a fixed true flag.
      UninstallExtensionCommand.InvokeAndWait(Addin.Context, identifier.UniqueId, ExtensionHelper.AsString(identifier.Version), ExtensionHelper.FormatName(identifier), true);
    }

    /// <summary>
    /// Packages a scripted extension in a WBEX file.
    /// </summary>
    /// <param name="identifier">The identifier of the extension to package</param>
    /// <param name="outputFolder">The destination directory</param>
    /// <param name="securityOption">The option to control how the extension can be copied</param>
    public static void BuildBinaryExtension(IDefinitionIdentifier identifier, string outputFolder, int securityOption)
    {
      // Only starts the command and does not wait, so it returns before the package exists and
      // build failures reach the host, not the caller.
      ProjectApplicationAPI.InternalCall(() =>
      {
        BuildBinaryExtensionCommand.InvokeAsync(identifier.UniqueId, ExtensionHelper.AsString(identifier.Version), outputFolder, securityOption);
      });
    }
  }
}
