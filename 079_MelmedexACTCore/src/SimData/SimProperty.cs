/*
 * Models editable properties that are grouped in a tree and stored with their entity through
 * binary serialization. Two attributes copy a caption and a visibility flag onto a property.
 * SimPropertyGroup holds a child collection, attaches and detaches its whole subtree, walks
 * descendants depth-first, validates, and reads its display mode and children from the XML data
 * model. SimPropertyTable extends a group with rows. Its inherited _value holds a dictionary that
 * maps each descendant's UniqueName to a column list, and the active row's entries are swapped
 * into the descendants' own _value fields. SimQuantity serializes a Quantity as a number and a
 * unit string.
 */
using System;
using System.Collections;
using System.IO;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Core.Messages;
using Melmedex.Utilities;
using System.Linq;
using System.Runtime.Serialization;
using Melmedex.ACT.Core.Application;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using Melmedex.Core.Units;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Common;
using System.Runtime.CompilerServices;
using Object = System.Object;

namespace Melmedex.ACT.Core.SimData
{
    #region Attributes
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SimPropertyAttribute : Attribute
    {
        public String Name { get; set; }
        public String Caption { get; set; }
        public String Control { get; set; }
        public bool Visible { get; set; }

        /// <summary>
        /// Copies only Caption and Visible onto the given property.
        /// </summary>
        public void SetPropertyDetails(ISimProperty prop, int id)
        {
            prop.Caption = Caption;
            prop.Visible = Visible;
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SimPropertyGroupAttribute : Attribute
    {
        public String Name { get; set; }
        public String Caption { get; set; }
        public bool Visible { get; set; }

        /// <summary>
        /// Copies only Caption and Visible onto the given group.
        /// </summary>
        public void SetPropertyDetails(ISimPropertyGroup prop, int id)
        {
            prop.Caption = Caption;
            prop.Visible = Visible;
        }
    }
    #endregion

    #region SimPropertyGroup
    /// <summary>
    /// SimPropertyGroup is a specific SimProperty holding a list of SimProperty. Used for userobject persistence
    /// </summary>
    [Serializable]
    public class SimPropertyGroup : SimProperty, ISimPropertyGroup
    {
        /// <summary>
        /// Written by GetObjectData under "SimPropertyGroupVersion". The deserialization
        /// constructor reads it back and decides from it whether a stored child collection exists.
        /// </summary>
        private const int _versionObj = 2;

        private PropertyDisplayEnum _display = PropertyDisplayEnum.Header;
        /// <summary>
        /// Created once in every constructor, either empty with this group as owner or read from
        /// serialized data.
        /// </summary>
        private readonly PropertyCollection _properties;


        #region Constructors

        /// <summary>
        /// Forwards to the full constructor, using the extension's application API and a fresh id
        /// from its application context.
        /// </summary>
        internal SimPropertyGroup(Extension extension)
            : this(extension.ApplicationContext.ApplicationAPI, extension, extension.ApplicationContext.NewId)
        {
        }

        internal SimPropertyGroup(ApplicationAPI application, Extension extension, int propId)
            : base(application, extension, propId)
        {
            _properties = new PropertyCollection(this);
        }

        #endregion

        #region ISimPropertyGroup Members

        /// <summary>
        /// Define the way the group is to be displayed in the property view.
        /// </summary>
        public PropertyDisplayEnum Display
        {
            get { return _display; }
            set { _display = value; }
        }

        /// <summary>
        /// Only Body and NameAndBody groups count as displayed. For example, a Header group returns
        /// false even when base.Displayed is true.
        /// </summary>
        public override bool Displayed
        {
            get
            {
                return ((Display == PropertyDisplayEnum.Body) || (Display == PropertyDisplayEnum.NameAndBody)) &&
                       base.Displayed;
            }
        }

        /// <summary>
        /// The group attaches itself before its direct children. A child group runs this same
        /// override, so the entire subtree ends up attached to the entity.
        /// </summary>
        internal override void AttachToEntity(SimEntity entity)
        {
            base.AttachToEntity(entity);
            foreach (SimProperty property in Properties)
                property.AttachToEntity(entity);
        }

        internal override void DetachFromEntity()
        {
            base.DetachFromEntity();
            foreach (SimProperty property in Properties)
                property.DetachFromEntity();
        }

        IPropertyCollection ISimPropertyGroup.Properties { get { return _properties; } }

        public PropertyCollection Properties { get { return _properties; } }

        /// <summary>
        /// Walks the tree in pre-order, yielding each child before its own descendants. With
        /// children A (a group holding a1) and B, the order is A, a1, B.
        /// </summary>
        IEnumerable<ISimProperty> ISimPropertyGroup.AllDescendants
        {
            get
            {
                foreach (ISimProperty property in _properties)
                {
                    yield return property;

                    if (property is ISimPropertyGroup)
                        foreach (ISimProperty grandchild in ((ISimPropertyGroup) property).AllDescendants)
                            yield return grandchild;
                }
            }
        }

        public IEnumerable<SimProperty> AllDescendants
        {
            get
            {
                foreach (SimProperty property in _properties)
                {
                    yield return property;

                    SimPropertyGroup group = property as SimPropertyGroup;
                    if (group != null)
                        foreach (SimProperty item in group.AllDescendants)
                            yield return item;
                }
            }
        }

        /// <summary>
        /// Filters the flattened tree. A child group that is not displayed is skipped, but each of
        /// its descendants is still tested on its own Displayed value.
        /// </summary>
        internal IEnumerable<SimProperty> AllDisplayedDescendants
        {
            get { return AllDescendants.Where(property => property.Displayed); }
        }


        #endregion

        #region ISimProperty

        /// <summary>
        /// For any display other than Body, a validation callback decides alone. Without one, the
        /// result is the AND of the visible direct children, and child groups recurse through their
        /// own IsValid. No visible children gives true. Body groups use the base rule instead.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                bool isValid = true;

                if (Display != PropertyDisplayEnum.Body)
                {
                    if (IsValidCallback != null)
                    {
                        // The callback's default result is set to false before it runs.
                        IsValidCallback.DefaultValue = false;
                        return IsValidCallback.Invoke(Entity.UserEntity, this);
                    }

                    // The &= operator does not short-circuit, so every visible child's IsValid is
                    // evaluated even after an earlier child has failed.
                    foreach (ISimProperty childProperty in Properties.Where(property => property.Visible))
                        isValid &= childProperty.IsValid;
                }
                else
                    isValid = base.IsValid;

                return isValid;
            }
        }

        public override void InitAfterLoad(Extension extension, SimEntity entity)
        {
            base.InitAfterLoad(extension, entity);
            // Runs after the base initialisation so that the collection is handed this group once
            // the loaded state is in place.
            Properties.SetPropertyGroup(this);
        }

        public override void ReadDataModel(Tag dataModel, bool initCallbacks = true)
        {
            base.ReadDataModel(dataModel, initCallbacks);

            // Both the group form and the table form of the data model are tried. In each, a
            // Header display with no caption becomes Hidden. For example, Display=Header with an
            // empty Caption gives Hidden.
            var xml = dataModel as Melmedex.ACT.Core.XmlDataModel.PropertyGroup;
            if (xml != null)
            {
                _display = xml.Display;
                if ((_display == PropertyDisplayEnum.Header) && string.IsNullOrEmpty(xml.Caption))
                    _display = PropertyDisplayEnum.Hidden;

                Properties.ReadDataModel(xml.Properties, initCallbacks);
            }

            var xmlTable = dataModel as PropertyTable;
            if (xmlTable != null)
            {
                _display = xmlTable.Display;
                if ((_display == PropertyDisplayEnum.Header) && string.IsNullOrEmpty(xmlTable.Caption))
                    _display = PropertyDisplayEnum.Hidden;

                Properties.ReadDataModel(xmlTable.Properties, initCallbacks);
            }
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// A missing "SimPropertyGroupVersion" entry makes GetInt32 throw, and the value is then
        /// taken as version 1. Below version 2 no child collection was stored, so an empty one is
        /// created.
        /// </summary>
        protected SimPropertyGroup(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            int version;
            try
            {
                version = info.GetInt32("SimPropertyGroupVersion");
            }
            catch
            {
                version = 1; // Version 0 & 1 did not store the version number.
            }

            if (version < 2)
                _properties = new PropertyCollection(this);
            else
                _properties = (PropertyCollection) info.GetValue("Properties", typeof (PropertyCollection));
        }

        /// <summary>
        /// Writes the version and the child collection after the base data, under the same keys the
        /// deserialization constructor reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SimPropertyGroupVersion", _versionObj);
            info.AddValue("Properties", Properties);
        }

        #endregion

        #region Obsolete Members

        /// <summary>
        /// Each obsolete member logs the call and then forwards to the child collection.
        /// </summary>
        [Obsolete("Use Properties")]
        public IList<ISimProperty> ChildrenProperties
        {
            get
            {
                Log.LogObsoleteCall();
                return _properties;
            }
        }

        [Obsolete("Use AllDescendants instead.")]
        public IList<ISimProperty> AllChildrenProperties
        {
            get
            {
                Log.LogObsoleteCall();
                return _properties.AllDescendants.ToList();
            }
        }

        [Obsolete("Use Properties")]
        public Dictionary<string, ISimProperty> PropertiesByNameDictionary
        {
            get
            {
                Log.LogObsoleteCall();
                return _properties.GetByNameDictionary;
            }
        }

        [Obsolete("Use Properties")]
        public object PropertyByName(string name)
        {
            Log.LogObsoleteCall();
            return _properties.GetByName(name);
        }

        [Obsolete("Use Properties")]
        public void AddChild(ISimProperty property)
        {
            Log.LogObsoleteCall();
            _properties.Add(property);
        }

        #endregion
    }
    #endregion

