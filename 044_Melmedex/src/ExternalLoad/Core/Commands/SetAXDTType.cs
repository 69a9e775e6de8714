/*
 * A command that, when executed, hands its single FileData reference and the execution context to
 * AXDTFormatHelper.UpdateColumnDataForAXDT and does nothing else. Callers build it with Create or
 * SetFileData, which store the value and record the parameter name in a lazily created argument
 * list that _SpecifiedArguments_ exposes. The static InvokeAsync and InvokeAndWait overloads build
 * the command and dispatch it through either a supplied IProtectedContext or
 * CurrentContext.AsCommandContext. The wait variants set WillBeWaitedFor and block on the result.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.ExternalLoad.Core.Commands
{
  /// <summary>Sets the changes for the Cdb format type.</summary>
  [Command("SetAXDTType", Namespace = "ExternalLoad", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Protected)]
  [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileDataProperty", "SetAXDTType")]
  public class SetAXDTType : CommandHelper
  {
    public bool _IsArgListProcessed_;

    /// <summary>
    /// Backing list for the recorded parameter names; it stays null until _arguments_ is read or
    /// _SpecifiedArguments_ is assigned.
    /// </summary>
    private List<string> _argumentsList_;

    /// <summary>Creates a new instance.</summary>
    public static SetAXDTType Create()
    {
      // FileData stays null here and no name is recorded until SetFileData is called.
      return new SetAXDTType();
    }

    /// <summary>Creates a new instance.</summary>
    public static SetAXDTType Create(Melmedex.Core.DataModel.DataReference FileData)
    {
      var newInstance = new SetAXDTType();
      // Going through SetFileData rather than assigning the field is what records "FileData" in
      // the argument list.
      newInstance.SetFileData(FileData);
      return newInstance;
    }

    /// <summary><para>FileDataProperty that needs to be modified</para></summary>
    [Parameter]
    public Melmedex.Core.DataModel.DataReference FileData;

    /// <summary>Sets FileData.</summary>
    public SetAXDTType SetFileData(Melmedex.Core.DataModel.DataReference new_FileData)
    {
      FileData = new_FileData;
      // Each call appends, so setting FileData twice leaves the name in the list twice.
      _arguments_.Add("FileData");
      return this;
    }

    /// <summary>
    /// Nothing is checked here, so a null FileData reaches ExecuteCommand and the helper unchanged.
    /// </summary>
    public override void ValidateArguments(IFullContext context)
    {
    }

    public override void ExecuteCommand(IFullContext context)
    {
      // All of the command's work happens in this helper call; the command adds no checks or state
      // of its own.
      AXDTFormatHelper.UpdateColumnDataForAXDT(context, FileData);
    }

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference FileData)
    {
      var command = Create(FileData);
      return context.InvokeAsync(command);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference FileData)
    {
      var command = Create(FileData);
      // A fresh configuration is used, so only WillBeWaitedFor differs from the defaults.
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      // Wait blocks the calling thread until the dispatched command has finished.
      context.InvokeAsync(configuration, command).Wait();
    }

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileData)
    {
      var command = Create(FileData);
      return context.InvokeAsync(progressMonitor, command);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileData)
    {
      var command = Create(FileData);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      configuration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(configuration, command).Wait();
    }

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileData)
    {
      var command = Create(FileData);
      return context.InvokeAsync(invokeConfiguration, command);
    }

    public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileData)
    {
      var command = Create(FileData);
      // WillBeWaitedFor is set on the object that Clone returns, not on the caller's
      // invokeConfiguration.
      var configuration = invokeConfiguration.Clone();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, command).Wait();
    }

    public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference FileData)
    {
      var command = Create(FileData);
      // These overloads take no context and dispatch through CurrentContext.AsCommandContext
      // instead.
      return CurrentContext.AsCommandContext.InvokeAsync(command);
    }

    public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference FileData)
    {
      var command = Create(FileData);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
    }

    public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileData)
    {
      var command = Create(FileData);
      return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
    }

    public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileData)
    {
      var command = Create(FileData);
      var configuration = invokeConfiguration.Clone();
      configuration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
    }

    public void InvokeAndWait(IProtectedContext context)
    {
      // Instance overloads dispatch this already-built command, keeping whatever arguments were
      // set on it.
      context.InvokeAsync(this).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return context.InvokeAsync(this);
    }

    public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
    {
      context.InvokeAsync(progressMonitor, this).Wait();
    }

    public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
    {
      return context.InvokeAsync(progressMonitor, this);
    }

    public IEnumerable<string> _SpecifiedArguments_
    {
      // Returns null if no parameter was ever set and the list was never assigned.
      get { return _argumentsList_; }
      // The assigned sequence is copied into a new List, so a null value throws an
      // ArgumentNullException.
      set { _argumentsList_ = new List<string>(value); }
    }

    public static string _GetDocumentation_(string paramName)
    {
      // An empty name selects the command summary; paramName must not be null because Length is
      // read first.
      if (paramName.Length == 0)
      {
        return "<summary>\r\n Sets the changes for the Cdb format type\r\n </summary>";
      }
      if (paramName == "FileData")
      {
        return "FileDataProperty that needs to be modified";
      }
      // Any name other than the empty string or "FileData" yields null.
      return null;
    }

    private List<string> _arguments_
    {
      get
      {
        // Lazily creates the list so that the setters can append without a null check.
        if (_argumentsList_ == null)
        {
          _argumentsList_ = new List<string>();
        }
        return _argumentsList_;
      }
    }
  }
}
