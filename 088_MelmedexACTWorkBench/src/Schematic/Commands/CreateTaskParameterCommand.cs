/*
 * Creates a task parameter inside a project container from the command's arguments. Execute
 * resolves the container, maps the requested parameter kind to a .NET type and parses the optional
 * initial value. It then builds a dynamic data object whose adapter spec describes the parameter's
 * fields, and adds it to the container. Finally it passes the object's reference and a
 * "container::name" expression to the parameter manager's create command.
 */
using System;
using Melmedex.ACT.WorkBench.Schematic.Gui;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Commands;

namespace Melmedex.ACT.WorkBench.Schematic.Commands {
  
  [Command("CreateTaskParameter", Namespace = "ACT", Exposure = ExposureLevel.Published)]
  public partial class CreateTaskParameterCommand : ICommand {

    [Parameter]
    public DataContainerReference Container;

    [Parameter]
    public string ParameterName;

    [Parameter]
    public TaskParameterType ParameterType;

    [Parameter]
    public string ParameterPreString;

    [Parameter]
    public string ParameterToken;

    [Parameter(IsOptional = true)]
    public string InitialValue;

    [Parameter]
    public bool IsOutput;

    public void Execute(IFullContext context) {
      DataObjectContainer container = context.Project.GetContainerObject(Container, Utilities.ContainerKey) as DataObjectContainer;

      // Both stay null for any ParameterType outside the three handled cases; targetValue also
      // stays null when InitialValue is absent or fails to parse, e.g. "abc" for Integer.
      Type paramType = null;
      object targetValue = null;
      switch (ParameterType) {
        case TaskParameterType.Integer:
          paramType = typeof(int);
          int intValue;
          if (int.TryParse(InitialValue, out intValue)) {
            targetValue = intValue;
          }
          break;
        case TaskParameterType.Float:
          paramType = typeof(double);
          double doubleValue;
          if (double.TryParse(InitialValue, out doubleValue)) {
            targetValue = doubleValue;
          }
          break;
        case TaskParameterType.Quantity:
          paramType = typeof(Quantity);
          Quantity quantityValue;
          if (Quantity.TryParse(InitialValue, out quantityValue)) {
            targetValue = quantityValue;
          }
          break;
      }
      // The property names defined here must match the keys set on the data object below.
      ParameterAdapterTypeSpec adapterSpec = new ParameterAdapterTypeSpec(paramType, container);
      adapterSpec.DefineAdapterProperty("ParameterName", new StringSpec());
      adapterSpec.DefineAdapterProperty("Token", new StringSpec());
      adapterSpec.DefineAdapterProperty("IsOutput", new BooleanSpec());
      adapterSpec.DefineAdapterProperty("PreString", new StringSpec());
      adapterSpec.DefineAdapterProperty("ParameterType", new EnumSpec<TaskParameterType>());

      DynamicDataObject parameterObject = new DynamicDataObject(adapterSpec);
      parameterObject.SetProperty("ParameterName", ParameterName);
      parameterObject.SetProperty("Token", ParameterToken);
      parameterObject.SetProperty("IsOutput", IsOutput);
      parameterObject.SetProperty("PreString", ParameterPreString);
      parameterObject.SetProperty("ParameterType", ParameterType);
      container.AddDataObject(parameterObject);

      // For a container named Pump and parameter Flow this yields "Pump::Flow"; IsOutput is passed
      // for both flag arguments, and the initial value goes as text, so a parsed 12 is sent as
      // "12" and an unparsed value as an empty string.
      string expression = string.Format("{0}::{1}", Container.Name, ParameterName);
      // Acting as a point of synchronization
      CreateParameterCommand.InvokeAndWait(parameterObject.GetDataReference(), "Value", IsOutput, IsOutput, targetValue == null ? string.Empty : targetValue.ToString(), expression);
    }

  }

}