    #region SimPropertyTable

    /// <summary>
    /// Stores row data for its descendants. _value holds one list per descendant UniqueName, and
    /// each list has one entry per row. ActiveRow selects which entry each descendant currently
    /// shows in its own _value.
    /// </summary>
    [Serializable]
    public class SimPropertyTable : SimPropertyGroup, ISimPropertyTable
    {
        #region Members
        /// <summary>
        /// Set only from the data model in ReadDataModel. IsValid uses it to accept a table with
        /// zero rows.
        /// </summary>
        protected bool _allowEmpty;
        /// <summary>
        /// Get Allow Empty definition
        /// </summary>
        public bool AllowEmpty
        {
            get { return _allowEmpty; }
        }
        /// <summary>
        /// Kept equal to the length of every column list. AddRow, DeleteRow, CopyFrom and
        /// InitAfterLoad maintain or recompute it.
        /// </summary>
        protected int _rowCount;
        /// <summary>
        /// Caches the last validation result. Apply and the non-empty path of CopyFrom reset it to
        /// StateUnknown.
        /// </summary>
        protected ValidStateEnum _validState;
        protected UpdateStateFreqEnum _updateStateFreq;
        #endregion

        #region Constructors

        internal SimPropertyTable(Extension extension) : this(extension.ApplicationContext.ApplicationAPI, extension, extension.ApplicationContext.NewId)
        {
        }

