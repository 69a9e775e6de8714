/*
 * Creates a data-transfer entity that points at a given model, but only for some model natures.
 * Kriging, robust Gaussian regression and genetic aggregation models always qualify, ARSM models
 * qualify only without a parent, and a null model or any other nature creates nothing. The new
 * object is built under a write lock on the target container and then given a reference to the
 * model.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.MetaModelManager;

namespace Melmedex.DesignXplorer.DataModel
{
	[DataEntity(EntityType, Exposure = ExposureLevel.Engineer, Usage = SpecUsage.Input)]
	public class DesignPointsDataTransferDataObject : DataObject, IDataChange
	{
		public const string EntityType = "DesignPointsDataTransfer";

		[Spec(Default = null, Exposure = ExposureLevel.Unset)]
		public DataReference Model;

		public static void CreateIfApplicable(IFullContext context, ModelDataObject model, DataObjectContainer container)
		{
			// A null model creates nothing.
			if (model == null)
			{
				return;
			}

			switch (model.Nature)
			{
				case MetaModelManager.enumMetaModelNature.NonLinearKriging:
				case MetaModelManager.enumMetaModelNature.NonLinearRobustGaussianRegression:
				case MetaModelManager.enumMetaModelNature.GeneticAggregation:
					break;
				case MetaModelManager.enumMetaModelNature.ARSM:
					// A child ARSM model returns without creating an entity.
					if (model.HasParent)
					{
						return;
					}
					break;
				default:
					return;
			}

			using (context.ContainerWriteLock(container.ContainerReference))
			{
				// The name passed is always the EntityType constant.
				DesignPointsDataTransferDataObject dptDO = new DesignPointsDataTransferDataObject(EntityType, container);
				dptDO.Model = model.GetDataReference();
			}
		}

		public DesignPointsDataTransferDataObject(string name, DataObjectContainer cont)
			: base(name, cont)
		{
		}
	}
}
