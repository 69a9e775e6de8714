/*
 * Persists the input parameter filter of a sensitivities chart alongside the base object's saved
 * data and restores it on load, dropping one flag bit as it does so. On creation it sets the chart
 * title and, for one model type, a fixed filter value before base creation runs.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities.Collections;
using System.Collections.Generic;

namespace Melmedex.DesignXplorer.DataModel
{
    [DataEntity(EntityType, Label = "Sensitivities", MemberApplicabilityHandler = typeof(BaseSensitivityChartDataObjectMemberApplicabilityHandler), IsParameterizable = false, Exposure = default(ExposureLevel))]
    [DXChart(enumChartType.Sensitivities, IconName = "DXSensitivityChart")]
    public class SensitivitiesChartDataObject : BaseSensitivityChartDataObject
    {
        public const string EntityType = "SensitivitiesChart";
        public const string ChartTypeName = "Sensitivities";

        public SensitivitiesChartDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer) { }

        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.AugmentPersistedData(dataPairs, context);
            // Uses Add rather than the indexer, so this key must not already be present after the
            // base call.
            dataPairs.Add(nameof(InputParamFilter), InputParamFilter);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);

            // When the key is absent, the current filter value is left unchanged.
            if (dataPairs.TryGetValue(nameof(InputParamFilter), out object iFilter))
            {
                // The stored value must be a boxed int, or this cast throws.
                InputParamFilter = (int)iFilter;
                // Clears only bit 16384 and keeps every other bit; for example, 16385 becomes 1.
                InputParamFilter &= ~16384;
            }

        }

        public override void Create(IFullContext context, DataReference model)
        {
            _title = Message.Format(ChartTypeName);

            // Other model types keep whatever filter value is already set.
            if(model.Type== "SixSigmaModel")
            {
                InputParamFilter = 2097410;
            }

            base.Create(context, model);

        }
    }
}
