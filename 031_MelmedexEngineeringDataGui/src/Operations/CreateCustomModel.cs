/*
 * Creates a user-defined material model as a new material property, chosen either from a toolbox
 * entry or through a dialog. GuiItemCallBack allows the Toolbox item only when exactly one
 * material in an editable engineering data container is selected and a custom model entry is
 * chosen. Invoke repeats these checks under a read lock and passes each such entry to CreateModel.
 * CreateModel either hands UserMat master properties to the toolbox property creation or builds
 * the property itself, adding a coefficients sub-property and a state-variables sub-property that
 * are each filled through AddVariable. Every create command called here runs inside a SuspendLocks
 * scope.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Gui;
using Melmedex.EngineeringData.Gui.Models;
using Melmedex.EngineeringData.GUI.DialogBoxes;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;

using CustomModelTag = Melmedex.EngineeringData.Gui.Models.CustomModelTag;
using Util = Melmedex.EngineeringData.Gui.Util;
using Locale = Melmedex.EngineeringData.Gui.Locale;

namespace Melmedex.EngineeringData.GUI.Operations
{
  [GuiOperation("Include Custom Model")]
  [Visibility(AttributeOptions.ContextMenu | AttributeOptions.RibbonTab)]
  [ContextMenuEntry(Priority=10.1f)]
  public class CreateCustomModel : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
      // Exactly one Material entity must be selected in the Data view's outline; otherwise the
      // operation returns below.
      List<DataReference> selectedDrs = Util.GetSelectedEntityInOutline(context.Workspace.GetView("Data"), "Material", false, false);

      // The outline container stays read-locked for the editability check and for every model
      // created in the loop.
      using (LockHelper.ContainerReadLock(context.CommandContext, OutlineModel.Instance(context.Workspace).Container))
      {
        if (selectedDrs == null || selectedDrs.Count != 1 ||
          !Util.IsEDContainerEditable(context.CommandContext, OutlineModel.Instance(context.Workspace).Container))
        {
          return;
        }

        var selectedEntry = context.View.GetSelection<IToolboxEntry>();
        if (selectedEntry == null || selectedEntry.Count == 0)
        {
          return;
        }

        // The material is taken again from the Data view's selection, and the first entry is used.
        DataReference drMat = context.Workspace.GetView("Data").GetSelection<DataReference>().Cast<DataReference>().FirstOrDefault();
        if (drMat == null)
        {
          return;
        }

        // Entries without a CustomModelTag are skipped, so a mixed toolbox selection creates only
        // the custom models.
        foreach (IToolboxEntry entry in context.View.GetSelection<IToolboxEntry>())
        {
          if (entry.Tag is CustomModelTag)
          {
            CustomModelTag customModelTag = (CustomModelTag)entry.Tag;
            CreateModel(context.View, drMat, customModelTag.Model);
          }
        }
      }
    }

    /// <summary>
    /// A model is created only when the user confirms with OK and the dialog returns a model.
    /// </summary>
    public static void CreateModelFromDialog(Melmedex.UI.Views.View view, Melmedex.Core.DataModel.DataReference drMat)
    {
      using (CustomModelDialog customModelDialog = new CustomModelDialog())
      {
        customModelDialog.StartLocation = Melmedex.UI.Toolkit.Dialog.DialogStartLocation.CenterParent;
        if (customModelDialog.ShowDialog() == Melmedex.UI.Toolkit.DialogResult.OK)
        {
          CustomModelRegistry.CustomModel customModel = customModelDialog.CustomModel;
          if (customModel != null)
          {
            CreateModel(view, drMat, customModel);
          }
        }
      }
    }

    public static void CreateModel(Melmedex.UI.Views.View view, Melmedex.Core.DataModel.DataReference drMat, CustomModelRegistry.CustomModel customModel)
    {
      // A null model means none was chosen yet, so the dialog asks for one and comes back here
      // only with a non-null result.
      if (customModel == null)
      {
        CreateModelFromDialog(view, drMat);
        return;
      }
      //Handle adding tabular and genuser curves in subclasses of material property, so we use smarts when adding the correct library materialproperty.
      IMaterialProperty masterProperty = Commands.Addin.MasterMaterial.GetPropertyByType(customModel.ModelName);
      // When the master material's property of this name is a UserMat property, creation is handed
      // to the toolbox path with a key built from that master property, and nothing below runs.
      if (masterProperty != null && Melmedex.EngineeringData.Material.Utility.IsPropertyUserMat(masterProperty))
      {
        var toolboxMaterialProperty = new Commands.Deportment.ToolboxMaterialProperty(new Melmedex.EngineeringData.Utilities.MaterialPropertyKey(masterProperty));
        Melmedex.EngineeringData.Gui.Operations.CreateMaterialPropertyFromToolbox.DoCreateMaterialProperty(view, drMat, toolboxMaterialProperty);
        return;
      }
      IMaterial mat = view.Project.TryBind<IMaterial>(drMat);

      // Only one property of each type is allowed in a material
      IMaterialProperty prop = mat.GetPropertyByType(customModel.ModelName);
      // A duplicate stops creation before anything is written, and the message names the existing
      // property type.
      if (prop != null)
      {
        // Alert the user that this property already exists.
        throw new UserReadableFailureException(Locale.CustomModelAlreadyExists(prop.TypeName));
      }

      CustomModelRegistry.CustomModel modelCopy;
      DataReference drProp;

      // The property is created with empty strings for the two text arguments and a UserMat
      // attribute that carries the model type.
      using (var suspendCM = LockHelper.SuspendLocks(CurrentContext.AsQueryContext))
      {
        //Create model property
        drProp = CreateMaterialProperty.InvokeAndWait(CurrentContext.AsCommandContext, drMat, customModel.ModelName, string.Empty, string.Empty,
            new Dictionary<string, string>() { { "UserMat", customModel.ModelType } },
            new Dictionary<string, string>()
        );
      }

      // The registry entry for this model name receives the passed model's coefficient and state
      // variable lists before the sub-properties are added.
      modelCopy = CustomModelRegistry.Instance().GetModel(customModel.ModelName);

      //Need to update so UserMat Variables get created
      modelCopy.Coefficients = customModel.Coefficients;
      modelCopy.StateVariables = customModel.StateVariables;

      //Create sub property to store coefficients.
      if (customModel.Coefficients.Count > 0)
      {
        DataReference drPropData;

        using (var suspendCM1 = LockHelper.SuspendLocks(CurrentContext.AsQueryContext))
        {
          // The coefficients sub-property is tagged with the model type; the state variables
          // sub-property below uses the fixed STATE tag instead.
          drPropData = CreateMaterialPropertyData.InvokeAndWait(CurrentContext.AsCommandContext, drProp, "Model Coefficients", string.Empty, string.Empty,
              new Dictionary<string, string>() { { "UserMat", customModel.ModelType } },
              new Dictionary<string, string>()
          );
        }

        //Special case for the first variable that has to be independent
        AddVariable(drPropData, new CustomModelRegistry.CustomVariable() { Data = 7.888609052210118e-31, Name = "Temperature", Units = "C", Show = true, Independent = true });

        // Coefficients are added after the independent Temperature variable, in list order.
        foreach (CustomModelRegistry.CustomVariable customVariable in customModel.Coefficients)
        {
          AddVariable(drPropData, customVariable);
        }
      }

      //Create sub property to store state variables
      if (customModel.StateVariables.Count > 0)
      {
        DataReference drPropData;

        using (var suspendCM1 = LockHelper.SuspendLocks(CurrentContext.AsQueryContext))
        {
          drPropData = CreateMaterialPropertyData.InvokeAndWait(CurrentContext.AsCommandContext, drProp, "Model State Variables", string.Empty, string.Empty,
              new Dictionary<string, string>() { { "UserMat", "STATE" } },
              new Dictionary<string, string>()
          );
        }

        // State variables get no leading independent variable.
        foreach (CustomModelRegistry.CustomVariable customVariable in customModel.StateVariables)
        {
          AddVariable(drPropData, customVariable);
        }
      }
    }

    /// <summary>
    /// Add the custom variable to the DataReference of that property.
    /// </summary>
    /// <param name="drPropData"></param>
    /// <param name="variable"></param>
    private static void AddVariable(DataReference drPropData, CustomModelRegistry.CustomVariable variable)
    {
      // Display holds the bool's text form, for example "True" or "False".
      var attributes = new Dictionary<string, string>() { { "Display", variable.Show.ToString() } };

      // For example, a Data value of 0.25 is stored as "0.25" even under a culture that writes
      // "0,25".
      var fields = new Dictionary<string, string>(){{"Quantity Type", variable.Quantity},
              {"Data", variable.Data.ToString(CultureInfo.InvariantCulture)},//Always using culture independent strings for the persisted values.
              {"Independent", variable.Independent.ToString()}};
      // The Units field is added only for non-empty units; the Temperature variable always carries
      // C.
      if (!string.IsNullOrEmpty(variable.Units)) { fields.Add("Units", variable.Units); }

      // An index of zero or below adds no constant attribute; an index of 3 adds UserMat Constant
      // = "3".
      if (variable.Index > 0)
      {
        attributes.Add("UserMat Constant", variable.Index.ToString());
      }

      using (LockHelper.SuspendLocks(CurrentContext.AsQueryContext))
      {
        CreatePropertyDataVariable.InvokeAndWait(CurrentContext.AsCommandContext, drPropData, variable.Name, attributes, fields);
      }
    }

    public void GuiItemCallBack(GuiInformationContext context)
    {
      // Offered only in the Toolbox view while engineering data is being edited.
      if (!Melmedex.EngineeringData.Gui.Addin.HasInitialized ||
        !Melmedex.EngineeringData.Gui.Operations.EditEngineeringData.IsEditingED(context.Workspace) ||
        context.View.Name != "Toolbox")
      {
        context.Visible = context.Enabled = false;
        return;
      }

      DataReference dr = null;
      // Check if a single material is selected
      foreach (DataReference item in context.Workspace.GetView("Data").GetSelection<DataReference>())
      {
        // A second selected item, or any item that is not a Material, hides the operation.
        if (dr != null)
        {
          context.Visible = context.Enabled = false;
          return;
        }
        if (item.Type != "Material")
        {
          context.Visible = context.Enabled = false;
          return;
        }
        dr = item;
      }
      // An empty Data view selection also hides it.
      if (dr == null)
      {
        context.Visible = context.Enabled = false;
        return;
      }
      // Under a read lock, the container must be an engineering data container and editable, and
      // must not be the project's container while a slave cell is being viewed.
      using (LockHelper.ContainerReadLock(context.QueryContext, dr.Container))
      {
        // only allow modification if in outline and container is editable
        if (!Commands.Util.IsEDContainer(context.QueryContext, dr.Container) ||
            !Util.IsEDContainerEditable(context.QueryContext, dr.Container) ||
            (Commands.Util.IsProjectEDContainer(context.QueryContext, dr.Container) && Melmedex.EngineeringData.Gui.Operations.EditEngineeringData.IsViewingSlaveEDCell))
        {
          context.Visible = context.Enabled = false;
          return;
        }

        IMaterial mat = context.QueryContext.Project.Bind<IMaterial>(dr);
        // Visible requires at least one selected toolbox entry with a CustomModelTag and a bound
        // material.
        bool selection = false;
        foreach (IToolboxEntry entry in context.View.GetSelection<IToolboxEntry>())
        {
          if (entry.Tag is CustomModelTag)
          {
            selection = true;
          }
        }
        selection = selection && mat != null;

        context.Visible = selection;
        // Enabled also requires that the material is not suppressed for editing, so the item can
        // be shown but disabled.
        context.Enabled = selection && !Commands.Util.IsEntitySuppressedForEditing(context.QueryContext, dr);
      }
    }
  }
}
