/*
 * DOE method object whose design points come from a custom table, since HasCustomTable returns
 * true. It has no design properties of its own: PushNewProperties only initialises the model log
 * and writes the custom method ID, and preview is never offered. Its only cannot-run check blocks
 * a run while the design matrix is empty. The method ID it writes equals the Id of the
 * CustomSamplingDefinition returned by GetSamplingDefinition.
 */
using Melmedex.Core.DataSpecs;
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Represents the DOE Custom Sample
    /// </summary>
    [DataEntity(
        EntityType,
        ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:DOE",
        MemberApplicabilityHandler = typeof(BaseSamplingMethodDataObjectMemberApplicabilityHandler),
        IsParameterizable = false,
        Exposure = Core.DataSpecs.ExposureLevel.Solution
    )]
    public class CustomDOEMethodDataObject : BaseDOEMethodDataObject
    {
        private readonly CustomSamplingDefinition _samplingDefinition = new CustomSamplingDefinition();
        public const string EntityType = "CustomDOEMethod";
        public CustomDOEMethodDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        public CustomDOEMethodDataObject(DOEModelDataObject modelObj, string name, DataObjectContainer owningContainer)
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
            return Core.Locale.Message.Format("Custom");
        }

        public override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            // No local members are declared, so active properties are whatever the base class
            // reports as applicable.
            return GetApplicableMembers(data);
        }

        public override void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            // Nothing is appended to modelProperties, as this method has no local properties to
            // report.
            ModelObj.InitLogFile(context, false);
            ModelObj.AdaptedObject.Setting["ID_MethodID"] = "MELMEDEX_USER";
        }

        public override BaseSamplingDefinition GetSamplingDefinition()
        {
            return _samplingDefinition;
        }

        #region Implementaion of custom table properties
        /// <summary>
        /// Has Custom Table ? For purpose of updating table from grid data
        /// </summary>
        /// <returns></returns>
        public override bool HasCustomTable()
        {
            return true;
        }

        public override bool CanPreview(ReadOnlyDictionary<string, object> modelprops)
        {
            // Preview is refused whatever the model properties hold.
            return false;
        }
        #endregion

        #region Extra Functions
        public override string MethodType
        {
            get { return "MELMEDEX_USER"; }
        }
        #endregion

        #region Solution State Implementation
        public override IEnumerable<CannotRunReasons> CannotRunReasonsToCheck()
        {
            yield return CannotRunReasons.DOE_MatrixIsEmpty;
        }

        // Check each possible CannotRunReason that the Component could encounter...
        public override bool CheckCannotRunReasons(CannotRunReasons reason, object[] data, out bool cannotRun)
        {
            switch (reason)
            {
                // Check whether the design matrix is empty
                case CannotRunReasons.DOE_MatrixIsEmpty:
                    // data[1] must be a boolean that is true when the matrix is empty; true blocks
                    // the run. The reason counts as handled either way, so it never reaches the
                    // base check.
                    var isEmpty = (bool)data[1];
                    cannotRun = isEmpty;
                    return true;
            }

            return base.CheckCannotRunReasons(reason, data, out cannotRun);
        }

        public override string UpdateQuickHelpId(IEnumerable<CannotRunReasons> reasons)
        {
            foreach (CannotRunReasons reason in reasons)
            {
                // Returns the custom matrix help ID for the first empty-matrix reason found,
                // otherwise an empty string.
                switch (reason)
                {
                    case CannotRunReasons.DOE_MatrixIsEmpty:
                        return "wb2qh_DXDOEcustommatrix";
                }
            }

            return string.Empty;
        }
        #endregion
    }
}
