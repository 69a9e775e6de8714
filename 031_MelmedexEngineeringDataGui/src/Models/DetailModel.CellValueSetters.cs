/*
 * Turns the text of an edited detail-table cell into commands on the project's data model. Each
 * setter binds the objects named by the node's SelectionTag and converts the text to the type the
 * target needs. It resolves the sheet name and qualifier set with Util.GetSheetNameAndQualifiers,
 * then runs a tabular-data, entity-property, qualifier, suppression or parameterization command
 * inside a LockHelper.SuspendLocks scope. Setters report through their bool result and, in some
 * paths, refresh views with NotifyObservers(ViewModelEvent.UPDATE) or
 * EDTableModel.VariableParamerized. ShouldShowPropertyData filters which property data appear in
 * the tree, and CompareTreeNodeInfoByDisplayText orders tree nodes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Melviren.TabularData;
using Melviren.TabularData.Commands;
using Melviren.TabularData.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.CurveFitting;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.UI.Views;
using Util = Melmedex.EngineeringData.Commands.Util;

namespace Melmedex.EngineeringData.Gui.Models
{
	using Addin = Melmedex.EngineeringData.DataModel.Addin;

	public partial class  DetailModel : TreeTableModel 
	{
    #region other methods

    /// <summary>
    /// Writes a single value into a property data table. Returns false only when no owner property
    /// can be resolved. Text that does not parse for the variable's type makes Boolean.Parse or the
    /// numeric Parse calls throw, so bad input escapes as an exception rather than a false result.
    /// </summary>
    protected bool SetValueCellForPropertyData(IProtectedContext context,
      DataReference drPropData,
      DataReference drOwnerProperty,
      String value)
    {
      IMaterialPropertyData propData = context.Project.Bind<IMaterialPropertyData>(drPropData);
      IDataVariable dataVar = null;

      // A table holding nothing but a primary independent edits that variable; any other layout
      // edits the first dependent. For example, a table with one dependent and one independent
      // edits the dependent.
      if (propData.PrimaryIndependent != null && propData.Independents.Count == 0 && propData.Dependents.Count == 0)
      {
        dataVar = propData.PrimaryIndependent;
      }
      else
        dataVar = propData.Dependents.Get(0);

      DataReference drOwnerPropertyToUse = null;
      // A caller-supplied owner is used only when its reference type is "MaterialProperty". A null
      // owner or any other type falls back to a lookup through the data's container and ID.
      if (drOwnerProperty != null && drOwnerProperty.Type == "MaterialProperty")
      {
        drOwnerPropertyToUse = drOwnerProperty;
      }
      else
      {
        drOwnerPropertyToUse = Util.GetOwnerProperty(context, drPropData.Container, propData.ID);
      }

      if (drOwnerPropertyToUse != null)
      {
        var qualifierOption = new Dictionary<string, string>();
        List<object> newValue = new List<object>();

        // Numbers are parsed with the invariant culture, so "1.5" is accepted and "1,5" is not.
        // AllowTrailingSign reads "5-" as -5, and the exponent part of Float lets an integer cell
        // take "1e3" as 1000. A data type not listed here leaves newValue empty, and that empty
        // list is still sent.
        switch (dataVar.DataType)
        {
          case DatamType.DVT_boolean:
            newValue.Add(Boolean.Parse(value));
            break;
          case DatamType.DVT_real:
          case DatamType.DVT_double:
            newValue.Add(Double.Parse(value, NumberStyles.Float | NumberStyles.AllowTrailingSign, CultureInfo.InvariantCulture));
            break;
          case DatamType.DVT_integer:
            newValue.Add(Int32.Parse(value, NumberStyles.Float | NumberStyles.AllowTrailingSign, CultureInfo.InvariantCulture));
            break;
          case DatamType.DVT_rvec:
            Quantity quan = null;

            // With a displayed unit, the text is read as a bare number in that unit. Without one,
            // the whole text goes to the Quantity string constructor.
            string unitsOfValue = UnitUtil.GetVariableDisplayedUnit(context, dataVar);
            if (string.IsNullOrEmpty(unitsOfValue))
            {
              quan = new Quantity(value);
            }
            else
            {
              quan = new Quantity(Double.Parse(value, NumberStyles.Float | NumberStyles.AllowTrailingSign, CultureInfo.InvariantCulture), unitsOfValue);
            }

            newValue.Add(quan);
            break;
          case DatamType.DVT_string:
            newValue.Add(value);
            break;
          case DatamType.DVT_uint:
            newValue.Add(UInt32.Parse(value, NumberStyles.Float | NumberStyles.AllowTrailingSign, CultureInfo.InvariantCulture));
            break;
        }

        // The command takes parallel lists, one type name and one value list per column; here
        // there is one column holding one value.
        List<string> newValueTypes = new List<string>();
        List<List<object>> newValueLists = new List<List<object>>();

        newValueTypes.Add(dataVar.TypeName);
        newValueLists.Add(newValue);

        // The qualifier dictionary created above is replaced through the out parameter. It carries
        // the qualifier set that identifies the sheet to write.
        string sheetName = Util.GetSheetNameAndQualifiers(context, propData, drOwnerPropertyToUse, out qualifierOption);
        // The using block ends the lock suspension when the command returns, and also when it
        // throws.
        using (LockHelper.SuspendLocks(context))
        {
          SetTabularDataCommand.InvokeAndWait(context,
            drOwnerPropertyToUse,
            sheetName,
            qualifierOption,
            propData.RowsCount == 0 ? -1 : 0,     // insert a row if no rows exist or replace the first row
            newValueTypes,
            newValueLists);
        }

        return true;
      }
      return false;
    }

    /// <summary>
    /// Edits a variable's Scale or Offset. Text that TryParse rejects returns false and changes
    /// nothing.
    /// </summary>
    protected bool SetValueCellForScaleAndOffset(IProtectedContext context, SelectionTag selectionTag, String value)
    {
      IVariableTable propData = context.Project.Bind<IVariableTable>(selectionTag.PropertyDataDataReference);
      DataReference drDataVariable = selectionTag.VariableDataReference;
      IDataVariable dataVar = context.Project.TryBind<IDataVariable>(drDataVariable);

      double newValue = 0.0;
      if (Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowTrailingSign, CultureInfo.InvariantCulture, out newValue))
      {
        // Scale is stored as a plain double. Any selection type other than Scale or Offset returns
        // false even when the number is valid.
        if (selectionTag.SelectionType == SelectionTag.ESelectionType.Scale)
        {
          using (LockHelper.SuspendLocks(context))
          {
            SetEntityPropertyCommand.InvokeAndWait(context, drDataVariable, "Scale", newValue);
          }
        }
        else if (selectionTag.SelectionType == SelectionTag.ESelectionType.Offset)
        {
          // The number is paired with the unit the offset already has, so typing "10" stores 10 in
          // that existing unit.
          Quantity currentValue = new Quantity(newValue, dataVar.Offset.Unit);
          using (LockHelper.SuspendLocks(context))
          {
            SetEntityPropertyCommand.InvokeAndWait(context, drDataVariable, "Offset", currentValue);
          }
        }
        else 
        {
          return false;
        }
      }
      else
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Uses the same type-based parsing as SetValueCellForPropertyData, with the variable taken
    /// from the tag instead of chosen from the table layout. Returns true whenever no exception is
    /// thrown.
    /// </summary>
    protected bool SetValueCellForVariable(IProtectedContext context, SelectionTag selectionTag, String value)
    {
      var qualifierOption = new Dictionary<string, string>();
      List<object> newValue = new List<object>();
      IMaterialPropertyData propData = context.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference);
      IDataVariable dataVar = context.Project.TryBind<IDataVariable>(selectionTag.VariableDataReference);

      switch (dataVar.DataType)
      {
        case DatamType.DVT_boolean:
          newValue.Add(Boolean.Parse(value));
          break;
        case DatamType.DVT_real:
        case DatamType.DVT_double:
          newValue.Add(Double.Parse(value, NumberStyles.Float | NumberStyles.AllowTrailingSign, CultureInfo.InvariantCulture));
          break;
        case DatamType.DVT_integer:
          newValue.Add(Int32.Parse(value, NumberStyles.Float | NumberStyles.AllowTrailingSign, CultureInfo.InvariantCulture));
          break;
        case DatamType.DVT_rvec:
          Quantity quan = null;

          string unitsOfValue = UnitUtil.GetVariableDisplayedUnit(context, dataVar);
          if (string.IsNullOrEmpty(unitsOfValue))
          {
            quan = new Quantity(value);
          }
          else
          {
            quan = new Quantity(Double.Parse(value, NumberStyles.Float | NumberStyles.AllowTrailingSign, CultureInfo.InvariantCulture), unitsOfValue);
          }

          newValue.Add(quan);
          break;
        case DatamType.DVT_string:
          newValue.Add(value);
          break;
        case DatamType.DVT_uint:
          newValue.Add(UInt32.Parse(value, NumberStyles.Float | NumberStyles.AllowTrailingSign, CultureInfo.InvariantCulture));
          break;
      }

      List<string> newValueTypes = new List<string>();
      List<List<object>> newValueLists = new List<List<object>>();

      newValueTypes.Add(dataVar.TypeName);
      newValueLists.Add(newValue);

      // The owner property found from the tag's property reference is used only to work out the
      // sheet and qualifiers. The write itself targets selectionTag.PropertyDataReference.
      DataReference dr = Util.GetOwnerProperty(context, selectionTag.PropertyDataReference);
      string sheetName = Util.GetSheetNameAndQualifiers(context, propData, dr, out qualifierOption);

      DataReference drCurrentPointData = selectionTag.PropertyDataReference;
      using (LockHelper.SuspendLocks(context))
      {
        SetTabularDataCommand.InvokeAndWait(context,
          drCurrentPointData,
          sheetName,
          qualifierOption,
          propData.RowsCount == 0 ? -1 : 0,     // insert a row if no rows exist or replace the first row
          newValueTypes,
          newValueLists);
      }

      return true;
    }

    /// <summary>
    /// Sets a qualifier value. The branch is chosen by the first non-null field, checked in order:
    /// curve-fit registry, variable reference, property data reference, property reference. Every
    /// path that does not throw returns false.
    /// </summary>
    protected bool SetValueCellForQualifier(IProtectedContext context, TreeNodeInfo node, SelectionTag selectionTag, String value)
    {
      string qualifierValue = value;

      if (selectionTag.CurveFitRegistry != null)
      {
        var curve = context.Project.TryBind<CurveFitDataObject>(selectionTag.CurveFitRegistry.CurveFittedDataReference);
        var curveData = context.Project.TryBind<FilterTabularData>(curve.CurveFitData);
        // The curve-fit data is cast to the concrete TabularData to reach its sheet iterator. Only
        // the first sheet is updated, and when there are no sheets nothing is written.
        var it = ((Melviren.TabularData.Data.Implementation.TabularData)curveData).GetSheetInfoIter();
        if (it.MoveNext())
        {
          var sheet = it.Current;
          using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsCommandContext))
          {
            // The sheet's active qualifiers serve as the key identifying that sheet for the
            // command.
            var qualifierCollection = QualifierCollHelper.ActiveQualifierColl(sheet.QualifierList);
            SetTabularDataQualifier.InvokeAndWait(context,
                curve.CurveFitData,
                sheet.Name,
                qualifierCollection,
                null,
                null,
                selectionTag.QualifierName,
                qualifierValue);
            // In this method, only the curve-fit branch notifies observers directly.
            NotifyObservers(ViewModelEvent.UPDATE);
          }
        }
      }
      else if (selectionTag.VariableDataReference != null)
      {
        // Modified existing qualifier value
        var tempData = context.Project.TryBind<IVariableTable>(selectionTag.PropertyDataDataReference);
        DataReference rowData = selectionTag.PropertyDataReference;

        Dictionary<string, string> rowOptions;

        // Variable level: the qualifier is attached to the column named by the output variable's
        // type name, passed as outputType below.
        string sheetName = Util.GetSheetNameAndQualifiers(context, tempData, rowData, out rowOptions);

        var outputVar = context.Project.TryBind<IDataVariable>(selectionTag.VariableDataReference);
        string outputType = outputVar.TypeName;
        using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
        {
          SetTabularDataQualifier.InvokeAndWait(context,
              rowData,
              sheetName,
              rowOptions,
              outputType,
              null,
              selectionTag.QualifierName,
              qualifierValue);
        }
      }
      else if (selectionTag.PropertyDataDataReference != null)
      {
        // Table Level
        IVariableTable tempData = context.Project.TryBind<IVariableTable>(selectionTag.PropertyDataDataReference);
        // Table level: the same command with a null variable type, so the qualifier applies to the
        // table rather than to one column.
        DataReference rowData = selectionTag.PropertyDataReference;

        Dictionary<string, string> rowOptions;
        string sheetName = Util.GetSheetNameAndQualifiers(context, tempData, rowData, out rowOptions);

        // changes the tabularQualifier
        using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsCommandContext))
        {
          SetTabularDataQualifier.InvokeAndWait(context,
              rowData,
              sheetName,
              rowOptions,
              null,
              null,
              selectionTag.QualifierName,
              qualifierValue);
        }

        // Only this branch records the edited table and the name returned by
        // Locale.GetQualifierName, in _newQualifierPropData and _newQualifier.
        _newQualifierPropData = tempData;
        _newQualifier = Locale.GetQualifierName(selectionTag.QualifierName);
      }
      else if (selectionTag.PropertyDataReference != null)
      {
        IMaterialProperty propDef = context.Project.TryBind<IMaterialProperty>(selectionTag.PropertyDataReference);

        // Property level: every property data under the property that already has a qualifier with
        // this name gets the same value. Tables without that qualifier are skipped. Each command
        // is addressed to the property reference, not to the table's own reference.
        foreach (System.Object data in propDef.MaterialPropertyDatas)
        {
          IVariableTable td = (IVariableTable)data;
          if (td.QualifierColl.GetByName(selectionTag.QualifierName) != null)
          {
            Addin.GetPropertyDataDataReference(td);
            Dictionary<string, string> rowOptions;
            string sheetName = Util.GetSheetNameAndQualifiers(context, td, selectionTag.PropertyDataReference, out rowOptions);

            using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsCommandContext))
            {
              SetTabularDataQualifier.InvokeAndWait(context,
                  selectionTag.PropertyDataReference,
                  sheetName,
                  rowOptions,
                  null,
                  null,
                  selectionTag.QualifierName,
                  qualifierValue);
            }
          }
        }
      }
      else
      {
        // Reached when the tag carries none of the four references.
        throw new Exception("Unknown type for Qualifier");
      }

      // Runs after every branch that did not throw, so the parameterized variable row reflects the
      // new qualifier.
      using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
      {
        // Update parameterized variable row
        EDTableModel.Instance(View.Workspace).VariableParamerized(null);
      }

      return false;
    }

    /// <summary>
    /// Changes the unit shown for a variable and, where possible, converts its stored value.
    /// Returns false for empty text or a node without a SelectionTag. It also returns false for
    /// Scale and Offset selections, and for tables the default case rejects, because dataVar stays
    /// null.
    /// </summary>
    protected bool SetUnitCell(IProtectedContext context, TreeNodeInfo node, String value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return false;
      }

      SelectionTag selectionTag = node.Tag as SelectionTag;
      IVariableTable propData = null;

      DataReference dr = null;
      IDataVariable dataVar = null;

      // Selected a data var
      if (selectionTag != null)
      {
        propData = context.Project.TryBind<IVariableTable>(selectionTag.PropertyDataDataReference);

        switch (selectionTag.SelectionType)
        {
          case SelectionTag.ESelectionType.Scale:
            break;
          case SelectionTag.ESelectionType.Offset:
            break;
          case SelectionTag.ESelectionType.Parameter:
            {
              Melmedex.Core.IExecutionContext cxt = CurrentContext.AsQueryContext;

              dr = selectionTag.PropertyDataReference;
              dataVar = cxt.Project.TryBind<IDataVariable>(selectionTag.VariableDataReference);
            }
            break;
          default:
            {
              dr = selectionTag.PropertyDataReference;

              // Default selections are handled only for tables with at most one row.
              if (propData.RowsCount > 1)
                return false;

              // The same layout rule as SetValueCellForPropertyData, except that more than one
              // dependent is rejected instead of taking the first.
              if (propData.PrimaryIndependent != null && propData.Independents.Count == 0 && propData.Dependents.Count == 0)
              {
                dataVar = propData.PrimaryIndependent;
              }
              else if (propData.Dependents.Count == 1)
              {
                dataVar = propData.Dependents.Get(0);
              }
              else
                return false;
            }
            break;
        }
      }

      if (dataVar != null)
      {
        // The displayed unit is recorded before anything else, so it changes even when dr is null
        // and no tabular command runs.
        UnitUtil.SetVariableDisplayedUnit(dataVar.ID, value);

        if (dr != null)
        {
          Dictionary<string, string> qualifierOption;
          string sheetName = Util.GetSheetNameAndQualifiers(context, propData, dr, out qualifierOption);

          using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
          {
            // Sets the "Unit" property of the variable's column in the resolved sheet.
            SetTabularDataVariableProperty.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsCommandContext,
                                                          dr,
                                                          sheetName,
                                                          qualifierOption,
                                                          dataVar.TypeName,
                                                          null,
                                                          "Unit",
                                                          value);
          }

          // With exactly one datum, its value is converted from its current unit to the chosen one
          // and written back as row 0, so the number shown changes with the unit. An undefined
          // value is passed through unconverted and stored with the new unit.
          if (dataVar.DatumColl.Count == 1)
          {
            // We can convert it now
            IDatum datum = dataVar.GetConvertedDatum(0, string.Empty, true);
            double nativeValue = datum.Value;

            if (!Melmedex.EngineeringData.Core.Util.IsUndefinedValue(datum.Value))
            {
              nativeValue = UnitsManager.ConvertUnit(datum.Value, datum.Unit, value);
            }

            Quantity newVal = new Quantity(nativeValue, value);

            List<object> newValue = new List<object>();
            newValue.Add(newVal);

            List<string> newValueTypes = new List<string>();
            List<List<object>> newValueLists = new List<List<object>>();

            newValueTypes.Add(dataVar.TypeName);
            newValueLists.Add(newValue);

            using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
            {
              SetTabularDataCommand.InvokeAndWait(context,
                dr,
                sheetName,
                qualifierOption,
                0,
                newValueTypes,
                newValueLists);
            }
          }
          else
          {
            // It must wait until runtime shows it
            dataVar.DefaultUnits = value;
          }
        }

        NotifyObservers(ViewModelEvent.UPDATE);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Applies a suppression checkbox. A null tag or empty text returns false. Every other path
    /// returns true, including early exits where nothing was changed. Boolean.Parse throws on text
    /// other than "True" or "False", in any letter case.
    /// </summary>
    protected bool SetSuppressionCell(IProtectedContext context, TreeNodeInfo node, String value)
    {
      SelectionTag selectionTag = node.Tag as SelectionTag;

      // Selected a data var
      if (selectionTag == null || String.IsNullOrEmpty(value))
      {
        return false;
      }

      bool supValue = Boolean.Parse(value);

      switch (selectionTag.SelectionType)
      {
        // Every property data under the property whose Definition and Behavior both match the tag
        // is suppressed or unsuppressed. Non-matching entries are left alone.
        case SelectionTag.ESelectionType.DefinitionMethod:
          // Support case where we have a column we can't find the material property for (Tg-E, default case) in 2.0 so we need compat break fix
          if (selectionTag.PropertyDataReference == null || String.IsNullOrEmpty(selectionTag.DefinitionMethod)) return true;

          MaterialPropertyDataObject prop = context.Project.TryBind<MaterialPropertyDataObject>(selectionTag.PropertyDataReference);
          if (prop == null) return true;

          DataReferenceSet set = prop.PropertyDataColl;

          foreach (DataReference dr in set)
          {
            MaterialPropertyDataDataObject materialPropertyData = context.Project.TryBind<MaterialPropertyDataDataObject>(dr);
            if (materialPropertyData.Definition == selectionTag.DefinitionMethod && materialPropertyData.Behavior == selectionTag.Behavior)
            {
              using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
              {
                SetSuppression.InvokeAndWait(context, dr, supValue);
              }
            }
          }

          break;

        case SelectionTag.ESelectionType.Material:
          // Support case where we have a column we can't find the material property for (Tg-E, default case) in 2.0 so we need compat break fix
          if (selectionTag.PropertyDataReference == null) return true;

          using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
          {
            SetSuppression.InvokeAndWait(context, selectionTag.PropertyDataReference, supValue);
          }
          break;
        // Variable and qualifier rows suppress the whole property data they belong to, not a
        // single column.
        case SelectionTag.ESelectionType.Variable:
        case SelectionTag.ESelectionType.Qualifier:
          using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
          {
            SetSuppression.InvokeAndWait(context, selectionTag.PropertyDataDataReference, supValue);
          }

          break;
        // For curve fits, a checked cell removes the tag's property from the fit's test data, and
        // an unchecked cell adds it back.
        case SelectionTag.ESelectionType.CurveFit:
          if (selectionTag.CurveFitRegistry == null || selectionTag.CurveFitRegistry.CurveFittedDataReference == null || selectionTag.PropertyDataReference == null)
          {
            return true;
          }

          using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
          {
            // Parses the same text as supValue above, so the branch matches the value given to the
            // other cases.
            if (Boolean.Parse(value))
            {
              RemoveCurveFittingTestData.InvokeAndWait(context,
                                                       selectionTag.CurveFitRegistry.CurveFittedDataReference,
                                                       selectionTag.PropertyDataReference);
            }
            else
            {
              AddCurveFittingTestData.InvokeAndWait(context,
                                                    selectionTag.CurveFitRegistry.CurveFittedDataReference,
                                                    selectionTag.PropertyDataReference);
            }
          }
          break;

        // Response functions follow the curve-fit pattern: checked removes the test data,
        // unchecked adds it.
        case SelectionTag.ESelectionType.ResponseFunction:
          if (selectionTag.PropertyDataReference == null)
          {
            return true;
          }

          using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
          {
            if (Boolean.Parse(value))
            {
              RemoveResponseTestData.InvokeAndWait(context,
                                                   selectionTag.ResponseFunction,
                                                   selectionTag.PropertyDataReference);
            }
            else
            {
              AddResponseTestData.InvokeAndWait(context,
                                                selectionTag.ResponseFunction,
                                                selectionTag.PropertyDataReference);
            }
          }
          break;

        default:
          break;
      }
      return true;
    }

    /// <summary>
    /// Turns parameterization of a variable on or off. Returns false for empty text or a node
    /// without a SelectionTag.
    /// </summary>
    protected bool SetParameterizationCell(IProtectedContext context, TreeNodeInfo node, String value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return false;
      }

      SelectionTag selectionTag = node.Tag as SelectionTag;

      // Selected a data var
      IMaterialPropertyData data = null;
      string dataVarType = string.Empty;
      string defaultPropName = null;

      if (selectionTag != null)
      {
        // The bind and type lookup run before the null check below, which then rejects a missing
        // tag.
        data = context.Project.TryBind<IMaterialPropertyData>(selectionTag.PropertyDataDataReference);
        if (selectionTag.VariableDataReference != null)
        {
          IDataVariable dataVar = context.Project.TryBind<IDataVariable>(selectionTag.VariableDataReference);
          dataVarType = dataVar.TypeName;
        }
        else
        {
          // Without a variable reference, the first dependent's Name is used as the type string,
          // where the other branch uses TypeName.
          dataVarType = data.Dependents.Get(0).Name;
        }

        // Scale and Offset map to properties of the same name. Every other selection type,
        // Parameter included, maps to "ParameterValue".
        switch (selectionTag.SelectionType)
        {
          case SelectionTag.ESelectionType.Scale:
            defaultPropName = "Scale";
            break;
          case SelectionTag.ESelectionType.Offset:
            defaultPropName = "Offset";
            break;
          case SelectionTag.ESelectionType.Parameter:
            defaultPropName = "ParameterValue";
            break;
          default:
            defaultPropName = "ParameterValue";
            break;
        }
      }

      if (selectionTag == null)
      {
        return false;
      }

      // A selected cell ("True") turns off parameterization through the negation.
      Util.ParameterizeVariable(context, dataVarType, defaultPropName, selectionTag.PropertyDataDataReference, !Boolean.Parse(value));

      using (LockHelper.SuspendLocks(Melmedex.Core.Commands.CurrentContext.AsQueryContext))
      {
        // Update parameterized variable row
        EDTableModel.Instance(View.Workspace).VariableParamerized(null);
      }

      return true;
    }

    /// <summary>
    /// Decides whether a property data entry appears under a property. The checks run in order and
    /// the first failing one hides it: the "Experimental Data" type, a Display qualifier of
    /// "False", a UserMat table with no visible dependent, and a Table qualifier that differs from
    /// the Active Table qualifier.
    /// </summary>
    private bool ShouldShowPropertyData(IMaterialProperty prop, IVariableTable propData)
    {
      if (propData.TypeName == "Experimental Data")
      {
        return false;
      }

      var displayQualifier = propData.GetQualifierByName("Display");
      if (displayQualifier != null && displayQualifier.Qualification == "False")
      {
        return false;
      }

      if (propData.GetQualifierByName("UserMat") != null)
      {
        bool display = false;
        // A dependent counts as visible when it has no Display qualifier or its Display is "True".
        // A UserMat table with no dependents leaves display false and is hidden.
        foreach (IDataVariable op in propData.Dependents)
        {
          var opDisplay = op.GetQualifierByName("Display");
          display = (opDisplay != null ? opDisplay.Qualification == "True" : true);
          if (display) break;
        }
        if (!display)
        {
          return false;
        }
      }

      IQualifier activeTable = propData.GetQualifierByName("Active Table");
      IQualifier tableQual = propData.GetQualifierByName("Table");
      // Both qualifiers must exist for this check. A table with only one of them passes.
      if (tableQual != null && activeTable != null)
      {
        if (activeTable.Qualification != tableQual.Qualification)
        {
          return false;
        }
      }

      // Since properties can be shared for multiple definition methods, we don't want multiple PropertyData to get added from the same method
      if (Preference.Instance.UseDefinitionMethodInName)
        return true;

      // Shown when the definition methods are equal, or when the property has one and the table
      // has none. For example, a property with "Isotropic" shows a table with an empty method,
      // while a property with no method hides a table marked "Isotropic".
      if (prop.DefinitionMethod == propData.DefinitionMethod || (!String.IsNullOrEmpty(prop.DefinitionMethod) && String.IsNullOrEmpty(propData.DefinitionMethod)))
        return true;

      return false;
    }

    /// <summary>
    /// A Comparison for sorting tree nodes, for example with List.Sort. Null nodes sort before
    /// non-null ones. Non-null nodes are ordered by String.CompareTo on DisplayText, which uses the
    /// current culture's rules.
    /// </summary>
    static int CompareTreeNodeInfoByDisplayText(TreeNodeInfo left, TreeNodeInfo right)
    {
      if (left == null)
      {
        if (right == null)
        {
          // If left is null and right is null, they're
          // equal.
          return 0;
        }
        else
        {
          // If left is null and right isn't, 
          // left is less.
          return -1;
        }
      }
      else
      {
        // If left isn't null then...
        if (right == null)
        {
          // ...and right is null, left is greater.
          return 1;
        }
        else
        {
          // ...and right isn't null, compare the strings and 
          // return that result.
          return left.DisplayText.CompareTo(right.DisplayText);
        }
      }
    }

    #endregion
	}
}
