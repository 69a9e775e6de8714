/*
 * Turns a source property data's first coercive force and residual induction values into a
 * two-point curve running from (−Hc, 0) to (0, Br). UpdateGraphData checks the source key and
 * reuses or creates the chartable material property held by the graph registry. It then rewrites
 * that property's single variable table. Batch updates are opened on both result variables, the
 * table and the property before any data changes, and each exit after that closes them through
 * EndBatchUpdates.
 */
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.GraphDataGenerator
{
  /// <summary>
  /// Generating Coercive Force & Residual Induction Graph Data
  /// </summary>
  [ImportGraphData("Coercive Force & Residual Induction")]
  public class CForceRInductionGraphData : GraphDataBase
  {
    /// <summary>
    /// CForceRInductionGraphData Constructor
    /// </summary>
    public CForceRInductionGraphData()
      : base()
    {
      this._varXName = "Coercive Force";
      this._varYName = "Residual Induction";
    }

    /// <summary>
    /// Variable type names used to find the X and Y columns in both the result table and the source
    /// data; the template built in UpdateGraphData uses literals that must stay equal to these.
    /// </summary>
    protected string _varXName;
    protected string _varYName;

    public override Melviren.TabularData.ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
    {
      // Only material property or property data references are handled; a null key or any other
      // type yields no graph data.
      if (sourceKey == null || (sourceKey.SourceData.Type != "MaterialProperty" &&
        sourceKey.SourceData.Type != "MaterialPropertyData"))
      {
        return null;
      }
      // A reference of type MaterialProperty that does not bind as property data also ends here
      // with null.
      IMaterialPropertyData materialPropertyData = context.Project.TryBind(sourceKey.SourceData) as IMaterialPropertyData;

      if (materialPropertyData == null)
      {
        return null;
      }

      GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);
      DataReference reference = registry.ChartableDataReference;
      // On the first call no chartable object is registered yet. A template property with one
      // table and two variables is built, and UpdateGraphableDataObject returns the reference used
      // from then on.
      if (reference == null)
      {
        IMaterialProperty matProp = new MaterialPropertyClass();
        matProp.TypeName = "Coercive Force & Residual Induction";

        IVariableTable vt = matProp.MaterialPropertyDatas.AddNew() as IVariableTable;
        vt.TypeName = "Coercive Force & Residual Induction";

        IDataVariable tempVar = AddVariable(vt, "Coercive Force", "Magnetic Field", false);
        tempVar.DefaultUnits = "A^m-1";
        tempVar = AddVariable(vt, "Residual Induction", "Magnetic Flux Density", true);
        tempVar.DefaultUnits = "T";

        reference = GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, matProp);
      }
      // The chartable property is expected to hold its table at index 0, as the template created
      // above does.
      IMaterialProperty propertyResult = context.Project.TryBind(reference) as IMaterialProperty;
      IVariableTable table = propertyResult.MaterialPropertyDatas.Get(0);
      IDataVariable cForceVar = table.GetVariableByType(this._varXName);
      IDataVariable rInductionVar = table.GetVariableByType(this._varYName);

      (cForceVar as Melmedex.EngineeringData.Core.Variable).BeginBatchUpdate();
      (rInductionVar as Melmedex.EngineeringData.Core.Variable).BeginBatchUpdate();
      (table as Melmedex.EngineeringData.Core.VariableTable).BeginBatchUpdate();
      (propertyResult as Melmedex.EngineeringData.Material.MaterialPropertyClass).BeginBatchUpdate();

      // From here on the result table is already cleaned, so any early return below leaves it
      // without source values.
      this.CleanVariableTable(table);
      table.AddRows(2);

      IDataVariable coerciveForceVar = materialPropertyData.GetVariableByType(this._varXName);
      // With no source value the method returns early, ending the batch updates begun above.
      if (coerciveForceVar.Count() <= 0)
      {
        EndBatchUpdates(cForceVar, rInductionVar, table, propertyResult);
        return null;
      }

      // Each result column takes its default unit from the source's first datum, or from the
      // source variable's own unit when there is no datum at index 0.
      IDatum Datum = coerciveForceVar.GetDatum(0, false);
      if (Datum != null)
      {
        cForceVar.DefaultUnits = Datum.Unit;
      }
      else
      {
        cForceVar.DefaultUnits = coerciveForceVar.Unit;
      }

      IDataVariable residualInductionVar = materialPropertyData.GetVariableByType(this._varYName);
      if (residualInductionVar.Count() <= 0)
      {
        EndBatchUpdates(cForceVar, rInductionVar, table, propertyResult);
        return null;
      }
      Datum = residualInductionVar.GetDatum(0, false);
      if (Datum != null)
      {
        rInductionVar.DefaultUnits = Datum.Unit;
      }
      else
      {
        rInductionVar.DefaultUnits = residualInductionVar.Unit;
      }


      // Both values are read again as converted datums; if either is null, no curve is written.
      IDatum objForceDatum = coerciveForceVar.GetConvertedDatum(0, String.Empty, true);
      IDatum objRinductionDatum = residualInductionVar.GetConvertedDatum(0, String.Empty, true);

      if (objForceDatum == null || objRinductionDatum == null)
      {
        EndBatchUpdates(cForceVar, rInductionVar, table, propertyResult);
        return null;
      }

      // For example, Hc = 50 A^m-1 and Br = 1.2 T give row 0 as (−50, 0) and row 1 as (0, 1.2),
      // each keeping its converted unit.
      cForceVar.SetDatum(0, -1.0 * objForceDatum.Value, objForceDatum.Unit, false);
      rInductionVar.SetDatum(0, 0.0, objRinductionDatum.Unit, false);

      cForceVar.SetDatum(1, 0.0, objForceDatum.Unit, false);
      rInductionVar.SetDatum(1, objRinductionDatum.Value, objRinductionDatum.Unit, false);
      (cForceVar as Melmedex.EngineeringData.Core.Variable).EndBatchUpdate();
      (rInductionVar as Melmedex.EngineeringData.Core.Variable).EndBatchUpdate();
      (table as Melmedex.EngineeringData.Core.VariableTable).EndBatchUpdate();
      (propertyResult as Melmedex.EngineeringData.Material.MaterialPropertyClass).EndBatchUpdate();
      return propertyResult;
    }

    /// <summary>
    /// Closes the four batch updates opened in UpdateGraphData, in the same order as the normal
    /// path.
    /// </summary>
    private static void EndBatchUpdates(IDataVariable cForceVar, IDataVariable rInductionVar, IVariableTable table, IMaterialProperty propertyResult)
    {
      (cForceVar as Melmedex.EngineeringData.Core.Variable).EndBatchUpdate();
      (rInductionVar as Melmedex.EngineeringData.Core.Variable).EndBatchUpdate();
      (table as Melmedex.EngineeringData.Core.VariableTable).EndBatchUpdate();
      (propertyResult as Melmedex.EngineeringData.Material.MaterialPropertyClass).EndBatchUpdate();
    }
  }
}