        internal SimPropertyTable(ApplicationAPI application, Extension extension, int propId)
            : base(application, extension, propId)
        {
        }
        #endregion

        #region ISimPropertyTable Members

        /// <summary>
        /// Writes each descendant's current _value back into its column at the active row. Call
        /// this before changing ActiveRow, because the setter reloads descendants from the columns
        /// and would overwrite unsaved edits. Nothing happens with no active row or no dictionary,
        /// and descendants without a column are skipped.
        /// </summary>
        public void SaveActiveRow()
        {
            if (_activeRow == -1)
                return;

            var dico = _value as SerializableDictionary<String, List<Object>>;

            if (dico == null)
                return;

            foreach (SimProperty prop in AllDescendants)
            {
                if (dico.ContainsKey(prop.UniqueName))
                {
                    dico[prop.UniqueName][_activeRow] = prop._value;
                }
            }
        }

        /// <summary>
        /// The first row replaces _value with a fresh dictionary holding one empty column per
        /// current descendant. Every column then gets a null entry. For example, 2 rows become 3
        /// and ActiveRow becomes 2. Because _activeRow is assigned directly, descendants keep their
        /// current values and are not cleared.
        /// </summary>
        public void AddRow()
        {
            _rowCount++;
            if (_rowCount == 1)
            {
                var newDico = new SerializableDictionary<String, List<Object>>();
                _value = newDico;
                foreach (SimProperty prop in AllDescendants)
                    newDico.Add(prop.UniqueName, new List<Object>());
            }
            var dico = (SerializableDictionary<String, List<Object>>)_value;
            foreach (List<Object> values in dico.Values)
                values.Add(null);

            _activeRow = _rowCount - 1;
        }

