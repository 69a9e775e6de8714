/*
 * A command that sets or clears the Master flag on one file data entry of an ExternalLoad
 * container. Execution finds the container's first ExternalLoadData object, reads its FilesData
 * list of references and compares the requested value with the entry's current flag. Setting it
 * true also clears the flag on every other listed entry that has it. Clearing touches only the
 * given entry. Creation, argument recording, documentation and the InvokeAsync or InvokeAndWait
 * overloads follow the same pattern as the other ExternalLoad commands.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.ExternalLoad.Core.Commands
{
  /// <summary>Changes the Master property on the FileData.</summary>
  [Command("SetAsMaster", Namespace = "ExternalLoad", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
  [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileData", "SetAsMaster")]
  public class SetAsMaster : CommandHelper
  {
    public bool _IsArgListProcessed_;

    /// <summary>
    /// Holds the names of parameters set through SetFileData and SetMaster, in call order,
    /// including repeats.
    /// </summary>
    private List<string> _argumentsList_;

    /// <summary>Creates a new instance.</summary>
    public static SetAsMaster Create()
    {
      // Both FileData and Master keep their defaults here, null and false, and no names are
      // recorded.
      return new SetAsMaster();
    }

    /// <summary>Creates a new instance.</summary>
    public static SetAsMaster Create(Melmedex.Core.DataModel.DataReference FileData, bool Master)
    {
      var newInstance = new SetAsMaster();
      newInstance.SetFileData(FileData);
      // Master is recorded even when false, so both names always appear after this overload.
      newInstance.SetMaster(Master);
      return newInstance;
    }

    /// <summary><para>Reference to the FileData</para></summary>
    [Parameter]
    public Melmedex.Core.DataModel.DataReference FileData;

    /// <summary>Sets FileData.</summary>
    public SetAsMaster SetFileData(Melmedex.Core.DataModel.DataReference new_FileData)
    {
      FileData = new_FileData;
      _arguments_.Add("FileData");
      return this;
    }

    /// <summary><para>controls the whether to make it as Master or not</para></summary>
    [Parameter]
    public bool Master;

    /// <summary>Sets Master.</summary>
    public SetAsMaster SetMaster(bool new_Master)
    {
      Master = new_Master;
      // Each call appends "Master", so repeated calls leave duplicate names.
      _arguments_.Add("Master");
      return this;
    }

    /// <summary>
    /// No checks run here; the null check on FileData happens at the start of ExecuteCommand.
    /// </summary>
    public override void ValidateArguments(IFullContext context)
    {

    }

    public override void ExecuteCommand(IFullContext context)
    {
      // Get the FileData object.
      if (FileData == null)
      {
        // Failing here stops the command before any property is read or written.
        throw new InvalidOperationException("FileData cannot be null");
      }

      DataContainerReference fileDataContainer = FileData.Container;
      // The container is looked up with ExternalLoadConstants.MagicKey and cast to
      // DataObjectContainer, so any other container type throws an InvalidCastException.
      var fileContainer = (DataObjectContainer)context.Project.GetContainerObject(fileDataContainer, ExternalLoadConstants.MagicKey);
      var externalLoadDataList = fileContainer.GetDataObjectsByType("ExternalLoadData");
      // The code relies on at least one ExternalLoadData object being present and uses only the
      // first.
      var externalLoadData = externalLoadDataList[0];
      var xLExternalLoadDataRef = externalLoadData.GetDataReference();
      // FilesData is the list of sibling entries that the loop below walks to keep a single
      // master.
      var fileDatas = DataModelHelper.GetProperty<List<DataReference>>(context, xLExternalLoadDataRef, "FilesData");
      var masterValue = DataModelHelper.GetProperty<bool>(context, FileData, "Master");
      // When the flag already has the requested value nothing is written. For example, requesting
      // true on an entry that is already true returns without clearing any other entry, even one
      // that is also true.
      if (Master == masterValue)
      {
        return;
      }
      if (Master == true)
      {
        foreach (var loadData in fileDatas)
        {
          // Entries are matched by Name, not by reference. For example, with entries A, B and C
          // where B is master and FileData is C, B is set false, C is set true, and A is not
          // written at all.
          if (loadData.Name != FileData.Name)
          {
            var masterStatus = DataModelHelper.GetProperty<bool>(context, loadData, "Master");
            if (masterStatus)
            {
              // Only entries that are currently true are written, so untouched entries see no
              // property change.
              DataModelHelper.SetProperty<bool>(context, loadData, "Master", false);
            }
          }
          else
          {
            // The flag is set on FileData itself, and only when an entry with the same Name is
            // found in FilesData.
            DataModelHelper.SetProperty(context, FileData, "Master", true);
          }
        }
      }
      else
      {
        // Clearing writes only this entry; no other entry is promoted to master.
        DataModelHelper.SetProperty(context, FileData, "Master", false);
      }
    }

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference FileData, bool Master)
    {
      // Each static overload builds a fresh command through Create, which records both parameter
      // names.
      var command = Create(FileData, Master);
      return context.InvokeAsync(command);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference FileData, bool Master)
    {
      var command = Create(FileData, Master);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, command).Wait();
    }

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileData, bool Master)
    {
      var command = Create(FileData, Master);
      return context.InvokeAsync(progressMonitor, command);
    }

    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileData, bool Master)
    {
      var command = Create(FileData, Master);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      configuration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(configuration, command).Wait();
    }

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileData, bool Master)
    {
      var command = Create(FileData, Master);
      return context.InvokeAsync(invokeConfiguration, command);
    }

    public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileData, bool Master)
    {
      var command = Create(FileData, Master);
      // WillBeWaitedFor is set on the object that Clone returns, not on the caller's
      // invokeConfiguration.
      var configuration = invokeConfiguration.Clone();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, command).Wait();
    }

    public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference FileData, bool Master)
    {
      var command = Create(FileData, Master);
      // With no context argument, dispatch goes through CurrentContext.AsCommandContext.
      return CurrentContext.AsCommandContext.InvokeAsync(command);
    }

    public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference FileData, bool Master)
    {
      var command = Create(FileData, Master);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
    }

    public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileData, bool Master)
    {
      var command = Create(FileData, Master);
      return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
    }

    public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileData, bool Master)
    {
      var command = Create(FileData, Master);
      var configuration = invokeConfiguration.Clone();
      configuration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
    }

    public void InvokeAndWait(IProtectedContext context)
    {
      // Dispatches this instance as built, so Master is false unless SetMaster was called.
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
      get { return _argumentsList_; }
      // A null value throws an ArgumentNullException from the List constructor.
      set { _argumentsList_ = new List<string>(value); }
    }

    public static string _GetDocumentation_(string paramName)
    {
      // An empty name returns the summary; a null name throws because Length is read first.
      if (paramName.Length == 0)
      {
        return "<summary>\r\n Changes the Master property on the FileData\r\n </summary>";
      }
      if (paramName == "FileData")
      {
        return "Reference to the FileData";
      }
      if (paramName == "Master")
      {
        return "controls the whether to make it as Master or not";
      }
      // Names other than "", "FileData" and "Master" yield null.
      return null;
    }

    private List<string> _arguments_
    {
      get
      {
        if (_argumentsList_ == null)
        {
          // The list is created on first use so that both setters can append without a null check.
          _argumentsList_ = new List<string>();
        }
        return _argumentsList_;
      }
    }
  }
}
