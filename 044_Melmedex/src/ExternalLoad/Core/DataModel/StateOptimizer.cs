using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Units.Commands;
using Melmedex.Units.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalLoad.Common;

namespace Melmedex.ExternalLoad.Core.DataModel {
    internal class StateOptimizer {
        internal static void Migrate(PersistenceContext context, Addin addin) {
            Version optimizeInputPropertiesVersion = new Version(1, 1, 1, 1);
            if (addin.PersistedVersion >= optimizeInputPropertiesVersion)
			{
				return;
			}

            UpdateExpressionsState(context);
		}

        private static void UpdateExpressionsState(PersistenceContext context) {
			foreach (DataContainerReference setupContainerReference in context.CommandContext.Project.GetContainersByType("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
			{
				UpdateExpressionsState(context.CommandContext, setupContainerReference);
			}
		}

        private static void UpdateExpressionsState(IFullContext context, DataContainerReference setupContainerReference) {
			if (context == null || setupContainerReference == null)
			{
				return;
			}

			// A setup container without external load data has nothing to refresh, so it is
			// skipped.
			DataReference extLoadDataReference = CommonHelper.GetExternalLoadDataReference(context, setupContainerReference);
			if (extLoadDataReference == null)
			{
				return;
			}

			List<DataReference> filesData = DataModelHelper.GetProperty<List<DataReference>>(context, extLoadDataReference, "FilesData");
			foreach (DataReference fileDataReference in filesData)
			{
				DataReference fileDataProperty = DataModelHelper.GetProperty<DataReference>(context, fileDataReference, "FileDataProperty");
				// File entries with no property object are skipped rather than bound.
				if (fileDataProperty != null)
				{
					ExternalLoadFileDataProperty extLoadFileData = context.Project.Bind<ExternalLoadFileDataProperty>(fileDataProperty);
					// The dimension type is read once and reused for every axis, since each
					// evaluation takes it as input.
					DimensionsType dimensionType = extLoadFileData.Dimensions;
					string value = extLoadFileData.ScaleX;
					ExpressionResults result = ExternalDataHelper.EvaluateExpression(value, dimensionType);
					extLoadFileData.ScaleXValid = result.ValidExpression;
					extLoadFileData.ScaleXToolTip = result.ToolTipMessage;
					value = extLoadFileData.ScaleY;
					result = ExternalDataHelper.EvaluateExpression(value, dimensionType);
					extLoadFileData.ScaleYValid = result.ValidExpression;
					extLoadFileData.ScaleYToolTip = result.ToolTipMessage;
					// Only 3D data has a Z scale, so for other dimension types ScaleZValid and
					// ScaleZToolTip keep their stored values.
					if (dimensionType == DimensionsType.Dimension3D)
					{
						value = extLoadFileData.ScaleZ;
						result = ExternalDataHelper.EvaluateExpression(value, dimensionType);
						extLoadFileData.ScaleZValid = result.ValidExpression;
						extLoadFileData.ScaleZToolTip = result.ToolTipMessage;
					}
				}
			}
		}
    }
}
