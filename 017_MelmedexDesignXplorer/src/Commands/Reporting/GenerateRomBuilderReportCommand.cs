#pragma warning disable 1591
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.ReportUtility.Interop;

namespace Melmedex.DesignXplorer.Commands.Reporting
{
  /// <summary>
  /// Callback command to build the reporting data of a RomBuilder component
  /// </summary>
  [CommandAttribute("GenerateRomBuilderReport")]
  public class GenerateRomBuilderReportCommand : GenerateReportBaseClass, ICommand, ICommandBase
  {
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;

    protected override void PopulateComponentSection(IFullContext context, DataReference component, ModelDataObject modelObject, ReportSection section)
    {
      RomBuilderModelDataObject romBuilder = modelObject as RomBuilderModelDataObject;
      if (romBuilder == null)
      {
        // Wrong template or invalid Rom Brick?
        return;
      }

      string description = Melmedex.Core.Locale.Message.Format("The ROM Builder is a meta-model built from the Design of Experiments for model reduction");
      ReportText propertiesTable = new ReportText(string.Empty, description);
      propertiesTable.SetId(component.Name);
      section.AddChild(propertiesTable);
      
      AddWarningReasons(component, modelObject, section);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      GenerateRomBuilderReportCommand command = new GenerateRomBuilderReportCommand();
      return context.InvokeAsync((ICommandBase)command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context)
    {
      GenerateRomBuilderReportCommand command = new GenerateRomBuilderReportCommand();
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      context.InvokeAsync(configuration, (ICommandBase)command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor)
    {
      GenerateRomBuilderReportCommand command = new GenerateRomBuilderReportCommand();
      return context.InvokeAsync(progressMonitor, (ICommandBase)command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor)
    {
      GenerateRomBuilderReportCommand command = new GenerateRomBuilderReportCommand();
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      configuration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(configuration, (ICommandBase)command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
    {
      GenerateRomBuilderReportCommand command = new GenerateRomBuilderReportCommand();
      return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
    {
      GenerateRomBuilderReportCommand command = new GenerateRomBuilderReportCommand();
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync()
    {
      GenerateRomBuilderReportCommand command = new GenerateRomBuilderReportCommand();
      return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait()
    {
      GenerateRomBuilderReportCommand command = new GenerateRomBuilderReportCommand();
      InvokeConfiguration configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
    {
      GenerateRomBuilderReportCommand command = new GenerateRomBuilderReportCommand();
      return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
    {
      GenerateRomBuilderReportCommand command = new GenerateRomBuilderReportCommand();
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static GenerateRomBuilderReportCommand Create()
    {
      return new GenerateRomBuilderReportCommand();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public IEnumerable<string> _SpecifiedArguments_
    {
      get { return _argumentsList_; }
      set { _argumentsList_ = new List<string>(value); }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
      if (paramName.Length == 0)
      {
        return "<summary>\r\n Callback command to build the reporting data of a RomBuilder component\r\n </summary>";
      }
      return null;
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _arguments_
    {
      get
      {
        if (_argumentsList_ == null)
        {
          _argumentsList_ = new List<string>();
        }
        return _argumentsList_;
      }
    }
  }
}
#pragma warning restore 1591
