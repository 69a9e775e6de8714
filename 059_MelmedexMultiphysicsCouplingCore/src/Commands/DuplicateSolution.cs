using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
  /// <summary>
  ///  This is the implementation of the DuplicateSolution command.
  /// </summary>
  [Command("DuplicateSolution", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Internal)]
  public class DuplicateSolution : CommandHelper
  {
    /// <param name="Name">The name of the container to duplicate</param>
    [Parameter]
    public string Name;

    /// <param name="Container">The container the command will operate on</param>
    [Parameter]
    public DataContainerReference Container;

    /// <param name="UpstreamContainerMap">The source containers of this container</param>
    [Parameter]
    public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

    /// <param name="CanDestroySourceData">True if this is really a replace operation</param>
    [Parameter]
    public bool CanDestroySourceData;

    /// <param name="CreatedContainer">Upon completion of the command, the newly created duplicated container
    /// </param>
    [Parameter(IsReturnValue = true)]
    public Output<DataContainerReference> CreatedContainer;

    /// <param name="AllSystemProperties">The properties of the system temaplate of the system where the container lives
    /// </param>
    [Parameter]
    public SystemPropertyDictionary AllSystemProperties;

    public override void ValidateArguments(IFullContext context)
    {
      if (Name == null) throw new System.ArgumentException("Name cannot be null.");
      if (Container == null) throw new System.ArgumentException("Container cannot be null.");
      if (UpstreamContainerMap == null) throw new System.ArgumentException("UpstreamContainerMap cannot be null.");
      if (CreatedContainer == null) throw new System.ArgumentException("CreatedContainer cannot be null.");
      if (AllSystemProperties == null) throw new System.ArgumentException("AllSystemProperties cannot be null.");
    }

    /// <summary>The duplicate is a new solution cell of the same system made the way the schematic makes one.</summary>
    public override void ExecuteCommand(IFullContext context)
    {
      CreateSolutionContainerInvoker.InvokeAndWait(context, Name, Schematic.SystemOf(context.Project, Container).GetDataReference(), CreatedContainer, AllSystemProperties);
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
    {
      DuplicateSolution command = new DuplicateSolution();
      command.SetName(Name);
      command.SetContainer(Container);
      command.SetUpstreamContainerMap(UpstreamContainerMap);
      command.SetCanDestroySourceData(CanDestroySourceData);
      var CreatedContainer2 = new Output<DataContainerReference>();
      command.SetCreatedContainer(CreatedContainer2);
      command.SetAllSystemProperties(AllSystemProperties);
      context.InvokeAsync(command);
      return CreatedContainer2;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
    {
      DuplicateSolution command = new DuplicateSolution();
      command.SetName(Name);
      command.SetContainer(Container);
      command.SetUpstreamContainerMap(UpstreamContainerMap);
      command.SetCanDestroySourceData(CanDestroySourceData);
      var CreatedContainer2 = new Output<DataContainerReference>();
      command.SetCreatedContainer(CreatedContainer2);
      command.SetAllSystemProperties(AllSystemProperties);
      var invokeConfiguration3 = new InvokeConfiguration();
      invokeConfiguration3.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration3, command).Wait();
      return CreatedContainer2.Get();
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
    {
      DuplicateSolution command = new DuplicateSolution();
      command.SetName(Name);
      command.SetContainer(Container);
      command.SetUpstreamContainerMap(UpstreamContainerMap);
      command.SetCanDestroySourceData(CanDestroySourceData);
      var CreatedContainer2 = new Output<DataContainerReference>();
      command.SetCreatedContainer(CreatedContainer2);
      command.SetAllSystemProperties(AllSystemProperties);
      context.InvokeAsync(progressMonitor, command);
      return CreatedContainer2;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataContainerReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
    {
      DuplicateSolution command = new DuplicateSolution();
      command.SetName(Name);
      command.SetContainer(Container);
      command.SetUpstreamContainerMap(UpstreamContainerMap);
      command.SetCanDestroySourceData(CanDestroySourceData);
      var CreatedContainer2 = new Output<DataContainerReference>();
      command.SetCreatedContainer(CreatedContainer2);
      command.SetAllSystemProperties(AllSystemProperties);
      var invokeConfiguration3 = new InvokeConfiguration();
      invokeConfiguration3.WillBeWaitedFor = true;
      invokeConfiguration3.ProgressMonitor = progressMonitor;
      context.InvokeAsync(invokeConfiguration3, command).Wait();
      return CreatedContainer2.Get();
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
    {
      DuplicateSolution command = new DuplicateSolution();
      command.SetName(Name);
      command.SetContainer(Container);
      command.SetUpstreamContainerMap(UpstreamContainerMap);
      command.SetCanDestroySourceData(CanDestroySourceData);
      var CreatedContainer2 = new Output<DataContainerReference>();
      command.SetCreatedContainer(CreatedContainer2);
      command.SetAllSystemProperties(AllSystemProperties);
      context.InvokeAsync(invokeConfiguration, command);
      return CreatedContainer2;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataContainerReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
    {
      DuplicateSolution command = new DuplicateSolution();
      command.SetName(Name);
      command.SetContainer(Container);
      command.SetUpstreamContainerMap(UpstreamContainerMap);
      command.SetCanDestroySourceData(CanDestroySourceData);
      var CreatedContainer2 = new Output<DataContainerReference>();
      command.SetCreatedContainer(CreatedContainer2);
      command.SetAllSystemProperties(AllSystemProperties);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, command).Wait();
      return CreatedContainer2.Get();
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataContainerReference> InvokeAsync(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
    {
      DuplicateSolution command = new DuplicateSolution();
      command.SetName(Name);
      command.SetContainer(Container);
      command.SetUpstreamContainerMap(UpstreamContainerMap);
      command.SetCanDestroySourceData(CanDestroySourceData);
      var CreatedContainer2 = new Output<DataContainerReference>();
      command.SetCreatedContainer(CreatedContainer2);
      command.SetAllSystemProperties(AllSystemProperties);
      CurrentContext.AsCommandContext.InvokeAsync(command);
      return CreatedContainer2;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataContainerReference InvokeAndWait(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
    {
      DuplicateSolution command = new DuplicateSolution();
      command.SetName(Name);
      command.SetContainer(Container);
      command.SetUpstreamContainerMap(UpstreamContainerMap);
      command.SetCanDestroySourceData(CanDestroySourceData);
      var CreatedContainer2 = new Output<DataContainerReference>();
      command.SetCreatedContainer(CreatedContainer2);
      command.SetAllSystemProperties(AllSystemProperties);
      var invokeConfiguration3 = new InvokeConfiguration();
      invokeConfiguration3.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration3, command).Wait();
      return CreatedContainer2.Get();
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataContainerReference> InvokeAsync(InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
    {
      DuplicateSolution command = new DuplicateSolution();
      command.SetName(Name);
      command.SetContainer(Container);
      command.SetUpstreamContainerMap(UpstreamContainerMap);
      command.SetCanDestroySourceData(CanDestroySourceData);
      var CreatedContainer2 = new Output<DataContainerReference>();
      command.SetCreatedContainer(CreatedContainer2);
      command.SetAllSystemProperties(AllSystemProperties);
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
      return CreatedContainer2;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataContainerReference InvokeAndWait(InvokeConfiguration invokeConfiguration, string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
    {
      DuplicateSolution command = new DuplicateSolution();
      command.SetName(Name);
      command.SetContainer(Container);
      command.SetUpstreamContainerMap(UpstreamContainerMap);
      command.SetCanDestroySourceData(CanDestroySourceData);
      var CreatedContainer2 = new Output<DataContainerReference>();
      command.SetCreatedContainer(CreatedContainer2);
      command.SetAllSystemProperties(AllSystemProperties);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
      return CreatedContainer2.Get();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DuplicateSolution Create()
    {
      return new DuplicateSolution();
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static DuplicateSolution Create(string Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData, SystemPropertyDictionary AllSystemProperties)
    {
      DuplicateSolution command = new DuplicateSolution();
      command.SetName(Name);
      command.SetContainer(Container);
      command.SetUpstreamContainerMap(UpstreamContainerMap);
      command.SetCanDestroySourceData(CanDestroySourceData);
      var CreatedContainer2 = new Output<DataContainerReference>();
      command.SetCreatedContainer(CreatedContainer2);
      command.SetAllSystemProperties(AllSystemProperties);
      return command;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DuplicateSolution SetName(string new_Name)
    {
      Name = new_Name;
      _arguments_.Add("Name");
      return this;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DuplicateSolution SetContainer(DataContainerReference new_Container)
    {
      Container = new_Container;
      _arguments_.Add("Container");
      return this;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DuplicateSolution SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> new_UpstreamContainerMap)
    {
      UpstreamContainerMap = new_UpstreamContainerMap;
      _arguments_.Add("UpstreamContainerMap");
      return this;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DuplicateSolution SetCanDestroySourceData(bool new_CanDestroySourceData)
    {
      CanDestroySourceData = new_CanDestroySourceData;
      _arguments_.Add("CanDestroySourceData");
      return this;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DuplicateSolution SetCreatedContainer(Output<DataContainerReference> new_CreatedContainer)
    {
      CreatedContainer = new_CreatedContainer;
      _arguments_.Add("CreatedContainer");
      return this;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DuplicateSolution SetAllSystemProperties(SystemPropertyDictionary new_AllSystemProperties)
    {
      AllSystemProperties = new_AllSystemProperties;
      _arguments_.Add("AllSystemProperties");
      return this;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DataContainerReference InvokeAndWait(IProtectedContext context)
    {
      if (CreatedContainer == null)
      {
        SetCreatedContainer(new Output<DataContainerReference>());
      }
      context.InvokeAsync(this).Wait();
      return CreatedContainer.Get();
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<DataContainerReference> InvokeAsync(IProtectedContext context)
    {
      if (CreatedContainer == null)
      {
        SetCreatedContainer(new Output<DataContainerReference>());
      }
      context.InvokeAsync(this);
      return CreatedContainer;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public DataContainerReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
    {
      if (CreatedContainer == null)
      {
        SetCreatedContainer(new Output<DataContainerReference>());
      }
      context.InvokeAsync(progressMonitor, this).Wait();
      return CreatedContainer.Get();
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<DataContainerReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
    {
      if (CreatedContainer == null)
      {
        SetCreatedContainer(new Output<DataContainerReference>());
      }
      context.InvokeAsync(progressMonitor, this);
      return CreatedContainer;
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _arguments_
    {
      get
      {
        if (_argumentsList_ == null) _argumentsList_ = new List<string>();
        return _argumentsList_;
      }
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public IEnumerable<string> _SpecifiedArguments_
    {
      get
      {
        return _argumentsList_;
      }
      set
      {
        _argumentsList_ = new List<string>(value);
      }
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
      if (paramName.Length == 0) return "<summary>\r\n This is the implementation of the DuplicateSolution command.\r\n </summary>";
      if (paramName == "Name") return "The name of the container to duplicate";
      if (paramName == "Container") return "The container the command will operate on";
      if (paramName == "UpstreamContainerMap") return "The source containers of this container";
      if (paramName == "CanDestroySourceData") return "True if this is really a replace operation";
      if (paramName == "CreatedContainer") return "Upon completion of the command, the newly created duplicated container";
      if (paramName == "AllSystemProperties") return "The properties of the system temaplate of the system where the container lives";
      return null;
    }
  }
}
