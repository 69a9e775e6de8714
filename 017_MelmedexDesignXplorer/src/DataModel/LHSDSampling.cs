/*
 * Holds the settings of a Latin Hypercube sampling design-of-experiments method (sample type,
 * sample count, random seed) and copies them between this object, a metamodel's named settings and
 * property dictionaries. Values come in through the Retrieve methods or SetWritableProperties.
 * PushNewProperties writes only the currently applicable ones back, together with a fixed method
 * ID. A single cannot-run rule blocks running when more than 20 enabled inputs meet the CCD sample
 * type. That rule is re-evaluated on insert, on a SampType change and on a change in the enabled
 * parameter count. A small sampling definition class supplies the same method ID and caption.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.Locale;
    using Melmedex.DesignXplorer.MetaModelManager;
    using Melmedex.DesignXplorer.Utils;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using System.Linq.Expressions;

    /// <summary>
    /// The attribute registers the entity under EntityType, marks it as not parameterizable and
    /// hands member applicability to the shared sampling handler.
    /// </summary>
    [DataEntity(LHSDMethodDataObject.EntityType,
                IsParameterizable = false,
                MemberApplicabilityHandler = typeof(BaseSamplingMethodDataObjectMemberApplicabilityHandler),
                ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:DOE")]
    public class LHSDMethodDataObject : BaseDOEMethodDataObject
    {
        public const string EntityType = "LHSDMethod";

        /// <summary>
        /// CCDSamples is the default, which is also the only type that CheckCannotRunReasons can
        /// block.
        /// </summary>
        [Spec(Label = "Samples Type", Group = "Design of Experiments", Default = enumNumSampType.CCDSamples,
            OptionLabels = new string[] {
            "CCD Samples",
            "Linear Model Samples",
            "Pure Quadratic Model Samples",
            "Full Quadratic Model Samples",
            "User-Defined Samples" })]
        public enumNumSampType SampType;

        /// <summary>
        /// This value only matters when SampType is UserDefSamples, because otherwise
        /// GetApplicableMembers omits it and PushNewProperties never writes it.
        /// </summary>
        [Spec(Label = "Number of Samples", Group = "Design of Experiments", Default = 10, Min = 1)]
        public int NumSamp;

        [Spec(Label = "Random Generator Seed", Group = "Design of Experiments", Default = 0)]
        public int RandomGeneratorSeed;

        /// <summary>
        /// One instance per data object, handed out unchanged by GetSamplingDefinition.
        /// </summary>
        readonly LHSDSamplingDefinition _samplingDefinition = new LHSDSamplingDefinition();

        public LHSDMethodDataObject(string name, DataObjectContainer owningContainer)
        : base(name, owningContainer) { }

        public LHSDMethodDataObject(DOEModelDataObject modelObj, string name, DataObjectContainer owningContainer)
            : base(modelObj, name, owningContainer)
        { }

        public override int Version { get { return 1; } }

        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, Object> propertyChanges)
        {
            if (propertyChanges.Count > 0)
            {
                // Only a SampType change triggers the recheck, since the cannot-run rule reads
                // SampType; the null guards let the check be skipped when no model or parametric
                // context is attached yet.
                bool SampTypeChanged = propertyChanges.ContainsKey("SampType");
                if (SampTypeChanged && ModelObj != null && ModelObj.ParametricContext != null)
                {
                    ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_LHSCCDTooManyInputParameters, ModelObj.ParametricContext.ParameterDataCache);
                }
            }
            // The base class still processes every change, including SampType, after the recheck.
            base.HandlePropertyChanges(propertyChanges);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string Caption()
        {
            return Message.Format("Latin Hypercube Sampling Design");
        }

        public override void RefreshState_OnInsert()
        {
            // Evaluating on insert flags an already invalid combination, such as the CCDSamples
            // default with many inputs, before any property is edited.
            if (ModelObj != null && ModelObj.ParametricContext != null)
            {
                ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_LHSCCDTooManyInputParameters, ModelObj.ParametricContext.ParameterDataCache);
            }
        }

        public override void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
            base.RefreshState_OnParameterDataCacheChanged(sender, e);

            ParameterDataCache cache = sender as ParameterDataCache;

            if (cache != null)
            {
                Dictionary<string, Object> changes = e.ChangedProperties;
                // The key is taken from an expression on the cache property, so it matches the
                // name the cache reports in ChangedProperties.
                string changeProperty = PropertiesChangedEventArgs.GetPropertyName(() => cache.EnabledParameterCount);

                if (changes.ContainsKey(changeProperty))
                {
                    if(ModelObj != null)
                    {
                        ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_LHSCCDTooManyInputParameters, ModelObj.ParametricContext.ParameterDataCache);
                    }
                }
            }
        }

        public override void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrievePropertiesValues(metamodel);
            // The casts expect the settings to come back boxed as the enum and int; any other
            // boxed type throws InvalidCastException.
            this.SampType = (enumNumSampType)metamodel.get_Setting("ID_OSFD_SAMPLES_TYPE");
            this.NumSamp = (int)metamodel.get_Setting("ID_OSFD_NUM_SAMPLES");

            this.RandomGeneratorSeed = (int)metamodel.get_Setting("ID_DOE_SEED_VALUE");
        }

        public override void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrieveReadOnlyPropertiesValues(metamodel);
            this.SampType = (enumNumSampType)metamodel.get_Setting("ID_OSFD_SAMPLES_TYPE");
            this.NumSamp = (int)metamodel.get_Setting("ID_OSFD_NUM_SAMPLES");

            this.RandomGeneratorSeed = (int)metamodel.get_Setting("ID_DOE_SEED_VALUE");
        }

        /// <summary>
        /// All three keys are read unconditionally, so NumSamp must be present even when SampType
        /// makes it inapplicable.
        /// </summary>
        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, Object> properties)
        {
            this.SampType = (enumNumSampType)properties["SampType"];
            this.NumSamp = (int)properties["NumSamp"];

            this.RandomGeneratorSeed = (int)properties["RandomGeneratorSeed"];
        }

        /// <summary>
        /// The order is SampType, then RandomGeneratorSeed, then NumSamp only for UserDefSamples.
        /// For example, CCDSamples yields two names and UserDefSamples yields three.
        /// </summary>
        public override IEnumerable<string> GetApplicableMembers(IDictionary<string, Object> data)
        {
            yield return "SampType";
            yield return "RandomGeneratorSeed";
            if ((enumNumSampType)data["SampType"] == enumNumSampType.UserDefSamples)
            {
                yield return "NumSamp";
            }
        }

        public override IEnumerable<string> GetActiveProperties(IDictionary<string, Object> data)
        {
            return GetApplicableMembers(data);
        }

        public override void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            // The snapshot is taken under a read lock so the listed values come from one
            // consistent state.
            ReadOnlyDictionary<string, Object> current;

            using (Container.LockForReads(context))
            {
                current = GetProperties();
            }

            foreach (string memberName in GetApplicableMembers(current))
            {
                Object value = current[memberName];
                // The pair records the snapshot value as text, with null becoming an empty string,
                // while the switch below writes the field value into the metamodel setting.
                modelProperties.Add(new Pair<string, string>(memberName, value == null ? string.Empty : value.ToString()));
                switch (memberName)
                {
                    case "SampType":
                        ModelObj.AdaptedObject.put_Setting("ID_OSFD_SAMPLES_TYPE", SampType);
                        break;
                    case "NumSamp":
                        ModelObj.AdaptedObject.put_Setting("ID_OSFD_NUM_SAMPLES", NumSamp);
                        break;
                    case "RandomGeneratorSeed":
                        ModelObj.AdaptedObject.put_Setting("ID_DOE_SEED_VALUE", RandomGeneratorSeed);
                        break;
                    default:
                        break;
                }
            }

            // The log file is initialised and the method ID written only after the per-member
            // settings, and the ID string equals MethodType.
            ModelObj.InitLogFile(context, false);
            ModelObj.AdaptedObject.put_Setting("ID_MethodID", "MELMEDEX_LHS");
        }

        public override BaseSamplingDefinition GetSamplingDefinition()
        {
            return _samplingDefinition;
        }

        public override string MethodType { get { return "MELMEDEX_LHS"; } }

        /// <summary>
        /// Keys other than the three known ones are ignored here, and the base class then receives
        /// the full dictionary.
        /// </summary>
        public override void RetrievePropertiesValuesFromDictionary(ReadOnlyDictionary<string, Object> allModelProperties)
        {
            foreach (KeyValuePair<string, Object> propertie in allModelProperties)
            {
                switch (propertie.Key)
                {
                    case "SampType":
                        SampType = (enumNumSampType)propertie.Value;
                        break;
                    case "NumSamp":
                        NumSamp = (int)propertie.Value;
                        break;
                    case "RandomGeneratorSeed":
                        RandomGeneratorSeed = (int)propertie.Value;
                        break;
                    default:
                        break;
                }
            }

            base.RetrievePropertiesValuesFromDictionary(allModelProperties);
        }

        public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
             yield return CannotRunReasons.DOE_LHSCCDTooManyInputParameters;
        }

        /// <summary>
        /// Returning true means this reason was handled here. data[0] must be a ParameterDataCache.
        /// For example, 21 enabled inputs with CCDSamples gives cannotRun true, 20 inputs gives
        /// false, and 21 inputs with UserDefSamples also gives false.
        /// </summary>
        public override bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            switch (reason)
            {
                case CannotRunReasons.DOE_LHSCCDTooManyInputParameters:
                    ParameterDataCache paramCache = (ParameterDataCache)data[0];
                    int varUIEnabledParameterCount = paramCache.EnabledInputCount;

                    // The limit is strictly greater than 20, so exactly 20 enabled inputs still
                    // allow CCD samples.
                    cannotRun =
                        (varUIEnabledParameterCount > 20) && (this.SampType == enumNumSampType.CCDSamples);

                    return true;
                default:
                    // Unrecognised reasons are passed to the base class, which sets cannotRun.
                    return base.CheckCannotRunReasons(reason, data, out cannotRun);
            }
        }

        public override string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            // The first reason that has a quick-help ID wins, and later reasons are not examined.
            foreach (CannotRunReasons reason in reasons)
            {
                switch (reason)
                {
                    case CannotRunReasons.DOE_LHSCCDTooManyInputParameters:
                        return QuickHelpIds.DOE_LHSCCDTooManyInputParameters;
                    default:
                        break;
                }
            }

            // An empty string means none of the given reasons has a specific quick-help entry.
            return "";
        }
    }
}

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Its Id matches the data object's MethodType and setting value. Its caption is returned as a
    /// literal rather than through Message.Format.
    /// </summary>
    public class LHSDSamplingDefinition : BaseSamplingDefinition
    {
        public override string Id()
        {
            return "MELMEDEX_LHS";
        }

        public override string Caption()
        {
            return "Latin Hypercube Sampling Design";
        }
    }
}
