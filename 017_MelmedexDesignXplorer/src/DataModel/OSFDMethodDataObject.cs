/*
 * Holds the settings of an optimal space-filling sampling method as a data object and keeps them
 * in step with the adapted model object. Values enter from metamodel settings, from property
 * dictionaries or from direct writes, and PushNewProperties writes the applicable ones back under
 * the same setting keys, then stamps the method id. Two cannot-run reasons, about too few
 * user-defined samples and about too many inputs for CCD samples, are rechecked through the model
 * state in three cases: when SampType or NumSamp change, on insert, or when the enabled input
 * count changes. CheckCannotRunReasons computes both reasons from the ParameterDataCache passed as
 * data[0]. The OSFDSamplingDefinition at the end supplies the id and caption returned by
 * GetSamplingDefinition.
 */
#region Using directives

using System;
using System.Collections.Generic;
using Microsoft.CSharp;
using System.ComponentModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System.Linq.Expressions;

#endregion

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// The entity name here matches EntityType, and deciding which members apply is delegated to
    /// the handler type named in the attribute.
    /// </summary>
    [DataEntity("OSFDMethod",
        ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:DOE",
        MemberApplicabilityHandler = typeof(BaseSamplingMethodDataObjectMemberApplicabilityHandler),
        IsParameterizable = false,
        Exposure = ExposureLevel.Manual)]
    public class OSFDMethodDataObject : BaseDOEMethodDataObject
    {
        public const string EntityType = "OSFDMethod";
        
        [Spec(Label = "Design Type", Group = "Design of Experiments",
            Default = DOEModelDataObject.enumOptimalSpaceFillingType.eSFDTYPE_MDIST,
            Exposure = ExposureLevel.Manual)]
        public DOEModelDataObject.enumOptimalSpaceFillingType OSFDType;
        
        [Spec(Label = "Maximum Number Of Cycles", Group = "Design of Experiments",
            Default = 10, Min = 1,
            Exposure = ExposureLevel.Manual)]
        public int MaxNumCycles;

        /// <summary>
        /// Only eNST_UDSAMPLES makes NumSamp applicable, and CCD samples are refused once more than
        /// 20 inputs are enabled.
        /// </summary>
        [Spec(Label = "Samples Type", Group = "Design of Experiments", Default = Utils.enumNumSampType.eNST_CCDSAMPLES,
            OptionLabels = new string[] { "CCD Samples", "Linear Model Samples", "Pure Quadratic Model Samples", "Full Quadratic Model Samples", "User-Defined Samples" },
            Exposure = ExposureLevel.Manual)]
        public enumNumSampType SampType;

        /// <summary>
        /// Used only for user-defined samples, where it must be strictly greater than the enabled
        /// input count: with 5 inputs, 5 samples cannot run and 6 can.
        /// </summary>
        [Spec(Label = "Number of Samples", Group = "Design of Experiments", Default = 10, Min = 1,
            Exposure = ExposureLevel.Manual)]
        public int NumSamp;

        /// <summary>
        /// Stored under the general DOE seed key ID_DOE_SEED_VALUE rather than an OSFD-prefixed
        /// key.
        /// </summary>
        [Spec(Label = "Random Generator Seed", Group = "Design of Experiments",
            Default = 0,
            Exposure = ExposureLevel.Manual)]
        public int RandomGeneratorSeed;

        /// <summary>
        /// One instance per data object, handed out by every GetSamplingDefinition call.
        /// </summary>
        private readonly OSFDSamplingDefinition _samplingDefinition = new OSFDSamplingDefinition();

        public OSFDMethodDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
        }

        public OSFDMethodDataObject(DOEModelDataObject modelObj, string name, DataObjectContainer owningContainer)
            : base(modelObj, name, owningContainer)
        {
        }

        public override int Version
        {
            get { return 1; }
        }

        /// <summary>
        /// The recheck happens before base handling and only when SampType or NumSamp is among the
        /// changes; it is skipped without a model or parametric context.
        /// </summary>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            if (propertyChanges.Count > 0)
            {
                bool isSampTypeChanged = propertyChanges.ContainsKey("SampType");
                bool isNumSampChanged = propertyChanges.ContainsKey("NumSamp");

                if (isSampTypeChanged || isNumSampChanged)
                {
                    if (ModelObj != null && ModelObj.ParametricContext != null)
                    {
                        ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_OSFCCDTooManyInputParameters,
                            ModelObj.ParametricContext.ParameterDataCache);

                        ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_UserDefinedOSFHasNotEnoughSamples,
                            ModelObj.ParametricContext.ParameterDataCache);
                    }
                }
            }

            // Reached even for an empty change set.
            base.HandlePropertyChanges(propertyChanges);
        }

        public override string Caption()
        {
            return Message.Format("Optimal Space-Filling Design");
        }

        /// <summary>
        /// Evaluates both reasons once so a newly inserted method reflects the current input count.
        /// </summary>
        public override void RefreshState_OnInsert()
        {
            if (ModelObj != null && ModelObj.ParametricContext != null)
            {
                ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_OSFCCDTooManyInputParameters,
                    ModelObj.ParametricContext.ParameterDataCache);

                ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_UserDefinedOSFHasNotEnoughSamples,
                    ModelObj.ParametricContext.ParameterDataCache);
            }
        }

        public override void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
            base.RefreshState_OnParameterDataCacheChanged(sender, e);

            // Only events raised by a ParameterDataCache are handled here; other senders get just
            // the base handling.
            var cache = sender as ParameterDataCache;

            if (cache != null)
            {
                Dictionary<string, object> properties = e.ChangedProperties;
                // The lambda gives the property name as a string, matching the keys in
                // ChangedProperties.
                string member = PropertiesChangedEventArgs.GetPropertyName(() => cache.EnabledInputCount);

                // Both reasons depend on the enabled input count, so other cache changes leave
                // them alone.
                if (properties.ContainsKey(member) && ModelObj != null)
                {
                    ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_OSFCCDTooManyInputParameters,
                        ModelObj.ParametricContext.ParameterDataCache);

                    ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_UserDefinedOSFHasNotEnoughSamples,
                        ModelObj.ParametricContext.ParameterDataCache);
                }
            }
        }

        public override void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrievePropertiesValues(metamodel);
            // Reads the same five setting keys that PushNewProperties writes, with OSFDType read
            // as an int first and then converted to the enum.
            OSFDType = (DOEModelDataObject.enumOptimalSpaceFillingType)(int)metamodel.Setting["ID_OSFD_TYPE"];
            MaxNumCycles = (int)metamodel.Setting["ID_OSFD_MAX_NUM_CYCLES"];
            SampType = (Utils.enumNumSampType)metamodel.Setting["ID_OSFD_SAMPLES_TYPE"];
            NumSamp = (int)metamodel.Setting["ID_OSFD_NUM_SAMPLES"];
            RandomGeneratorSeed = (int)metamodel.Setting["ID_DOE_SEED_VALUE"];
        }

        /// <summary>
        /// Performs the same reads as RetrievePropertiesValues after the base read-only retrieval.
        /// </summary>
        public override void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrieveReadOnlyPropertiesValues(metamodel);
            OSFDType = (DOEModelDataObject.enumOptimalSpaceFillingType) (int)metamodel.Setting["ID_OSFD_TYPE"];
            MaxNumCycles = (int)metamodel.Setting["ID_OSFD_MAX_NUM_CYCLES"];
            SampType = (Utils.enumNumSampType)metamodel.Setting["ID_OSFD_SAMPLES_TYPE"];
            NumSamp = (int)metamodel.Setting["ID_OSFD_NUM_SAMPLES"];
            RandomGeneratorSeed = (int)metamodel.Setting["ID_DOE_SEED_VALUE"];
        }

        /// <summary>
        /// Expects all five keys in the dictionary and does not call the base implementation.
        /// </summary>
        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            OSFDType = (DOEModelDataObject.enumOptimalSpaceFillingType)properties["OSFDType"];
            MaxNumCycles = (int)properties["MaxNumCycles"];
            SampType = (enumNumSampType)properties["SampType"];
            NumSamp = (int)properties["NumSamp"];
            RandomGeneratorSeed = (int)properties["RandomGeneratorSeed"];
        }

        /// <summary>
        /// data must contain SampType; the yield order fixes the order in which PushNewProperties
        /// emits members.
        /// </summary>
        public override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            yield return "OSFDType";
            yield return "MaxNumCycles";
            yield return "SampType";
            yield return "RandomGeneratorSeed";

            if ((enumNumSampType)data["SampType"] == enumNumSampType.eNST_UDSAMPLES)
                yield return "NumSamp";
        }

        /// <summary>
        /// Every applicable member is also treated as active.
        /// </summary>
        public override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            return GetApplicableMembers(data);
        }

        public override void PushNewProperties(IFullContext context, List<Pair<string /*Name*/, string /*Value*/>> modelProperties)
        {
            ReadOnlyDictionary<string, object> data;

            // The lock covers only the snapshot; the settings written below come from the fields,
            // not from data.
            using (Container.LockForReads(context))
                data = GetProperties();

            foreach (string member in GetApplicableMembers(data))
            {
                object val = data[member];
                // A null value is recorded as an empty string.
                modelProperties.Add(new Pair<string, string>(member, val == null ? string.Empty : val.ToString()));

                // NumSamp reaches the adapted object only for user-defined samples, so for other
                // types its earlier setting there stays untouched.
                switch (member)
                {
                    case "OSFDType":
                        ModelObj.AdaptedObject.put_Setting("ID_OSFD_TYPE", OSFDType);
                        break;
                    case "MaxNumCycles":
                        ModelObj.AdaptedObject.put_Setting("ID_OSFD_MAX_NUM_CYCLES", MaxNumCycles);
                        break;
                    case "SampType":
                        ModelObj.AdaptedObject.put_Setting("ID_OSFD_SAMPLES_TYPE", SampType);
                        break;
                    case "NumSamp":
                        ModelObj.AdaptedObject.put_Setting("ID_OSFD_NUM_SAMPLES", NumSamp);
                        break;
                    case "RandomGeneratorSeed":
                        ModelObj.AdaptedObject.put_Setting("ID_DOE_SEED_VALUE", RandomGeneratorSeed);
                        break;
                }
            }

            ModelObj.InitLogFile(context, false);

            // The method id must match MethodType and the sampling definition Id, all
            // "MELMEDEX_OSFD".
            ModelObj.AdaptedObject.put_Setting("ID_MethodID", "MELMEDEX_OSFD");
        }

        public override BaseSamplingDefinition GetSamplingDefinition()
        {
            return _samplingDefinition;
        }

        public override string MethodType
        {
            get { return "MELMEDEX_OSFD"; }
        }

        /// <summary>
        /// Keys not listed are ignored here and left for the base call that follows.
        /// </summary>
        public override void RetrievePropertiesValuesFromDictionary(ReadOnlyDictionary<string, object> allModelProperties)
        {
            foreach (var kvp in allModelProperties)
            {
                switch (kvp.Key)
                {
                    case "OSFDType":
                        OSFDType = (DOEModelDataObject.enumOptimalSpaceFillingType)kvp.Value;
                        break;
                    case "MaxNumCycles":
                        MaxNumCycles = (int)kvp.Value;
                        break;
                    case "SampType":
                        SampType = (Utils.enumNumSampType)kvp.Value;
                        break;
                    case "NumSamp":
                        NumSamp = (int)kvp.Value;
                        break;
                    case "RandomGeneratorSeed":
                        RandomGeneratorSeed = (int)kvp.Value;
                        break;
                }
            }

            base.RetrievePropertiesValuesFromDictionary(allModelProperties);
        }

        /// <summary>
        /// These two reasons are the ones CheckCannotRunReasons answers itself.
        /// </summary>
        public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            yield return CannotRunReasons.DOE_UserDefinedOSFHasNotEnoughSamples;
            yield return CannotRunReasons.DOE_OSFCCDTooManyInputParameters;
        }

        /// <summary>
        /// Returning true marks the reason as handled here; any other reason goes to the base.
        /// data[0] must be a ParameterDataCache.
        /// </summary>
        public override bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            switch (reason)
            {
                case CannotRunReasons.DOE_UserDefinedOSFHasNotEnoughSamples:
                {
                    var cache = (ParameterDataCache) data[0];
                    int i = cache.EnabledInputCount;
                    // With user-defined samples and 4 enabled inputs, NumSamp 4 gives cannotRun
                    // true and NumSamp 5 gives false; other sample types never trip this reason.
                    cannotRun = SampType == enumNumSampType.eNST_UDSAMPLES && !(NumSamp > i);
                }
                    return true;
                case CannotRunReasons.DOE_OSFCCDTooManyInputParameters:
                {
                    var cache = (ParameterDataCache) data[0];
                    int i = cache.EnabledInputCount;
                    // 21 enabled inputs with CCD samples cannot run, 20 can, and other sample
                    // types are not limited here.
                    cannotRun = i > 20 && SampType == enumNumSampType.eNST_CCDSAMPLES;
                }
                    return true;
            }

            return base.CheckCannotRunReasons(reason, data, out cannotRun);
        }

        /// <summary>
        /// The first recognized reason in enumeration order chooses the help id, and unrecognized
        /// reasons are skipped; with none recognized the result is an empty string.
        /// </summary>
        public override string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            foreach (CannotRunReasons reason in reasons)
            {
                switch (reason)
                {
                    case CannotRunReasons.DOE_UserDefinedOSFHasNotEnoughSamples:
                        return "wb2qh_DXDOEcustomosf";
                    case CannotRunReasons.DOE_OSFCCDTooManyInputParameters:
                        return QuickHelpIds.DOE_OSFCCDTooManyInputParameters;
                }
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Its Id equals MethodType and the ID_MethodID value written by PushNewProperties.
    /// </summary>
    public class OSFDSamplingDefinition : BaseSamplingDefinition
    {
        public override string Id()
        {
            return "MELMEDEX_OSFD";
        }

        public override string Caption()
        {
            return "Optimal Space-Filling Design";
        }
    }
}
