using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Gui.Models
{
    /// <summary>
    /// tag object associated with Model delete operation
    /// </summary>
    public class CustomModelTag
    {
        #region Overrides

        /// <summary>
        /// Two tags are equal when their models are equal. This overload is reached only through
        /// Equals(object), which has already checked type and null.
        /// </summary>
        protected bool Equals(CustomModelTag other)
        {
            return Equals(Model, other.Model);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hash.</returns>
        public override int GetHashCode()
        {
            // A null model hashes to 0, matching Equals, where two null models compare equal.
            if (Model == null)
            {
                return 0;
            }
            return Model.GetHashCode();
        }
        #endregion

        #region Constructors

        public CustomModelTag(CustomModelRegistry.CustomModel data)
        {
            Model = data;
        }
        #endregion

        #region Accessor

        public CustomModelRegistry.CustomModel Model { get; private set; }

        #endregion

        #region Object members

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified <see cref="object" /> is equal to this instance; otherwise, <see langword="false" />.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((CustomModelTag)obj);
        }
        #endregion
    }

    /// <summary>
    /// tag object associated with selection of Field Variable Data
    /// </summary>
    public class FieldVariableDataTag
    {
        #region Overrides

        /// <summary>
        /// Two tags are equal when their Data is equal, so two tags wrapping the same data are
        /// interchangeable in sets and selections.
        /// </summary>
        protected bool Equals(FieldVariableDataTag other)
        {
            return Equals(Data, other.Data);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hash.</returns>
        public override int GetHashCode()
        {
            // A null Data hashes to 0, which is consistent with two null-data tags comparing
            // equal.
            if (Data == null)
            {
                return 0;
            }
            return Data.GetHashCode();
        }
        #endregion

        #region Constructor

        public FieldVariableDataTag(IFieldVariableData data)
        {
            Data = data;
        }
        #endregion

        #region Accessor

        
        public IFieldVariableData Data { get; private set; }

        #endregion

        #region Object members

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified <see cref="object" /> is equal to this instance; otherwise, <see langword="false" />.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((FieldVariableDataTag)obj);
        }
        #endregion
    }

    /// <summary>
    /// tag object associated with selection of Property &amp; OrphanProperty
    /// </summary>
    public class PropertyDataTag
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyDataTag" /> class.
        /// </summary>
        /// <param name="typeName">The propertyType.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="qualifierColl">The qualifierCollection.</param>
        /// <param name="maxOccurrences">The maxOccurrences.</param>
        /// <param name="affixDefMethod">The affix definition method.</param>
        /// <param name="affixBehavior">The affix behavior.</param>
        public PropertyDataTag(string typeName, string owner, string qualifierColl, string affixDefMethod, string affixBehavior,
            int maxOccurrences)
        {
            TypeName = typeName;
            Owner = owner;
            QualifierColl = qualifierColl;
            MaxOccurrences = maxOccurrences;
            AffixDefMethod = affixDefMethod;
            AffixBehavior = affixBehavior;
        }
        #endregion

        #region Accessor
        /// <summary>
        /// Gets the PropertyType.
        /// </summary>
        /// <value>
        ///   the PropertyType.
        /// </value>
        public string TypeName { get; private set; }

        /// <summary>
        /// Gets the Owner.
        /// </summary>
        /// <value>
        ///   the owner.
        /// </value>
        public string Owner { get; private set; }

        /// <summary>
        /// Gets the max occurrences.
        /// </summary>
        /// <value>
        ///   the max occurrences.
        /// </value>
        public int MaxOccurrences { get; private set; }
        #endregion
        #region Object members
        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified <see cref="object" /> is equal to this instance; otherwise, <see langword="false" />.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj == this)
            {
                return true;
            }
            // Subclasses pass this check as well, unlike the exact type check used by the tags
            // above.
            if (!(obj is PropertyDataTag))
            {
                return false;
            }

            // All six fields must match for two tags to be equal.
            if ((obj as PropertyDataTag).TypeName != TypeName)
            {
                return false;
            }
            if ((obj as PropertyDataTag).Owner != Owner)
            {
                return false;
            }

            if ((obj as PropertyDataTag).MaxOccurrences != MaxOccurrences)
            {
                return false;
            }
            if ((obj as PropertyDataTag).QualifierColl != QualifierColl)
            {
                return false;
            }
            if ((obj as PropertyDataTag).AffixDefMethod != AffixDefMethod)
            {
                return false;
            }
            if ((obj as PropertyDataTag).AffixBehavior != AffixBehavior)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hash.</returns>
        public override int GetHashCode()
        {
            // The hash uses only TypeName and Owner, which is a subset of the fields Equals
            // compares, so equal tags always hash alike. A null TypeName or Owner throws here.
            int obj = 17 * TypeName.GetHashCode();
            return 23 * obj + Owner.GetHashCode();
        }
        #endregion


        public string QualifierColl;

        public string AffixDefMethod;

        public string AffixBehavior;
    }

    /// <summary>
    /// tag object associated with selection of DataSet
    /// </summary>
    public class DataSetTag
    {
        #region Accessors

        /// <summary>
        /// Gets the Owner.
        /// </summary>
        /// <value>
        ///   the owner.
        /// </value>
        public string Owner { get; private set; }

        /// <summary>
        /// Max Occurrences.
        /// </summary>
        public int MaxOccurrences { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSetTag" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="maxOccurrences">The maxOccurrences.</param>
        public DataSetTag(string owner, int maxOccurrences)
        {
            Owner = owner;
            MaxOccurrences = maxOccurrences;
        }
        #endregion

        #region Object members
        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified <see cref="object" /> is equal to this instance; otherwise, <see langword="false" />.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj == this)
            {
                return true;
            }

            if (!(obj is DataSetTag))
            {
                return false;
            }

            // Two tags are equal when both Owner and MaxOccurrences match.
            if ((obj as DataSetTag).Owner != Owner)
            {
                return false;
            }


            if ((obj as DataSetTag).MaxOccurrences != MaxOccurrences)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hash.</returns>
        public override int GetHashCode()
        {
            // The hash combines the same two fields Equals compares. A null Owner throws here.
            int num = 17 * Owner.GetHashCode();
            return 23 * num + MaxOccurrences.GetHashCode();
        }
        #endregion
    }
}