        /// <summary>
        /// Out-of-range indices are ignored without an error. Rows after the deleted one shift down
        /// by one. For example, with 3 rows and row 2 active, deleting row 0 moves ActiveRow to 1,
        /// so it still points at the same row.
        /// </summary>
        public void DeleteRow(int index)
        {
            if (index < 0)
                return;

            if (index >= _rowCount)
                return;

            // Removes the entry at index from every column. Deleting the active row sets
            // _activeRow to -1 directly, which leaves the descendants' values untouched. Removing
            // the last row nulls _value, so the next AddRow rebuilds the columns.
            var dico = (SerializableDictionary<String, List<Object>>)_value;
            foreach (List<Object> values in dico.Values)
            {
                values.RemoveAt(index);
            }
            _rowCount--;
            if (_activeRow == index)
                _activeRow = -1;
            else if (_activeRow > index)
                _activeRow--;

            if (_rowCount == 0)
                _value = null;
        }

        public int RowCount
        {
            get { return _rowCount; }
        }

        protected int _activeRow = -1;
        /// <summary>
        /// Values of RowCount or above, and values below -1, are ignored silently. Setting -1
        /// clears every descendant's _value. Any other row copies that row's column entries into
        /// the descendants without first saving the current row.
        /// </summary>
        public int ActiveRow
        {
            get { return _activeRow; }
            set
            {
                if (value >= _rowCount)
                    return;

                if (value < -1)
                    return;

                _activeRow = value;
                if (_activeRow == -1)
                {
                    foreach (SimProperty prop in AllDescendants)
                        prop._value = null;
                    return;
                }

                var dico = _value as SerializableDictionary<String, List<Object>>;
                if (dico == null)
                    return;

                foreach (SimProperty prop in AllDescendants)
                {
                    if (dico.ContainsKey(prop.UniqueName))
                    {
                        prop._value = dico[prop.UniqueName][_activeRow];
                    }
                }
            }
        }

        #endregion

        #region Overrides of SimProperty

        /// <summary>
        /// After the base copy, the row count is taken from the first column's length. Any
        /// descendant lacking a column gets one filled with nulls, so later row indexing cannot go
        /// out of range. For example, with 3 rows, a new descendant gets [null, null, null]. The
        /// early returns for zero rows skip the _validState reset.
        /// </summary>
        public override void CopyFrom(SimProperty fprop, bool copyId)
        {
            base.CopyFrom(fprop, copyId);
            if (_value == null)
            {
                _rowCount = 0;
                return;
            }

            var dico = (SerializableDictionary<String, List<Object>>)_value;
            if (dico.Count == 0)
            {
                _rowCount = 0;
                return;
            }
            var first = dico.Values.First();
            _rowCount = first.Count;

            foreach (SimProperty prop in AllDescendants)
            {
                if (dico.ContainsKey(prop.UniqueName) == false)
                {
                    var newList = new List<object>();
                    for (int i = 0; i < _rowCount; i++)
                        newList.Add(null);

                    dico.Add(prop.UniqueName, newList);
                }
            }
            _validState = ValidStateEnum.StateUnknown;

        }

