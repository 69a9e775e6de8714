/*
 * Central composite design (CCD) method object for a DOE model. It holds the design type and the
 * template type, and moves them between the metamodel settings, a property dictionary and the
 * adapted model object. GetApplicableMembers decides which of the two values are shown and pushed.
 * PushNewProperties writes the applicable ones into the adapted object's settings and then sets
 * the method ID. A run is blocked when more than 20 inputs are enabled; that check runs on insert
 * and again whenever the parameter data cache reports a change in EnabledParameterCount.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Represents DOE Model
    /// </summary>
    [DataEntity(
        EntityType,
        ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:DOE",
        MemberApplicabilityHandler = typeof(BaseSamplingMethodDataObjectMemberApplicabilityHandler),
        IsParameterizable = false,
        Exposure = Core.DataSpecs.ExposureLevel.Solution
    )]
    public class CCDMethodDataObject : BaseDOEMethodDataObject
    {
        /// <summary>
        /// One sampling definition per method object, and GetSamplingDefinition returns this same
        /// instance each time. Its input limit of 20 equals the threshold used in
        /// CheckCannotRunReasons.
        /// </summary>
        private readonly CCDSamplingDefinition _samplingDefinition = new CCDSamplingDefinition();
        public const string EntityType = "CCDMethod";
        public CCDMethodDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        public CCDMethodDataObject(DOEModelDataObject modelObj, string name, DataObjectContainer owningContainer)
           : base(modelObj, name, owningContainer)
        {
        }

        public override int Version
        {
            get { return 1; }
        }

        /// <summary>
        /// Title.
        /// Used for display.
        /// </summary>
        /// <returns>The title.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string Caption()
        {
            return Core.Locale.Message.Format("Central Composite Design");
        }

        /// <summary>
        /// Defaults to the automatic design type. The value chosen here decides whether
        /// CCDTemplateType is applicable at all.
        /// </summary>
        [Spec(
            Label = "Design Type",
            Group = "Design of Experiments",            
            Default = DOEModelDataObject.enumCentralCompositeDesignType.eCCDTYPE_AUTO,
            Exposure = Core.DataSpecs.ExposureLevel.Solution)]
        public DOEModelDataObject.enumCentralCompositeDesignType CCDType;        

        /// <summary>
        /// Applicable, and so pushed to the adapted object, only when CCDType is face centered or
        /// circumscribed. For any other type its setting in the adapted object is left as it was.
        /// </summary>
        [Spec(
            Label = "Template Type",
            Group = "Design of Experiments",            
            Default = enumCCDTemplateType.Standard,
            OptionLabels = new[] { "Standard", "Enhanced" },
            Exposure = Core.DataSpecs.ExposureLevel.Solution)]
        public enumCCDTemplateType CCDTemplateType;

        public override void RefreshState_OnInsert()
        {
            // Both ModelObj and its parametric context must exist before the check can read the
            // parameter data cache. If either is missing, insertion skips the check.
            if (ModelObj != null && ModelObj.ParametricContext != null)
                ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_CCDTooManyInputParameters, ModelObj.ParametricContext.ParameterDataCache);
        }

        public override void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
            // Base handling runs first. The local check then reacts only when the sender is a
            // ParameterDataCache and EnabledParameterCount is among the changed properties, so
            // other property changes don't re-run the input count check.
            base.RefreshState_OnParameterDataCacheChanged(sender, e);

            ParameterDataCache parameterDataCache = sender as ParameterDataCache;
            if (parameterDataCache != null)
            {
                // If the input range count has changed
                if ((e.ChangedProperties.ContainsKey(PropertiesChangedEventArgs.GetPropertyName(() => parameterDataCache.EnabledParameterCount))))
                {
                    if (ModelObj != null)
                        ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_CCDTooManyInputParameters, ModelObj.ParametricContext.ParameterDataCache);
                }
            }
        }

        public override void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrievePropertiesValues(metamodel);
            // Base values are read first, then the two design settings are unboxed from the
            // metamodel settings into the enum fields.
            CCDType = (DOEModelDataObject.enumCentralCompositeDesignType)metamodel.Setting[KeyWords.ID_CCD_TYPE];            
            CCDTemplateType = (enumCCDTemplateType)metamodel.Setting[KeyWords.ID_CCD_TEMPLATE_TYPE];
        }

        public override void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrieveReadOnlyPropertiesValues(metamodel);
            // Mirrors RetrievePropertiesValues for the read-only path, so both paths leave the two
            // fields set from the same settings.
            CCDType = (DOEModelDataObject.enumCentralCompositeDesignType)metamodel.Setting[KeyWords.ID_CCD_TYPE];            
            CCDTemplateType = (enumCCDTemplateType)metamodel.Setting[KeyWords.ID_CCD_TEMPLATE_TYPE];
        }

        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            // Only the two local fields are set here; unlike the retrieve methods, no base call is
            // made.
            CCDType = (DOEModelDataObject.enumCentralCompositeDesignType)properties["CCDType"];
            CCDTemplateType = (enumCCDTemplateType)properties["CCDTemplateType"];
        }

        public override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            // CCDType is applicable for every design type, and the template type is added only for
            // face centered or circumscribed. For example, an automatic design yields just
            // CCDType.
            yield return "CCDType"; 

            // Template type is only shown for the face centered and circumscribed design types
            if ((DOEModelDataObject.enumCentralCompositeDesignType)data["CCDType"] == DOEModelDataObject.enumCentralCompositeDesignType.eCCDTYPE_FACE ||
               ((DOEModelDataObject.enumCentralCompositeDesignType)data["CCDType"] == DOEModelDataObject.enumCentralCompositeDesignType.eCCDTYPE_CIRCUMSCRIBED))
                yield return "CCDTemplateType";
        }

        public override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            // Active properties are exactly the applicable ones, so a hidden template type is also
            // inactive.
            return GetApplicableMembers(data);
        }

        public override void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            ReadOnlyDictionary<string, object> d;

            // The property snapshot is taken under the container's read lock; the settings writes
            // below work from that snapshot after the lock is released.
            using (Container.LockForReads(context))
            {
                d = GetProperties();
            }

            // Each applicable member is added to modelProperties as a name and string pair, with
            // null sent as an empty string, and is also copied into the adapted object's settings.
            // For example, a face centered design pushes both members, while an automatic design
            // pushes only CCDType.
            foreach (string member in GetApplicableMembers(d))
            {
                object value = d[member];
                modelProperties.Add(new Pair<string, string>(member, value == null ? string.Empty : value.ToString()));

                switch (member)
                {
                    case "CCDType":
                        ModelObj.AdaptedObject.Setting["ID_CCD_TYPE"] = value;
                        break;
                    case "CCDTemplateType":
                        ModelObj.AdaptedObject.Setting["ID_CCD_TEMPLATE_TYPE"] = value;
                        break;
                }
            }

            // The log file is initialised and the method ID set after the loop, whichever members
            // were pushed.
            ModelObj.InitLogFile(context, false);
            ModelObj.AdaptedObject.Setting["ID_MethodID"] = "MELMEDEX_CCD";
        }


        public override BaseSamplingDefinition GetSamplingDefinition()
        {
            return _samplingDefinition;
        }

        public override string MethodType
        {
            get { return "MELMEDEX_CCD"; }
        }

        #region Private Functions
        public override void RetrievePropertiesValuesFromDictionary(ReadOnlyDictionary<string, object> allModelProperties)
        {
            // Retrieve from dictionary all local properties info.
            foreach (KeyValuePair<string, object> property in allModelProperties)
            {
                // Keys other than the two local ones are ignored, and a key that is absent leaves
                // its field unchanged. Local values are read before the base class reads its own
                // from the same dictionary.
                switch (property.Key)
                {
                    case "CCDType":
                        CCDType = (DOEModelDataObject.enumCentralCompositeDesignType)property.Value;
                        break;
                    case "CCDTemplateType":
                        CCDTemplateType = (enumCCDTemplateType)property.Value;
                        break;
                }
            }

            // Retrieve from dictionary base properties                
            base.RetrievePropertiesValuesFromDictionary(allModelProperties);
        }
        #endregion

        #region Solution State Implementation
        public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            // Only the too-many-inputs reason is listed, matching the one case
            // CheckCannotRunReasons handles locally.
            yield return CannotRunReasons.DOE_CCDTooManyInputParameters;
        }

        // Check each possible CannotRunReason that the Component could encounter...
        public override bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            // Returning true marks the reason as handled here, with cannotRun carrying the
            // verdict. Any other reason goes to the base class.
            switch (reason)
            {
                // Check that the number of enabled inputs does not exceed the CCD limit
                case CannotRunReasons.DOE_CCDTooManyInputParameters:
                    // data[0] must be the parameter data cache. The run is blocked only when
                    // enabled inputs exceed 20: 20 inputs pass, 21 block.
                    ParameterDataCache cache = (ParameterDataCache)data[0];
                    int EnabledInputsCount = cache.EnabledInputCount;
                    cannotRun = (EnabledInputsCount > 20);
                    return true;
            }

            return base.CheckCannotRunReasons(reason, data, out cannotRun);
        }

        public override string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            // The first reason with a known help ID wins. An empty or unmatched sequence gives an
            // empty string.
            foreach (CannotRunReasons reason in reasons)
            {
                switch (reason)
                {
                    case CannotRunReasons.DOE_CCDTooManyInputParameters:
                        return QuickHelpIds.DOE_CCDTooManyInputParameters;
                }
            }

            return string.Empty;
        }


        #endregion
    }
}
