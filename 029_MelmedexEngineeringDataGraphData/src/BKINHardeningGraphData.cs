/*
 * Defines chart sources for kinematic hardening and for Chaboche parameters. The bilinear
 * kinematic class reuses the isotropic class's point computation, units and line styles, and
 * changes only which tables it selects and the type name it gives the chart tables. The
 * multilinear kinematic and Chaboche classes only select sources and name their generators in the
 * import attributes. Their UpdateGraphData always throws, so drawing is left to those generators.
 */
using System;
using System.Collections.Generic;

using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.DataModel;
using Addin = Melmedex.EngineeringData.DataModel.Addin;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.EngineeringData.Material;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.GraphDataGenerator
{
    /// <summary>
    /// Charts Bilinear Kinematic Hardening with the same elastic-then-tangent-modulus polyline as
    /// the isotropic bilinear case, inherited through the protected UpdateGraphData.
    /// </summary>
    [ImportGraphDataAttribute("Kinematic Hardening", "Bilinear", "")]
    public class BKINHardeningGraphData : BISOHardeningGraphData
    {
        /// <summary>
        /// Yields up to two keys. From a material property it takes the table that GetByQualifier
        /// returns for Kinematic Hardening with a Bilinear qualifier. From a property data
        /// reference it takes the reference itself when its method is Bilinear. A reference that
        /// binds neither way gives an empty list.
        /// </summary>
        public override List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData)
        {
            List<SourceKey> keys = new List<SourceKey>();

            //using material qeury w/ definition method of Bilinear
            IMaterialProperty pspKINMatProp = context.Project.TryBind<IMaterialProperty>(drSourceData);
            if (null != pspKINMatProp)
            {
                IVariableTable kintable = ((MaterialPropertyDataCollClass)pspKINMatProp.MaterialPropertyDatas).GetByQualifier("Kinematic Hardening", QualifierCollHelper.CreateQualifierColl("Bilinear", string.Empty), true, true);
                if (null != kintable)
                {
                    DataReference drGraphReference = Addin.GetPropertyDataDataReference(kintable);
                    keys.Add(new SourceKey(drGraphReference, null, true));
                }
            }
            IMaterialPropertyData spmatprop = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
            if (null != spmatprop)
            {
                if (spmatprop.DefinitionMethod == "Bilinear")
                {
                    DataReference drGraphReference = drSourceData;
                    keys.Add(new SourceKey(drGraphReference, null, true));
                }
            }
            return keys;
        }
        /// <summary>
        /// Follows the same steps as the isotropic version. It rejects other source types, builds
        /// one empty Kinematic Hardening table per source row with Strain, Stress, and Temperature
        /// only when there are several rows, registers it, then computes the points in the
        /// inherited overload. Unlike that version, the container property also gets the Bilinear
        /// definition method.
        /// </summary>
        public override Melviren.TabularData.ITabularData UpdateGraphData(Melmedex.Core.Commands.IFullContext context, Melmedex.EngineeringData.Commands.SourceKey sourceKey)
        {
            if ((null == sourceKey) || ((sourceKey.SourceData.Type != "MaterialProperty") && (sourceKey.SourceData.Type != "MaterialPropertyData")))
            {
                return null;
            }

            IMaterialPropertyData datatable = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            if (null == datatable)
            {
                return null;
            }

            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);

            IMaterialProperty newDatatable = new MaterialPropertyClass();
            newDatatable.TypeName = "Kinematic Hardening";
            newDatatable.DefinitionMethod = "Bilinear";
            {
                for (int i = 0; i < datatable.RowsCount; i++)
                {
                    IVariableTable vartab = newDatatable.MaterialPropertyDatas.AddNew();
                    vartab.TypeName = "Kinematic Hardening";
                    vartab.DefinitionMethod = "Bilinear";
                    vartab.DefinitionAffix = datatable.DefinitionAffix;
                    IDataVariable plstrain = this.AddVariable(vartab, "Strain", "Strain", false);
                    plstrain.DefaultUnits = this._StrainUnit;
                    if (datatable.RowsCount > 1)
                    {
                        IDataVariable temp = this.AddVariable(vartab, "Temperature", "Temperature", false);
                        temp.DefaultUnits = this._TemperatureUnit;
                    }
                    IDataVariable stress = this.AddVariable(vartab, "Stress", "Stress", true);
                    stress.DefaultUnits = this._StressUnit;
                }
            }

            // The registered reference, not newDatatable, is what the inherited overload binds and
            // fills.
            DataReference chartableDataRef = GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, newDatatable);
            return this.UpdateGraphData(context, registry, datatable, chartableDataRef);
        }
    }

    /// <summary>
    /// Only supplies source keys; the import attribute hands Multilinear kinematic tables to
    /// DefaultGroupedGenerator.
    /// </summary>
    [ImportGraphDataAttribute("Kinematic Hardening", "Multilinear", "", typeof(DefaultGroupedGenerator))]
    public class MKINHardeningGraphData : GraphDataBase
    {
        /// <summary>
        /// Mirrors the bilinear kinematic lookup with the Multilinear qualifier and method, giving
        /// at most two keys.
        /// </summary>
        public override List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData)
        {
            List<SourceKey> keys = new List<SourceKey>();

            //using material qeury w/ definition method of Multilinear
            IMaterialProperty pspKINMatProp = context.Project.TryBind<IMaterialProperty>(drSourceData);
            if (null != pspKINMatProp)
            {
                IVariableTable kintable = ((MaterialPropertyDataCollClass)pspKINMatProp.MaterialPropertyDatas).GetByQualifier("Kinematic Hardening", QualifierCollHelper.CreateQualifierColl("Multilinear", string.Empty), true, true);
                if (null != kintable)
                {
                    DataReference drGraphReference = Addin.GetPropertyDataDataReference(kintable);
                    keys.Add(new SourceKey(drGraphReference, null, true));
                }
            }
            IMaterialPropertyData spmatprop = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
            if (null != spmatprop)
            {
                if (spmatprop.DefinitionMethod == "Multilinear")
                {
                    DataReference drGraphReference = drSourceData;
                    keys.Add(new SourceKey(drGraphReference, null, true));
                }
            }
            return keys;
        }
        public override Melviren.TabularData.ITabularData UpdateGraphData(Melmedex.Core.Commands.IFullContext context, Melmedex.EngineeringData.Commands.SourceKey sourceKey)
        {
            throw new System.Exception("MultilinearKinematic Hardening Should have been charted by the DefaultGroupGenerator");
        }
    }

    /// <summary>
    /// Maps each listed Chaboche coefficient to DefaultGenerator; the class itself overrides only
    /// UpdateGraphData, which always throws.
    /// </summary>
    [ImportGraphDataAttribute("Kinematic Hardening Coefficient ca1", "Chaboche", "", typeof(DefaultGenerator))]
    [ImportGraphDataAttribute("Creep Parameter K", "Chaboche", "", typeof(DefaultGenerator))]
    [ImportGraphDataAttribute("Creep Parameter k", "Chaboche", "", typeof(DefaultGenerator))]
    [ImportGraphDataAttribute("Kinematic Hardening Coefficient c1", "Chaboche", "", typeof(DefaultGenerator))]
    [ImportGraphDataAttribute("Isotropic Hardening Coefficient b", "Chaboche", "", typeof(DefaultGenerator))]
    [ImportGraphDataAttribute("Isotropic Hardening Coefficient Q", "Chaboche", "", typeof(DefaultGenerator))]
    [ImportGraphDataAttribute("Creep Parameter n", "Chaboche", "", typeof(DefaultGenerator))]
    public class SamcefChabocheGraphData : GraphDataBase
    {
        public override Melviren.TabularData.ITabularData UpdateGraphData(Melmedex.Core.Commands.IFullContext context, Melmedex.EngineeringData.Commands.SourceKey sourceKey)
        {
            throw new System.Exception("MultilinearKinematic Hardening Should have been charted by the DefaultGroupGenerator");
        }
    }
}