        /// <summary>
        /// Rebuilds row bookkeeping after deserialization the same way CopyFrom does. A plain
        /// Dictionary found in _value is first converted to a SerializableDictionary. Unlike
        /// CopyFrom, it leaves _validState as loaded.
        /// </summary>
        public override void InitAfterLoad(Extension extension, SimEntity entity)
        {
            base.InitAfterLoad(extension, entity);

            if (_value == null)
            {
                _rowCount = 0;
                return;
            }
            var dico = _value as SerializableDictionary<String, List<Object>>;
            if (dico == null)
            {
                var oldDico = _value as Dictionary<String, List<Object>>;
                _value = new SerializableDictionary<string, List<object>>(oldDico);
                dico = _value as SerializableDictionary<String, List<Object>>;
            }

            if (dico.Count == 0)
            {
                _rowCount = 0;
                return;
            }
            var first = dico.Values.First();
            _rowCount = first.Count;

            foreach (SimProperty prop in AllDescendants)
            {
                if (dico.ContainsKey(prop.UniqueName) == false)
                {
                    var newList = new List<object>();
                    for (int i = 0; i < _rowCount; i++)
                        newList.Add(null);

                    dico.Add(prop.UniqueName, newList);
                }
            }
        }

		/// <summary>
		/// Value is not supported and leads to exceptions. Do not use, does not throw exceptions to remain backwards-compatible.
		/// </summary>
		public override object Value
        {
            get { return base.Value; }
            set
            {
				// Empty
            }
        }

		/// <summary>
		/// Value is not supported and leads to exceptions. Do not use, does not throw exceptions to remain backwards-compatible.
		/// </summary>
		public override object InternalValue
        {
            get { return base.InternalValue; }
            set
            {
				// Empty
			}
        }

        /// <summary>
        /// Marks the cached state unknown before the base Apply runs, so the next IsValid
        /// recomputes it.
        /// </summary>
        public override void Apply()
        {
            _validState = ValidStateEnum.StateUnknown;
            base.Apply();
        }

        /// <summary>
        /// Get/Set indicator for Valid State.
        /// </summary>
        public ValidStateEnum ValidState
        {
            get { return _validState; }
            set { _validState = value; }
        }

        /// <summary>
        /// Get/Set indicator for the Frequency of State Update
        /// </summary>
        public UpdateStateFreqEnum UpdateStateFreq
        {
            get { return _updateStateFreq; }
            set { _updateStateFreq = value; }
        }


        /// <summary>
        /// Clears StateMessage, then either lets the callback decide or computes the result.
        /// StateInvalid alone gives false. When UpdateEachTime is set or the state is StateUnknown,
        /// the rows are rechecked and that result replaces the earlier one. Otherwise a StateValid
        /// cache returns true without any checking. The result is cached in _validState.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                StateMessage = null;
                bool isValid = true;

