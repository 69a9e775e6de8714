/*
 * Builds B-H curve graph data from material property tables. GetSourceKeys makes one source key
 * per dependent variable, but only for tables with a primary independent and no other
 * independents. It accepts either a material property holding several tables or a single property
 * data table. UpdateGraphData binds the source table and, on first use, creates a graph material
 * property cloned from it and registers it with the GraphingManager. Each later call refills that
 * object's flux density and field intensity variables from the source, inside batch updates that
 * are closed in a finally block.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Util = Melmedex.EngineeringData.Core.Util;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Graphics.Commands;
using Melmedex.Graphics.Data;
using Melmedex.UI;
using Melviren.ComponentSystem;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.GraphDataGenerator
{
  
  [ImportGraphData("B-H Curve")]
  public class BHCurveGraphData : GraphDataBase
  {
    public override List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData)
    {
      List<SourceKey> skList = new List<SourceKey>();

      IMaterialProperty materialProperty = context.Project.TryBind<IMaterialProperty>(drSourceData);
      if (materialProperty != null)
      {
        foreach (IMaterialPropertyData data in materialProperty.MaterialPropertyDatas)
        {
          DataReference drPropertyData = DataModel.Addin.GetPropertyDataDataReference(data);
          // Only tables whose curve is one dependent against the primary independent, with no
          // secondary independents, produce keys.
          if (data.PrimaryIndependent != null && data.Independents.Count == 0)
          {
            foreach (IDataVariable variable in data.Dependents)
            {
              DataReference drVariable = DataModel.Addin.GetVariableDataReference(variable);
              SourceKey sk = new SourceKey(drPropertyData, drVariable, true);
              skList.Add(sk);
            }
          }
        }
      }

      // MaterialPropertyData 
      IMaterialPropertyData materialPropertyData = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
      if (materialPropertyData != null)
      {
        if (materialPropertyData.PrimaryIndependent != null && materialPropertyData.Independents.Count == 0)
        {
          foreach (IDataVariable variable in materialPropertyData.Dependents)
          {
            DataReference drVariable = DataModel.Addin.GetVariableDataReference(variable);
            SourceKey sk = new SourceKey(drSourceData, drVariable, true);
            skList.Add(sk);
          }
        }
      }
      
      return skList;
    }

    public override ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
    {
      // Any other source type, or a missing key, yields null so no graph data is produced.
      if (sourceKey == null || (sourceKey.SourceData.Type != "MaterialProperty" && sourceKey.SourceData.Type != "MaterialPropertyData"))
      {
        return null;
      }

      IMaterialPropertyData mpd = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
      if (mpd == null)
      {
        return null;
      }

      GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);
      DataReference drGraphData = registry.ChartableDataReference;

      // The graph object is created only when the registry has no chartable reference yet; later
      // calls reuse the registered object instead of cloning again.
      if (drGraphData == null)
      {
        IMaterialProperty newGraphData = new MaterialPropertyClass();
        newGraphData.TypeName = "B-H Curve";
        IVariableTable newVariableTable = newGraphData.MaterialPropertyDatas.AddNew();
        newVariableTable.TypeName = "B-H Curve";
        newVariableTable.Clone(mpd);
        drGraphData = GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, newGraphData);
      }

      IMaterialProperty graphData = context.Project.TryBind<IMaterialProperty>(drGraphData);
      // Uses the first table, which is the one added when the graph object was created.
      IVariableTable vt = graphData.MaterialPropertyDatas.Get(0);

      VariableTable t_vt = vt as VariableTable;
      MaterialPropertyClass mp = graphData as MaterialPropertyClass;
      IDataVariable gr_var0 = vt.GetVariableByType("Magnetic Flux Density");
      IDataVariable gr_var1 = vt.GetVariableByType("Magnetic Field Intensity");
      var t_var0 = gr_var0 as Variable;
      var t_var1 = gr_var1 as Variable;
      t_vt.BeginBatchUpdate();
      try
      {
      mp.BeginBatchUpdate();

      t_var0?.BeginBatchUpdate();
      t_var1?.BeginBatchUpdate();
      // Existing points are cleared so the loops below rebuild the curve instead of appending to
      // the previous run's values.
      t_var0.DatumColl.RemoveAll();
      t_var1.DatumColl.RemoveAll();
      
      IDataVariable va = mpd.GetVariableByType("Magnetic Flux Density");
      IDataVariable vm = mpd.GetVariableByType("Magnetic Field Intensity");
      ISortedVariableTable m_svt = null;
      // Row 0 of this set is the first row in flux-density order, which is used to decide whether
      // the curve already starts at zero.
      m_svt = mpd.GetSortedRowSet("Magnetic Flux Density");
      IDatum df0 = m_svt.GetDatum(0, "Magnetic Flux Density", "");
      IDatum hf0 = m_svt.GetDatum(0, "Magnetic Field Intensity", "");
      // When the first flux density is not zero, a (0, 0) point is prepended in the source units.
      // For example, source densities 0.5 and 1.0 give graph values 0, 0.5, 1.0.
      if (!Util.DBL_Equal(df0.Value, 0))
      {
        SetVariableValue(gr_var0, 0, df0.Unit);
        SetVariableValue(gr_var1, 0, hf0.Unit);
      }
      // Values are copied in the source's stored order, and the two loops keep B and H pairs
      // aligned only by their matching positions.
      foreach(IDatum d in va.DatumColl)
      {
        SetVariableValue(gr_var0, d.Value, d.Unit);
      }
      foreach (IDatum d in vm.DatumColl)
      {
        SetVariableValue(gr_var1, d.Value, d.Unit);
      }
      return graphData;
      }
      finally
      {
        // These calls run even if filling throws, so the batch updates started above are always
        // closed.
        t_var0?.EndBatchUpdate();
        t_var1?.EndBatchUpdate();
        t_vt.EndBatchUpdate();
        mp?.EndBatchUpdate();
      }
    }
  }
}
