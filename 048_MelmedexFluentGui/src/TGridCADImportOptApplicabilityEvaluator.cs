/*
 * Sets which CAD import and meshing-data members are shown or editable, based on the current
 * values of the matching data objects in the entity's container. The entry point keeps only the
 * two handled entity types. Each such entity gets a fresh clone of its type spec registered with
 * the sandbox, and that clone is then edited under a container read lock. For import options, the
 * tessellation choice decides which group of members is visible, and individual flags switch
 * access or hide sizing members. For meshing data, the parallel flag controls the process count
 * member.
 */
using System;
using System.Linq;

using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Fluent.Data;
using Melmedex.UI.Toolkit;
using Melmedex.Fluent.Common;

namespace Melmedex.Fluent.Gui
{
    public class TGridCADImportOptApplicabilityEvaluator : IApplicabilityEvaluator
    {
        public void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context)
        {
            // Entities of any other type are ignored.
            foreach (DataReference entity in sandbox.GetEntities())
                if (entity.Type == TGridCADImportOptions.TypeName || entity.Type == TGridData.TypeName)
                    UpdateApplicability(sandbox, context, entity, entity.Name);
        }

        private static void UpdateApplicability(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataReference entity, string ObjectName)
        {
            DataEntitySpec specEntity =
                        UpdateApplicabilityForMeshSettings(sandbox, context, entity);
            // The member edits below are made on the same object that was passed to SetEntitySpec.
            if (specEntity != null)
            {
                DataObjectContainer doc = context.Project.GetContainerObject(entity.Container, Addin.containerKey) as DataObjectContainer;
                // The read lock is held while every data object of the matching type in the
                // container is enumerated and read.
                using (context.ContainerReadLock(entity.Container))
                {
                    if (entity.Type == TGridCADImportOptions.TypeName)
                    {
                        // Each import-options object in the container writes to the same spec, so
                        // when there are several, the values from the last one enumerated are
                        // those left in place. The feature angle and units members are grouped
                        // under the object's source name.
                        foreach (TGridCADImportOptions tgridcadimportoptionobj in doc.GetDataObjectsByType(TGridCADImportOptions.TypeName))
                        {
                            (specEntity.GetMember(TGridCADImportOptions.FeatureAngleTypeName) as DataSpec).Group = tgridcadimportoptionobj.SourceName;
                            (specEntity.GetMember(TGridCADImportOptions.UnitsTypeName) as DataSpec).Group = tgridcadimportoptionobj.SourceName;
                            // With CAD faceting, the TR_ tolerance and max members are shown and
                            // every CT_ member is hidden. Any other tessellation choice reverses
                            // this and then applies the flag rules below.
                            if (tgridcadimportoptionobj.TessellationOption == "CAD faceting")
                            {
                                (specEntity.GetMember(TGridCADImportOptions.TR_ToleranceTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;
                                (specEntity.GetMember(TGridCADImportOptions.TR_MaxTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;
                                (specEntity.GetMember(TGridCADImportOptions.CT_UseSizeFieldFileTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                (specEntity.GetMember(TGridCADImportOptions.CT_MinTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                (specEntity.GetMember(TGridCADImportOptions.CT_MaxTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                (specEntity.GetMember(TGridCADImportOptions.CT_AngleTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                (specEntity.GetMember(TGridCADImportOptions.CT_EdgeProximityTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                (specEntity.GetMember(TGridCADImportOptions.CT_SaveSizeFieldTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                (specEntity.GetMember(TGridCADImportOptions.CT_CellsPerGapTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                (specEntity.GetMember(TGridCADImportOptions.CT_SizeFieldFileLocTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                (specEntity.GetMember(TGridCADImportOptions.CT_SizeFieldFileNameTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                            }
                            else
                            {
                                (specEntity.GetMember(TGridCADImportOptions.TR_ToleranceTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                (specEntity.GetMember(TGridCADImportOptions.TR_MaxTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                (specEntity.GetMember(TGridCADImportOptions.CT_UseSizeFieldFileTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;
                                (specEntity.GetMember(TGridCADImportOptions.CT_MinTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;
                                (specEntity.GetMember(TGridCADImportOptions.CT_MaxTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;
                                (specEntity.GetMember(TGridCADImportOptions.CT_AngleTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;
                                (specEntity.GetMember(TGridCADImportOptions.CT_EdgeProximityTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;
                                (specEntity.GetMember(TGridCADImportOptions.CT_SaveSizeFieldTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;
                                (specEntity.GetMember(TGridCADImportOptions.CT_CellsPerGapTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;
                                (specEntity.GetMember(TGridCADImportOptions.CT_SizeFieldFileLocTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;
                                (specEntity.GetMember(TGridCADImportOptions.CT_SizeFieldFileNameTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;

                                // Cells-per-gap stays visible but is editable only when edge
                                // proximity is on.
                                if (tgridcadimportoptionobj.CT_EdgeProximity)
                                {
                                    (specEntity.GetMember(TGridCADImportOptions.CT_CellsPerGapTypeName) as DataSpec).Access = SpecAccess.Writable;
                                }
                                else
                                {
                                    (specEntity.GetMember(TGridCADImportOptions.CT_CellsPerGapTypeName) as DataSpec).Access = SpecAccess.ReadOnly;
                                }

                                // The save-size-field flag decides whether the file location and
                                // file name members can be edited.
                                if (tgridcadimportoptionobj.CT_SaveSizeField)
                                {
                                    (specEntity.GetMember(TGridCADImportOptions.CT_SizeFieldFileLocTypeName) as DataSpec).Access = SpecAccess.Writable;
                                    (specEntity.GetMember(TGridCADImportOptions.CT_SizeFieldFileNameTypeName) as DataSpec).Access = SpecAccess.Writable;
                                }
                                else
                                {
                                    (specEntity.GetMember(TGridCADImportOptions.CT_SizeFieldFileLocTypeName) as DataSpec).Access = SpecAccess.ReadOnly;
                                    (specEntity.GetMember(TGridCADImportOptions.CT_SizeFieldFileNameTypeName) as DataSpec).Access = SpecAccess.ReadOnly;
                                }

                                // Using a size field file hides the six CT_ sizing members,
                                // overriding the FlatView set just above. The use-size-field-file
                                // switch and the file location and name members stay visible.
                                if (tgridcadimportoptionobj.CT_UseSizeFieldFile)
                                {
                                    (specEntity.GetMember(TGridCADImportOptions.CT_MinTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                    (specEntity.GetMember(TGridCADImportOptions.CT_MaxTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                    (specEntity.GetMember(TGridCADImportOptions.CT_AngleTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                    (specEntity.GetMember(TGridCADImportOptions.CT_EdgeProximityTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                    (specEntity.GetMember(TGridCADImportOptions.CT_SaveSizeFieldTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                                    (specEntity.GetMember(TGridCADImportOptions.CT_CellsPerGapTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;

                                    //Popup messagebox showing that considering the current length unit, input sizes will be from the h20 size field.
                                    if (!(tgridcadimportoptionobj.MessagePoppedUp))
                                    {
                                        // MessagePoppedUp limits the warning to once each time the
                                        // option is switched on.
                                        CommonUtilities.ShowMessageBox(null, Melmedex.Core.Locale.Message.Format("Warning: Please make sure to use correct size field file considering the length unit specified."), MessageBoxType.Warning, MessageBoxButtons.OK);
                                        tgridcadimportoptionobj.MessagePoppedUp = true;
                                    }
                                }
                                else
                                {
                                    // Clearing the flag here lets the warning appear again after
                                    // the option is turned off and then on.
                                    tgridcadimportoptionobj.MessagePoppedUp = false;
                                }
                            }
                        }
                    }
                    else if (entity.Type == TGridData.TypeName)
                    {
                        // The comparison above uses entity.Type, so this branch runs for every
                        // entity of the TGridData type.
                        foreach (TGridData tGridDataObj in doc.GetDataObjectsByType(TGridData.TypeName))
                        {                
                            SetupData setUpData = tGridDataObj.GetSetupDataObject(context);
                            var runSettings = Utilities.GetRunSettings(setUpData.Container.ContainerReference, context);
                            // The process count member is visible only for parallel runs, and only
                            // then is the parallel mode passed to the data object.
                            if (tGridDataObj.RunParallel)
                            {
                                (specEntity.GetMember(TGridData.NumberOfProcsTypeName) as DataSpec).Exposure = ExposureLevel.FlatView;
                                tGridDataObj.SetParallelModeForMeshing(tGridDataObj.RunParallel);
                            }
                            else
                            {
                                (specEntity.GetMember(TGridData.NumberOfProcsTypeName) as DataSpec).Exposure = ExposureLevel.NotExposed;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clones the type spec so edits do not alter the spec that GetTypeSpec returns, registers
        /// the clone with the sandbox, and returns it for the caller to edit further.
        /// </summary>
        private static DataEntitySpec UpdateApplicabilityForMeshSettings(IApplicabilityEvaluatorSandbox sandbox, IQueryContext context, DataReference entity)
        {
            DataEntitySpec aSpec = (DataEntitySpec)((DataSpec)entity.GetTypeSpec(context)).Clone();
            sandbox.SetEntitySpec(entity, aSpec);
            return aSpec;
        }
    }
}