                // user callback, always check
                if (IsValidCallback != null)
                {
                    IsValidCallback.DefaultValue = false;
                    isValid = IsValidCallback.Invoke(Entity == null ? null : Entity.UserEntity, this);
                }
                else
                {
                    // explicit case
                    if (_validState == ValidStateEnum.StateInvalid)
                    {
                        isValid = false;
                    }

                    // Apply or Implicit
                    if (_updateStateFreq == UpdateStateFreqEnum.UpdateEachTime || _validState == ValidStateEnum.StateUnknown)
                    {
                        // Zero rows are valid only when AllowEmpty was set in the data model.
                        if ((_rowCount == 0) && (_allowEmpty == false))
                        {
                            isValid = false;
                        }

                        else
                        {
                            isValid = true;

                            // Each row is loaded into the descendants through the ActiveRow
                            // setter. Afterwards the last row stays active and the descendants
                            // hold its values.
                            for (int row = 0; row < _rowCount; row++)
                            {
                                ActiveRow = row;

                                foreach (SimProperty prop in AllDescendants)
                                {
                                    if (prop.Visible)
                                    {
                                        // AllDescendants already visits a group's children, so
                                        // only Body groups, whose validity comes from the base
                                        // rule, are checked as groups themselves.
                                        if (prop.IsGroup)
                                        {
                                            if (((SimPropertyGroup)prop).Display == PropertyDisplayEnum.Body)
                                                isValid &= prop.IsValid;
                                        }
                                        else
                                            isValid &= prop.IsValid;
                                    }
                                }
                            }
                        }
                    }
                }

                _validState = (isValid) ? ValidStateEnum.StateValid : ValidStateEnum.StateInvalid;

                // A failure without a message from a callback or a child gets a generic localized
                // "Input required." error.
                if (!isValid && StateMessage == null)
                {
                    StateMessage = Melmedex.Core.Locale.Message.Format("Input required.");
                    StateMessageType = StateMessageTypes.Error;
                }

                return isValid;
            }
        }

        /// <summary>
        /// Makes a deep copy by serializing this table to memory and deserializing it. The
        /// streaming context carries Extension so that deserialization constructors can reach it.
        /// Every object in the graph must be serializable.
        /// </summary>
        public SimPropertyTable Clone()
        {
            using (var ms = new MemoryStream())
            {
                var ctx = new StreamingContext(StreamingContextStates.All, Extension);
                var formatter = new BinaryFormatter(null, ctx);

                formatter.Serialize(ms, this);

                ms.Position = 0;
                var obj = (SimPropertyTable) formatter.Deserialize(ms);
                return obj;
            }
        }
        #endregion

        #region Overrides of SimProperty

        /// <summary>
        /// Expects a PropertyTable data model, and the cast throws for any other Tag type.
        /// AllowEmpty is read only here.
        /// </summary>
        public override void ReadDataModel(Tag dataModel, bool initCallback = true)
        {
            base.ReadDataModel(dataModel, initCallback);

            var dmTable = (PropertyTable) dataModel;
            _allowEmpty = dmTable.AllowEmpty;
        }
        #endregion

        #region ISerializable Members

        protected SimPropertyTable(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _validState = info.GetValue("ValidState", ValidStateEnum.StateUnknown);
            _updateStateFreq = info.GetValue("UpdateStateFreq", UpdateStateFreqEnum.UpdateOnApply);
        }

        /// <summary>
        /// Adds the cached validation state and the update frequency to the group's data, under the
        /// keys the deserialization constructor reads.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ValidState", _validState);
            info.AddValue("UpdateStateFreq", _updateStateFreq);
        }

        #endregion
    }
    #endregion

    #region SimQuantity

    /// <summary>
    /// Serializes a Quantity through ISerializable as two entries, "Value" as a double and "Unit"
    /// as a string. The deserialization constructor rebuilds the Quantity from these two entries.
    /// </summary>
    [Serializable]
    public class SimQuantity : ISerializable
    {
        [NonSerialized]
        private readonly Quantity _quantity;

        public SimQuantity(Quantity quantity)
        {
            _quantity = quantity;
        }

        public Quantity Value
        {
            get { return _quantity; }
        }

        #region ISerializable Members

        protected SimQuantity(SerializationInfo info, StreamingContext context)
        {
            var value = info.GetDouble("Value");
            var unit = info.GetString("Unit");

            _quantity = new Quantity(value, unit);
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Value", _quantity.Value);
            info.AddValue("Unit", _quantity.Unit);
        }

        #endregion
    }
    #endregion
}
