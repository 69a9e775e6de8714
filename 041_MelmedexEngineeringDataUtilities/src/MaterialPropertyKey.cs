/*
 * Identifies a material property by four strings (type name, definition method, behavior and a
 * qualifier collection text) and compares such identities. Keys are built from properties,
 * property data, variable tables, another key, or the colon-joined text that ToString produces.
 * Every path fills the four readonly fields plus a cached type-name-only flag. The four-string
 * constructor consolidates the qualifiers against method and behavior, while the string-parsing
 * constructor keeps the parsed text as is. Equality ignores case on the three names and compares
 * qualifier collections after parsing them, and the hash leaves qualifiers out.
 */
using System;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Utilities
{
    public class MaterialPropertyKey
    {
        #region Non-Publics

        /// <summary>
        /// Separates the four fields in ToString and ParseStringRep, and is shared with the
        /// comparer classes that hash keys.
        /// </summary>
        internal const string SEP_FLAG = ":";
        /// <summary>
        /// Set once in each constructor; it is true only when method, behavior and qualifiers are
        /// all empty.
        /// </summary>
        private bool hasTypeNameOnly;

        #endregion

        /// <summary>
        /// The other key's already consolidated qualifier text goes through consolidation again, so
        /// a copy is normalized the same way as a fresh key.
        /// </summary>
        public MaterialPropertyKey(MaterialPropertyKey other)
            : this(other.TypeName, other.DefinitionMethod, other.Behavior, other.QualifierColl)
        {
        }

        public MaterialPropertyKey(Melmedex.EngineeringData.Material.IMaterialProperty materialProperty)
            : this(materialProperty.TypeName, materialProperty.DefinitionMethod, materialProperty.Behavior, materialProperty.QualifierColl.ToString())
        {
        }

        public MaterialPropertyKey(Melmedex.EngineeringData.Material.IMaterialPropertyData materialPropertyData)
            : this(materialPropertyData.TypeName, materialPropertyData.DefinitionMethod, materialPropertyData.Behavior, materialPropertyData.QualifierColl.ToString())
        {
        }

        /// <summary>The key of the property data the reference names (the GUI's detail model passes the property too).</summary>
        public MaterialPropertyKey(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference property, Melmedex.Core.DataModel.DataReference propertyData)
            : this(context.Project.TryBind<Melmedex.EngineeringData.Material.IMaterialPropertyData>(propertyData))
        {
        }

        /// <summary>
        /// The type name is taken from the table's Name, whereas HasSameTypeName and
        /// MatchesVariableTable read the table's TypeName.
        /// </summary>
        public MaterialPropertyKey(Melmedex.EngineeringData.Core.IVariableTable variableTable)
            : this(variableTable.Name, variableTable.DefinitionMethod, variableTable.Behavior, variableTable.QualifierColl.ToString())
        {
        }

        public readonly string TypeName = string.Empty;
        public readonly string DefinitionMethod = string.Empty;
        public readonly string Behavior = string.Empty;
        public readonly string QualifierColl = string.Empty;

        public MaterialPropertyKey(
            string typeName, string definitionMethod, string behavior, string qualifierColl)
        {
            // Null inputs become empty strings, so the three name fields are never null after this
            // constructor.
            TypeName = (typeName == null ? string.Empty : typeName);
            DefinitionMethod = (definitionMethod == null ? string.Empty : definitionMethod);
            Behavior = (behavior == null ? string.Empty : behavior);

            // The flag is computed from the raw qualifier argument, before consolidation rewrites
            // it.
            hasTypeNameOnly = (string.IsNullOrEmpty(DefinitionMethod) &&
                               string.IsNullOrEmpty(Behavior) &&
                               QualifierCollHelper.IsQualifierCollNullOrEmpty(qualifierColl));

            // We need to reorganize the qualifier collection in order
            // to have a consistent qualifier collection representation.
            QualifierColl = Melmedex.EngineeringData.Material.MaterialClass.QualifierConsolidation(null, DefinitionMethod, Behavior, QualifierCollHelper.CreateQualifierColl(qualifierColl)).ToString(); 
        }

        /// <summary>
        /// Takes the fields as parsed without consolidation, and computes hasTypeNameOnly from them.
        /// </summary>
        public MaterialPropertyKey(string matPropertyKeyStringValue)
        {
            // Readonly fields may be passed as out arguments only inside a constructor, so the
            // parse writes straight into them.
            bool parsed = ParseStringRep(matPropertyKeyStringValue, out TypeName, out DefinitionMethod, out Behavior, out QualifierColl);
            if (!parsed)
            {
                // Text that does not split into exactly four parts throws here rather than
                // producing a partial key.
                throw new Exception("Invalid material property key string representation : " + matPropertyKeyStringValue);
            }
            hasTypeNameOnly = (string.IsNullOrEmpty(DefinitionMethod) &&
                               string.IsNullOrEmpty(Behavior) &&
                               QualifierCollHelper.IsQualifierCollNullOrEmpty(QualifierColl));
        }

        public bool HasBehaviorDefined
        {
            get { return !string.IsNullOrEmpty(Behavior); }
        }

        public bool HasDefinitionMethodDefined
        {
            get { return !string.IsNullOrEmpty(DefinitionMethod); }
        }

        public bool HasTypeNameOnly
        {
            get { return hasTypeNameOnly; }
        }

        /// <summary>
        /// Unlike HasTypeNameOnly, this ignores qualifiers: a key with only qualifiers set has no
        /// deportment, yet it is not type-name-only.
        /// </summary>
        public bool HasDeportmentDefined
        {
            get { return !string.IsNullOrEmpty(DefinitionMethod) || !string.IsNullOrEmpty(Behavior); }
        }

        /// <summary>
        /// All three derived keys keep the named parts and always drop the qualifiers, which are
        /// then consolidated from an empty collection.
        /// </summary>
        public MaterialPropertyKey NewKeyTypeNameOnly()
        {
            return new MaterialPropertyKey(TypeName, string.Empty, string.Empty, string.Empty);
        }

        public MaterialPropertyKey NewKeyNoBehavior()
        {
            return new MaterialPropertyKey(TypeName, DefinitionMethod, string.Empty, string.Empty);
        }

        public MaterialPropertyKey NewKeyNoDefinitionMethod()
        {
            return new MaterialPropertyKey(TypeName, string.Empty, Behavior, string.Empty);
        }

        public bool HasSameTypeName(MaterialPropertyKey other)
        {
            // The comparison ignores case, so "Density" and "density" count as the same type name.
            return (string.Compare(TypeName, other.TypeName, true /*isCaseInsensitive*/) == 0);
        }

        public bool HasSameTypeName(Melmedex.EngineeringData.Material.IMaterialProperty materialProperty)
        {
            return (string.Compare(TypeName, materialProperty.TypeName, true /*isCaseInsensitive*/) == 0);
        }

        public bool HasSameTypeName(Melmedex.EngineeringData.Material.IMaterialPropertyData materialPropertyData)
        {
            return (string.Compare(TypeName, materialPropertyData.TypeName, true /*isCaseInsensitive*/) == 0);
        }

        public bool HasSameTypeName(Melmedex.EngineeringData.Core.IVariableTable variableTable)
        {
            return (string.Compare(TypeName, variableTable.TypeName, true /*isCaseInsensitive*/) == 0);
        }

        /// <summary>
        /// Compares only definition method and behavior, both ignoring case; type name and
        /// qualifiers play no part.
        /// </summary>
        public bool HasSameDeportment(MaterialPropertyKey materialPropertyKey)
        {
            return AreEqualDefMethodAndBehavior(materialPropertyKey.DefinitionMethod, materialPropertyKey.Behavior);
        }

        public bool HasSameDeportment(Melmedex.EngineeringData.Material.IMaterialProperty materialProperty)
        {
            return AreEqualDefMethodAndBehavior(materialProperty.DefinitionMethod, materialProperty.Behavior);
        }

        public bool HasSameDeportment(Melmedex.EngineeringData.Material.IMaterialPropertyData materialPropertyData)
        {
            return AreEqualDefMethodAndBehavior(materialPropertyData.DefinitionMethod, materialPropertyData.Behavior);
        }

        public bool HasSameDeportment(Melmedex.EngineeringData.Core.IVariableTable variableTable)
        {
            return AreEqualDefMethodAndBehavior(variableTable.DefinitionMethod, variableTable.Behavior);
        }

        public bool MatchesMaterialProperty(Melmedex.EngineeringData.Material.IMaterialProperty materialProperty)
        {
            // Matches compare the other side's qualifier text, parsed but not consolidated,
            // against this key's consolidated qualifiers.
            return AreEqual(materialProperty.TypeName, materialProperty.DefinitionMethod, materialProperty.Behavior, materialProperty.QualifierColl.ToString());
        }

        public bool MatchesMaterialPropertyData(Melmedex.EngineeringData.Material.IMaterialPropertyData materialPropertyData)
        {
            return AreEqual(materialPropertyData.TypeName, materialPropertyData.DefinitionMethod, materialPropertyData.Behavior, materialPropertyData.QualifierColl.ToString());
        }

        public bool MatchesMatPropDataWithoutQualificationOption(Melmedex.EngineeringData.Material.IMaterialPropertyData materialPropertyData)
        {
            return AreEqualWithoutQualificationOption(materialPropertyData.TypeName, materialPropertyData.DefinitionMethod, materialPropertyData.Behavior, materialPropertyData.QualifierColl.ToString());
        }

        public bool MatchesVariableTable(Melmedex.EngineeringData.Core.IVariableTable variableTable)
        {
            return AreEqual(variableTable.TypeName, variableTable.DefinitionMethod, variableTable.Behavior, variableTable.QualifierColl.ToString());
        }

        public static MaterialPropertyKey NewKey(Melmedex.EngineeringData.Material.IMaterialProperty materialProperty)
        {
            return new MaterialPropertyKey(materialProperty);
        }

        public static MaterialPropertyKey NewKey(Melmedex.EngineeringData.Material.IMaterialPropertyData materialPropertyData)
        {
            return new MaterialPropertyKey(materialPropertyData);
        }

        public static MaterialPropertyKey NewKey(Melmedex.EngineeringData.Core.IVariableTable variableTable)
        {
            return new MaterialPropertyKey(variableTable);
        }

        public static MaterialPropertyKey NewKey(
            string typeName, string definitionMethod, string behavior, string qualifierColl)
        {
            return new MaterialPropertyKey(typeName, definitionMethod, behavior, qualifierColl);
        }

        /// <summary>
        /// Each overload builds two temporary keys, so both sides pass through null-to-empty
        /// normalization before method and behavior are compared.
        /// </summary>
        public static bool HaveSameDeportment(Melmedex.EngineeringData.Material.IMaterialProperty item1, Melmedex.EngineeringData.Material.IMaterialProperty item2)
        {
            return (new MaterialPropertyKey(item1)).HasSameDeportment(new MaterialPropertyKey(item2));
        }

        public static bool HaveSameDeportment(Melmedex.EngineeringData.Material.IMaterialPropertyData item1, Melmedex.EngineeringData.Material.IMaterialPropertyData item2)
        {
            return (new MaterialPropertyKey(item1)).HasSameDeportment(new MaterialPropertyKey(item2));
        }

        public static bool HaveSameDeportment(Melmedex.EngineeringData.Core.IVariableTable item1, Melmedex.EngineeringData.Core.IVariableTable item2)
        {
            return (new MaterialPropertyKey(item1)).HasSameDeportment(new MaterialPropertyKey(item2));
        }

        public static bool HaveSameDeportment(Melmedex.EngineeringData.Material.IMaterialProperty item1, Melmedex.EngineeringData.Material.IMaterialPropertyData item2)
        {
            return (new MaterialPropertyKey(item1)).HasSameDeportment(new MaterialPropertyKey(item2));
        }

        public static bool HaveSameDeportment(Melmedex.EngineeringData.Material.IMaterialProperty item1, Melmedex.EngineeringData.Core.IVariableTable item2)
        {
            return (new MaterialPropertyKey(item1)).HasSameDeportment(new MaterialPropertyKey(item2));
        }

        public static bool HaveSameDeportment(Melmedex.EngineeringData.Material.IMaterialPropertyData item1, Melmedex.EngineeringData.Core.IVariableTable item2)
        {
            return (new MaterialPropertyKey(item1)).HasSameDeportment(new MaterialPropertyKey(item2));
        }

        #region Object / override overrides
        public override bool Equals(object obj)
        {
            MaterialPropertyKey materialPropertyKey = obj as MaterialPropertyKey;
            // Any object that is not a key, including null, is never equal. The qualifier
            // comparison parses both texts on every call.
            if (materialPropertyKey == null)
            {
                return false;
            }

            return AreEqual(materialPropertyKey.TypeName, materialPropertyKey.DefinitionMethod, materialPropertyKey.Behavior, materialPropertyKey.QualifierColl);
        }

        /// <summary>
        /// This matches Equals except that qualifiers are compared through EqualsWithoutOptions.
        /// </summary>
        public bool EqualsWithoutQualificationOption(object obj)
        {
            MaterialPropertyKey materialPropertyKey = obj as MaterialPropertyKey;
            if (materialPropertyKey == null)
            {
                return false;
            }

            return AreEqualWithoutQualificationOption(materialPropertyKey.TypeName, materialPropertyKey.DefinitionMethod, materialPropertyKey.Behavior, materialPropertyKey.QualifierColl);
        }

        /// <summary>
        /// Hashes type name, method and behaviour ignoring case, as Equals does; qualifiers are
        /// left out of the hash since Equals compares them as parsed collections.
        /// </summary>
        public override int GetHashCode()
        {
            StringComparer cmp = StringComparer.CurrentCultureIgnoreCase;
            // Combines the three hashes by multiplying by 397 and XOR-ing; unchecked lets the
            // multiplication wrap on overflow instead of throwing.
            return unchecked((((cmp.GetHashCode(TypeName) * 397) ^ cmp.GetHashCode(DefinitionMethod)) * 397) ^ cmp.GetHashCode(Behavior));
        }

        public override string ToString()
        {
            // For type T, method M, empty behavior and qualifier text Q this gives "T:M::Q". The
            // string constructor parses that form back when the split yields four pieces.
            return TypeName + SEP_FLAG + DefinitionMethod + SEP_FLAG + Behavior + SEP_FLAG + QualifierColl;
        }

        public static bool operator ==(MaterialPropertyKey key1, MaterialPropertyKey key2)
        {
            // Two nulls, or the same instance, are equal. A null left side against a non-null
            // right side is not. Otherwise Equals decides, and it returns false for a null right
            // side.
            if (object.ReferenceEquals(key1, key2))
            {
                return true;
            }
            else if (object.ReferenceEquals(key1, null))
            {
                return false;
            }
            else
            {
                return key1.Equals(key2);
            }
        }

        public static bool operator !=(MaterialPropertyKey key1, MaterialPropertyKey key2)
        {
            // Mirrors operator == case by case with each result inverted.
            if (object.ReferenceEquals(key1, key2))
            {
                return false;
            }
            else if (object.ReferenceEquals(key1, null))
            {
                return true;
            }
            else
            {
                return (!key1.Equals(key2));
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// All three checks must pass, and the &amp;&amp; chain stops at the first mismatch, so
        /// qualifiers are parsed only when the names already agree.
        /// </summary>
        private bool AreEqual(string typeName, string definitionMethod, string behavior, string qualifierColl)
        {
            return AreEqualTypeName(typeName) &&
                    AreEqualDefMethodAndBehavior(definitionMethod, behavior) &&
                    AreEqualQualifierColl(qualifierColl);
        }

        private bool AreEqualWithoutQualificationOption(string typeName, string definitionMethod, string behavior, string qualifierColl)
        {
            return AreEqualTypeName(typeName) &&
                    AreEqualDefMethodAndBehavior(definitionMethod, behavior) &&
                    AreEqualWithoutQualificationOption(qualifierColl);
        }

        private bool AreEqualTypeName(string typeName)
        {
            return (string.Compare(TypeName, typeName, true /* isCaseInsensitive */) == 0);
        }

        private bool AreEqualDefMethodAndBehavior(string definitionMethod, string behavior)
        {
            return (
                (string.Compare(DefinitionMethod, definitionMethod, true /* isCaseInsensitive */) == 0) &&
                (string.Compare(Behavior, behavior, true /* isCaseInsensitive */) == 0));
        }

        /// <summary>
        /// Both texts are rebuilt into qualifier collections, so the result comes from
        /// QualifierCollClass.Equals on the parsed collections rather than from comparing raw
        /// strings.
        /// </summary>
        private bool AreEqualQualifierColl(string qualifierColl)
        {
            var qualifierColla = QualifierCollHelper.CreateQualifierColl(QualifierColl);
            var qualifierCollb = QualifierCollHelper.CreateQualifierColl(qualifierColl);
            return (qualifierColla as QualifierCollClass).Equals(qualifierCollb);
        }

        private bool AreEqualWithoutQualificationOption(string qualifierColl)
        {
            var qualifierColla = QualifierCollHelper.CreateQualifierColl(QualifierColl);
            var qualifierCollb = QualifierCollHelper.CreateQualifierColl(qualifierColl);
            return (qualifierColla as QualifierCollClass).EqualsWithoutOptions(qualifierCollb, true);
        }

        private bool ParseStringRep(
            string stringRep, out string typeName, out string definitionMethod, out string behavior, out string qualifierColl)
        {
            typeName = string.Empty;
            definitionMethod = string.Empty;
            behavior = string.Empty;
            qualifierColl = string.Empty;

            // For example, "T:M:B:Q" yields T, M, B and Q. Any other number of pieces returns
            // false with all four outputs left empty.
            System.Collections.Generic.List<string> strSplit = Melmedex.EngineeringData.Core.Util.SplitString( stringRep , SEP_FLAG );

            if ( strSplit.Count != 4 )
            {
                return false;
            }

            typeName = strSplit[0];
            definitionMethod = strSplit[1];
            behavior = strSplit[2];
            qualifierColl = strSplit[3];

            return true;
        }

        #endregion
    }
}
