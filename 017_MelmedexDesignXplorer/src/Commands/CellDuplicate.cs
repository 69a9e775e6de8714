/*
 * Three commands duplicate a cell by adding a new container and then filling in model-specific
 * data in PostAddContainerToProject, each finishing with the base implementation. Nature and
 * ModelType tell the base class which kind of meta model the command handles. The optimization and
 * DOE variants first create discrete levels on NewContainerObj. They then look up a typed data
 * reference in Container under a read lock and configure the model object in MMObj from that
 * reference.
 */
using System;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Utilities;


using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;

using DesignManagement = Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Summary description for DuplicateCellCommand.
    /// </summary>
    [CommandAttribute("DuplicateCell", Namespace = "Parameters", Exposure = ExposureLevel.Internal)]
    public class DuplicateCellCommand : BaseDuplicateCellCommand
    {
        #region Properties

        /// <summary>Nature.</summary>
        protected override enumMetaModelNature Nature
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
        /// <summary>ModelType.</summary>
        protected override Type ModelType
        {
            get { return null; }
        }

        #endregion Properties

        #region Methods

        /// <summary><see cref="BaseCreateCellCommand.PostAddContainerToProject" />.</summary>
        internal override void PostAddContainerToProject(IFullContext context)
        {
            // The meta model read from Container is stored as ModelToDuplicate before the base
            // step runs, so it is already set when the base implementation executes.
            this.NewContainerObj.ModelToDuplicate = Addin.GetMetaModelFromContainer(context, this.Container);

            base.PostAddContainerToProject(context);
        }

        #endregion Methods
    }

    /// <summary>
    /// Summary description for DuplicateDirectOptimizationCellCommand.
    /// </summary>
    [CommandAttribute("DuplicateDirectOptimizationCell", Namespace = "Parameters", Exposure = ExposureLevel.Internal)]
    public class DuplicateDirectOptimizationCellCommand : BaseDuplicateCellCommand
    {
        #region Properties

        /// <summary>Nature.</summary>
        protected override enumMetaModelNature Nature
        {
            get { return enumMetaModelNature.OptimizationDirect; }
        }
        /// <summary>ModelType.</summary>
        protected override Type ModelType
        {
            get { return typeof(OptimizationModelDataObject); }
        }

        #endregion Properties

        #region Methods

        /// <summary><see cref="BaseCreateCellCommand.PostAddContainerToProject" />.</summary>
        internal override void PostAddContainerToProject(IFullContext context)
        {
            BaseCreateCellCommand.CreateDiscreteLevels(context, this.NewContainerObj);

            // The cast expects MMObj to be an OptimizationModelDataObject, the type ModelType
            // returns; any other type throws InvalidCastException here.
            OptimizationModelDataObject optModelObj = (OptimizationModelDataObject)this.MMObj;

            // Criteria and goals are set up on the model object before the data reference is
            // looked up.
            optModelObj.SetOptimizationCriteriaList(context);

            optModelObj.DuplicateGoalList(context, this.Container);

            DesignManagement.DataReference optReference;
            using (context.ContainerReadLock(this.Container))
            {
                // First throws InvalidOperationException if Container holds no "OptimizationModel"
                // reference; the read lock is held only for this lookup and is released before the
                // model object is changed.
                optReference = context.Project.GetDataReferencesByType(this.Container, "OptimizationModel").First<DesignManagement.DataReference>();
            }

            // The method is set from the reference before relationships and custom definitions are
            // copied from that same reference.
            optModelObj.SetMethod(context, optReference);

            optModelObj.DuplicateParameterRelationships(context, optReference);
            // Custom definitions are taken from the reference's own Container, not from
            // this.Container.
            optModelObj.DuplicateCustomDefinitions(context, optReference.Container);

            // The base step runs last, after all optimization data has been copied.
            base.PostAddContainerToProject(context);
        }
        #endregion Methods
    }

    /// <summary>
    /// Summary description for DuplicateDOECellCommand.
    /// </summary>
    [CommandAttribute("DuplicateDOECell", Namespace = "Parameters", Exposure = ExposureLevel.Internal)]
    public class DuplicateDOECellCommand : BaseDuplicateCellCommand
    {
        #region Properties

        /// <summary>Nature.</summary>
        protected override enumMetaModelNature Nature
        {
            get { return enumMetaModelNature.Experiment; }
        }
        /// <summary>ModelType.</summary>
        protected override Type ModelType
        {
            get { return typeof(DOEModelDataObject); }
        }

        #endregion Properties

        #region Methods

        /// <summary><see cref="BaseCreateCellCommand.PostAddContainerToProject" />.</summary>
        internal override void PostAddContainerToProject(IFullContext context)
        {
            BaseCreateCellCommand.CreateDiscreteLevels(context, this.NewContainerObj);

            DesignManagement.DataReference expReference;
            using (context.ContainerReadLock(this.Container))
            {
                // As in the optimization command, the lookup runs under a read lock and First
                // throws if no "DOEModel" reference exists.
                expReference = context.Project.GetDataReferencesByType(this.Container, "DOEModel").First<DesignManagement.DataReference>();
            }

            // The cast expects MMObj to be a DOEModelDataObject, matching ModelType.
            DOEModelDataObject doeModelObj = (DOEModelDataObject)this.MMObj;

            doeModelObj.SetMethod(context, expReference);

            // The DOE type is changed only after SetMethod has applied the method from the
            // reference.
            doeModelObj.ChangeDOEType(context);

            // The base step runs last, after the DOE model is configured.
            base.PostAddContainerToProject(context);
        }

        #endregion Methods
    }
}
