using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;
using Locale = Melmedex.Core.Locale.Message;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Sparse grid initialization design of experiment method container.
    /// </summary>
    [DataEntity("SPGDMethod", ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:DOE", MemberApplicabilityHandler = typeof(BaseSamplingMethodDataObjectMemberApplicabilityHandler), IsParameterizable=false, Exposure = default(ExposureLevel))]
    public class SPGDMethodDataObject : BaseDOEMethodDataObject
    {
        /// <summary>
        /// Entity type.
        /// </summary>
        public const string EntityType = "SPGDMethod";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Data object name.</param>
        /// <param name="owningContainer">The owning data object container.</param>
        public SPGDMethodDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="modelObj">The DOE model data object.</param>
        /// <param name="name">Data object name.</param>
        /// <param name="owningContainer">The owning data object container.</param>
        public SPGDMethodDataObject(DOEModelDataObject modelObj, string name, DataObjectContainer owningContainer) : base(modelObj, name, owningContainer)
        {
        }

        /// <summary>
        /// Get the DOE method version.
        /// </summary>
        public override int Version
        {
            get { return 1; }
        }

        /// <summary>
        /// DOE method caption.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string Caption()
        {
            return Locale.Format("Sparse Grid Initialization");
        }

        /// <summary>
        /// Refresh objects state on insert.
        /// </summary>
        public override void RefreshState_OnInsert()
        {
            // On insert there may be no model or parametric context yet; without this guard the
            // discrete check below would dereference null.
            if (ModelObj == null || ModelObj.ParametricContext == null) return;
            // Re-evaluates the discrete-parameter restriction as soon as the method is inserted,
            // so an existing discrete parameter blocks running immediately.
            ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_SparseGridDoesNotSupportDiscrete, ModelObj.ParametricContext.ParameterDataCache);
        }

        /// <summary>
        /// Refresh objects state on parameter data cache changed.
        /// </summary>
        /// <param name="sender">Event raiser.</param>
        /// <param name="e">Event data.</param>
        public override void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
        {
            base.RefreshState_OnParameterDataCacheChanged(sender, e);
            // Only a DesignXplorer ParameterDataCache sender carries the properties checked below;
            // any other sender is ignored after the base handling.
            var cache = sender as Melmedex.DesignXplorer.DataModel.ParameterDataCache;
            if (cache == null) return;

            // update on run now state flag;
            Dictionary<string, object> properties = e.ChangedProperties;
            string key1 = PropertiesChangedEventArgs.GetPropertyName(() => cache.EnabledParameterCount);
            string key2 = PropertiesChangedEventArgs.GetPropertyName(() => cache.HasDiscrete);
            // The restriction is re-checked only when the enabled parameter count or the discrete
            // flag changed, which avoids work on unrelated property changes.
            if (!properties.ContainsKey(key1) && !properties.ContainsKey(key2)) return;

            if (ModelObj == null) return;
            // Unlike the insert handler, this path does not guard a null ParametricContext.
            ModelObj.State.CheckCannotRunReasons(CannotRunReasons.DOE_SparseGridDoesNotSupportDiscrete, ModelObj.ParametricContext.ParameterDataCache);            
        }

        /// <summary>
        /// Get the list of active DOE method properties.
        /// </summary>
        /// <param name="data">The DOE properties data.</param>
        /// <returns></returns>
        public override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            IEnumerable<string> properties = GetApplicableMembers(data);
            return properties;
        }

        /// <summary>
        /// Push the custom DOE properties to the DOE container.
        /// </summary>
        /// <param name="context">The DOE command context.</param>
        /// <param name="modelProperties">The model properties.</param>
        public override void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            ModelObj.InitLogFile(context, false);
            // The method identifier written to the setting must match MethodType and the sampling
            // definition Id.
            ModelObj.AdaptedObject.put_Setting("ID_MethodID", "MELMEDEX_SPARSEGRID");
        }

        /// <summary>
        /// Get the DOE sampling definition.
        /// </summary>
        /// <returns></returns>
        public override BaseSamplingDefinition GetSamplingDefinition()
        {
            return _samplingDefinition;
        }

        /// <summary>
        /// One definition instance per method object, returned unchanged on every call.
        /// </summary>
        private readonly SPGSamplingDefinition _samplingDefinition = new SPGSamplingDefinition();

        /// <summary>
        /// Gets the specific DOE method type (e.g. MELMEDEX_SIMPLE)
        /// </summary>
        public override string MethodType
        {
            get { return "MELMEDEX_SPARSEGRID"; }
        }

        /// <summary>
        /// The RefreshAllPropertyEditors for this model object checks this to find out which reasons the model may fail
        /// </summary>
        public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            yield return CannotRunReasons.DOE_SparseGridDoesNotSupportDiscrete;
        }

        /// <summary>
        /// Check given can't runs options. Updates the cannotRun return flag only if the options is handled within this class.
        /// </summary>
        /// <param name="reason">Reason to check (SupportedByModelObject ones only).</param>
        /// <param name="data">Data required to evaluate the reason.</param>
        /// <param name="cannotRun">Flag specifying if the design point can't be run.</param>
        /// <returns>True if the reason was handled.</returns>
        public override bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            switch (reason)
            {
                case CannotRunReasons.DOE_SparseGridDoesNotSupportDiscrete:
                    // For this reason data[0] must be the ParameterDataCache; a different element
                    // type throws InvalidCastException.
                    ParameterDataCache cache = (ParameterDataCache)data[0];
                    // Any discrete parameter at all prevents the sparse grid design from running.
                    cannotRun = cache.HasDiscrete;
                    return true;
            }
            // Reasons not handled here are delegated so that shared base reasons still get
            // evaluated.
            return base.CheckCannotRunReasons(reason, data, out cannotRun);
        }

        /// <summary>
        /// Update Sherlock ID for context-sensitive help.
        /// </summary>
        /// <param name="reasons">The list of cannot run reasons</param>
        public override string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            // Returns the help topic for the first recognised reason; an empty result means no
            // sparse-grid-specific help applies, including when the list is empty.
            foreach (var reason in reasons)
            {
                switch (reason)
                {
                    case CannotRunReasons.DOE_SparseGridDoesNotSupportDiscrete:
                        return "wb2qh_DXDOEdisparaSpGrid";
                }
            }
            return string.Empty;
        }
    }
}
