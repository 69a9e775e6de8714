/*
 * DOE method object that combines a custom table with one integer setting, the total number of
 * samples. That value moves between the metamodel settings, a property dictionary and the adapted
 * model object. Refresh re-reads it from the adapted object's settings under the add-in lock and
 * raises 0 to 1. PushNewProperties writes it back together with the method ID, and CanPreview
 * compares it with the minimum number of design points per combination.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Represents the DOE Custom + Sample
    /// </summary>   
    [DataEntity(
       EntityType,
       ContainerTypes = "Melmedex.DesignXplorer.Commands.Addin:DOE",
       MemberApplicabilityHandler = typeof(BaseSamplingMethodDataObjectMemberApplicabilityHandler),
       IsParameterizable = false,
       Exposure = Core.DataSpecs.ExposureLevel.Solution)]
    public class CustomDOEPlusSamplingDataObject : BaseDOEMethodDataObject
    {
        private readonly CustomDOEPlusSamplingDefinition _samplingDefinition = new CustomDOEPlusSamplingDefinition();
        public const string EntityType = "CustomDOEPlusSampling";
        public CustomDOEPlusSamplingDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }
        
        public CustomDOEPlusSamplingDataObject(DOEModelDataObject modelObj, string name, DataObjectContainer owningContainer)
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
            return Core.Locale.Message.Format("Custom + Sampling");
        }  

        /// <summary>
        /// The Spec minimum and default are both 1, while Refresh itself replaces only 0.
        /// </summary>
        [Spec(Label = "Total Number of Samples", 
              Group = "Design of Experiments",              
              Default = 1, 
              Min = 1, 
              Exposure = Core.DataSpecs.ExposureLevel.Eng)]
        public int TotalNumSamp;

        public override void RetrievePropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrievePropertiesValues(metamodel);
            // Read as a boxed int from the metamodel settings after the base values are retrieved.
            TotalNumSamp = (int)metamodel.Setting[KeyWords.ID_CUSTOM_MAX_NUM_SAMPLES];
        }

        public override void RetrieveReadOnlyPropertiesValues(IDXMetaModel metamodel)
        {
            base.RetrieveReadOnlyPropertiesValues(metamodel);
            TotalNumSamp = (int)metamodel.Setting[KeyWords.ID_CUSTOM_MAX_NUM_SAMPLES];
        }

        public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
        {
            // Only this field is set; the base class is not called.
            TotalNumSamp = (int)properties["TotalNumSamp"];
        }

        /// <summary>
        /// Sealed, so derived classes cannot replace this refresh. The base refresh runs before the
        /// sample count is re-read.
        /// </summary>
        public sealed override void Refresh(bool updateFromSpec)
        {
            base.Refresh(updateFromSpec);
            // The add-in's shared lock guards the read of the adapted object's settings.
            lock (Melmedex.DesignXplorer.Commands.Addin.Locker)
            {
                // Refresh reads ID_CUSTOM_MAX_NUM_SAMPLES, as the retrieve methods and
                // PushNewProperties do.
                TotalNumSamp = (int)ModelObj.AdaptedObject.Setting[KeyWords.ID_CUSTOM_MAX_NUM_SAMPLES];
            }

            // For example, a stored 0 becomes 1, while 5 stays 5.
            if (TotalNumSamp == 0)
            {
                // Safety net: if the number of samples is not set, force it to 1
                TotalNumSamp = 1;
            }
        }

        public override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
        {
            yield return "TotalNumSamp";
        }

        public override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
        {
            return GetApplicableMembers(data);
        }

        public override void PushNewProperties(IFullContext context, List<Pair<string, string>> modelProperties)
        {
            ReadOnlyDictionary<string, object> d;
            // Snapshot taken under the read lock; the setting is written afterwards from that
            // snapshot.
            using (Container.LockForReads(context))
            {
                d = this.GetProperties();
            }
            // TotalNumSamp is the only applicable member, so exactly one pair is added and one
            // setting written; a null value is sent as an empty string.
            foreach (string member in GetApplicableMembers(d))
            {
                var value = d[member];
                modelProperties.Add(new Pair<string, string>(member, value == null ? string.Empty : value.ToString()));

                switch (member)
                {
                    case "TotalNumSamp":
                        ModelObj.AdaptedObject.Setting["ID_CUSTOM_MAX_NUM_SAMPLES"] = value;
                        break;
                }
            }

            // The log file is initialised and the method ID set after the value has been pushed.
            ModelObj.InitLogFile(context, false);
            ModelObj.AdaptedObject.Setting["ID_MethodID"] = "MELMEDEX_CUSTOMOSFD";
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

        /// <summary>
        /// Can Preview matrix ?
        /// </summary>
        /// <returns></returns>
        public override bool CanPreview(ReadOnlyDictionary<string, object> modelprops)
        {
            // modelprops must hold MinimumNumberOfDPsPerCombination as an int. Preview is allowed
            // only when that minimum is strictly below the total: a minimum of 4 with 10 samples
            // allows it, 10 with 10 does not.
            var minDPs = (int)modelprops["MinimumNumberOfDPsPerCombination"];
            return minDPs < this.TotalNumSamp;
        }
        #endregion

        #region Extra Functions
        public override string MethodType
        {
            get { return "MELMEDEX_CUSTOMOSFD"; }
        }

        /// <summary>
        /// Read local properties
        /// </summary>
        /// <param name="allModelProperties"></param>
        public override void RetrievePropertiesValuesFromDictionary(ReadOnlyDictionary<string, object> allModelProperties)
        {
            // Retrieve from dictionary all local properties info. 
            foreach (KeyValuePair<string, object> property in allModelProperties)
            {
                // Keys other than TotalNumSamp are ignored, and the base class then reads its own
                // properties from the same dictionary.
                switch (property.Key)
                {
                    case "TotalNumSamp":
                        TotalNumSamp = (int)property.Value;
                        break;
                }
            }

            // Retrieve from dictionary base properties                
            base.RetrievePropertiesValuesFromDictionary(allModelProperties);
        }
        #endregion
    }
}
