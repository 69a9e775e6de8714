using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core.SimData
{
	/// <summary>
	/// Simulation geometry feature.
	/// </summary>
	[DataModelSimEntityMap("Geometry")]
    [Serializable]
    public class SimGeoFeature : SimEntity, System.Runtime.Serialization.ISerializable, IAAPGeometry
	{
		    /// <summary>
		    /// Construct.
		    /// </summary>
		    /// <param name="manager">Data manager.</param>
		    public SimGeoFeature(SimDataManager manager) : base(manager)
		    {
			    // New features start in edit mode with no related feature ids, so the count and
			    // index accessors work before the first generation.
			    RelatedFeatureIds = new List<int>();
			    EditMode = true;
		    }

        /// <summary>
        /// Construct.
        /// </summary>
        /// <param name="manager">Data manager.</param>
        /// <param name="id">Identifier.</param>
        public SimGeoFeature(SimDataManager manager, int id) : base(manager, id)
        {
            RelatedFeatureIds = new List<int>();
            EditMode = true;
        }


        /// <summary>
        /// Copies all private fields.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="callMigrate"></param>
        public override void CopyFrom(SimEntity entity, bool callMigrate, bool restorePropertyIds = true)
        {
            // EditMode is copied before base.CopyFrom and Bodies after it. The source must be a
            // SimGeoFeature, or the cast yields null and this line throws.
            EditMode = (entity as SimGeoFeature).EditMode;
            base.CopyFrom(entity, callMigrate, restorePropertyIds);
            // The list reference is shared with the source, not cloned, so changes to one list
            // show in both features.
            this.Bodies = (entity as SimGeoFeature).Bodies;
        }



		        #region Generation

				/// <summary>
				/// Gets or sets a value indicating whether generation of feature is currently running.
				/// </summary>
				public bool OnGenerateProcessing { get; set; }

				/// <summary>
				/// Generate feature.
				/// </summary>
				/// <returns>True gerenate was successful, false otherwise.</returns>
				public bool OnGenerate()
				{
                    OnGenerateProcessing = true;
                    // BodyIds is replaced by an empty list on every generation and nothing here
                    // fills it, so BodyCount is 0 right after this point unless other code adds
                    // ids.
                    BodyIds = new List<uint>();

					// The related ids are rebuilt from the properties each time, so ids from an
					// earlier generation never linger.
					RelatedFeatureIds = new List<int>();

					foreach (var p in AllProperties)
					{
						// A property with no "_relatedFeatureIds" attribute gives null and is
						// skipped. Every element must be an int, or the foreach cast throws.
						var enumerator = (System.Collections.IEnumerable)p.Attributes.GetValue("_relatedFeatureIds");

						if (enumerator != null)
						{
							foreach (int id in enumerator)
							{
								// This skips duplicates, so each id appears once, in the order it
								// is first met across properties.
								if (!RelatedFeatureIds.Contains(id))
									RelatedFeatureIds.Add(id);
							}
						}
					}


					bool result = true;
					try
					{
						// With no OnGenerate hook, generation counts as successful.
						if (_onGenerateCallback != null)
						{
							result = _onGenerateCallback.Invoke(UserEntity, null);
						}
					}

					finally
					{
						// OnGenerateProcessing is cleared even if the hook throws.
						OnGenerateProcessing = false;
					}
					return result;
				}

				[DataModelCallbackMap("OnGenerate")] private OnGenerate _onGenerateCallback;

				/// <summary>
				/// Called after feature was generated.
				/// </summary>
				public void OnAfterGenerate()
				{
					(UserEntity as UserGeoFeature).StartAfterGenerate();

					if (_onAfterGenerateCallback != null)
						_onAfterGenerateCallback.Invoke(UserEntity);
				}

				[DataModelCallbackMap("OnAfterGenerate")] private ActionCallback<IUserObject> _onAfterGenerateCallback;

				/// <summary>
				/// Called when user start editing of feature.
				/// </summary>
				public void OnEdit()
				{
					if (_onEditCallback != null)
						_onEditCallback.Invoke(UserEntity);
				}

				[DataModelCallbackMap("OnEdit")] private ActionCallback<IUserObject> _onEditCallback;

				#endregion


        #region Serialization

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        protected SimGeoFeature(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Streams below version 1 or above 3 leave EditMode and Bodies at their defaults.
            // Version 1 forces EditMode off, version 2 reads EditMode, and version 3 also reads
            // Bodies.
            int version = info.GetInt32("GeoFeatureVersion");
            RelatedFeatureIds = new List<int>();
            if (version < 1)
                return;

            if (version > 3)
                return;

            if (version > 1)
                EditMode = info.GetBoolean("EditMode");
            else
                EditMode = false;

            if (version > 2)
            {
                Bodies = info.GetValue("Bodies", typeof(List<IBaseGeoBodyOrPart>)) as List<IBaseGeoBodyOrPart>;
            }
        }


        /// <summary>
        /// Object version.
        /// </summary>
        private const int _versionObj = 3;

        /// <summary>
        /// Gets serialization object data.
        /// This should be overridden to serialize object.
        /// </summary>
        /// <param name="info">All information which should be serialized.</param>
        /// <param name="context">Streaming context.</param>
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Keep _versionObj in step with the highest version the deserialization constructor
            // accepts, or freshly saved data will load with its fields skipped.
            info.AddValue("GeoFeatureVersion", _versionObj);
            info.AddValue("EditMode", EditMode);
            info.AddValue("Bodies", Bodies);
        }


        #endregion

        #region IAAPGeometry

        /// <summary>
        /// Gets or sets the body or part id.
        /// </summary>
        public int FeatureId
        {
            get { return this._featureId; }
            set { this._featureId = value; }
        }

        #endregion

        /// <summary>
        /// Generated bodies and / or parts.
        /// </summary>
        public List<IBaseGeoBodyOrPart> Bodies { get; set; }

        public List<UInt32> BodyIds { get; set; }

        public int BodyCount
        {
            // This throws if BodyIds is still null, which is the case until OnGenerate has run.
            get { return BodyIds.Count(); }
        }

        public UInt32 BodyIdByIndex(int index)
        {
            // An out-of-range index returns 0 instead of throwing, so callers cannot tell that
            // apart from a stored id of 0.
            if (index < 0 || index >= BodyCount)
                return 0;
            return BodyIds[index];
        }

        /// <summary>
        /// IDs of all features which was created by this feature.
        /// </summary>
		public List<int> RelatedFeatureIds { get; private set; }

        public int RelatedFeaturesCount
        {
            get { return RelatedFeatureIds.Count(); }
        }

        public int RelatedFeatureIdByIndex(int index)
        {
            // As with bodies, an out-of-range index yields 0.
            if (index < 0 || index >= RelatedFeaturesCount)
                return 0;
            return RelatedFeatureIds[index];
        }

        public int MaterialType
        {
            get
            {
                return _materialType;
            }

            set
            {
                _materialType = value;
            }
        }

        private int _materialType;

        /// <summary>
        /// Gets or sets a value indicating whether the feature is currently in edit mode.
        /// </summary>
        public bool EditMode
		{
			get { return _editMode; }
			set { _editMode = value; }
		}

        protected int _featureId;
        private bool _editMode;
    }
}
