/*
 * Holds one level of a discrete parameter: its index, the parameter's reference and ID, and a
 * value that is either an integer or a string. The Value setter records which of the two it holds.
 * The value is not persisted as a normal spec; AugmentPersistedData writes a type tag and the
 * value as text, and ProcessAugmentedPersistedData reads the tag first and uses it to convert the
 * text back.
 */
using System;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Utilities.Collections;
using Melmedex.Units.Core;
using Melmedex.Core.Units;
using System.Globalization;
using System.Collections.Generic;

namespace Melmedex.DesignXplorer.DataModel
{
	[DataEntity(EntityType, IsParameterizable = false, Exposure = ExposureLevel.User)]
	public class DiscreteLevelDataObject : DataObject
	{
        public const string EntityType = "DiscreteLevel";

		[Spec(Label = "Index", Exposure = ExposureLevel.User)]
		public int Index;

		[Spec(Label = "Parameter", Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Engineer)]
		public DataReference Parameter;

		[Spec(Label = "ParameterID", Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.Engineer)]
		public string ParameterID;

		/// <summary>
		/// Type tag for _value. It stays integer until Value is set.
		/// </summary>
		private InputParameterDataObject.enumDiscreteType _valueType = InputParameterDataObject.enumDiscreteType.eInteger;
		private object _value;
		[Spec(Label = "Value", Exposure = ExposureLevel.User, IsPersistent = false)]
		public object Value
		{
			get { return _value; }
			// Only a string is tagged as string. Any other value, null included, is tagged as
			// integer. Writing _value directly leaves the tag unchanged.
			set { if (value is string) _valueType = InputParameterDataObject.enumDiscreteType.eString; else _valueType = InputParameterDataObject.enumDiscreteType.eInteger; _value = value; }
		}

		#region Constructors

		public DiscreteLevelDataObject(string name, DataObjectContainer owningContainer)
			: base(name, owningContainer)
		{
		}

		public DiscreteLevelDataObject(string name, DataObjectContainer owningContainer, DataReference param, string id, object value, int index)
			: base(name, owningContainer)
		{
			Parameter = param;
			Value = value;
			Index = index;
			ParameterID = id;
		}

		/// <summary>
		/// Copies name, value and index from reflevel, but binds the copy to the given parameter
		/// and ID.
		/// </summary>
		public DiscreteLevelDataObject(DiscreteLevelDataObject reflevel, DataObjectContainer owningContainer, DataReference param, string id)
			: this(reflevel.Name, owningContainer, param, id, reflevel.Value, reflevel.Index)
		{
		}
		#endregion

		#region Versioning
		public override int Version
		{
			get
			{
				return 2;
			}
		}

		public override void AugmentPersistedData(System.Collections.Generic.IDictionary<string, object> dataPairs, IProtectedContext context)
		{
			// The tag is written even when the value is null.
			dataPairs.Add("ValueType", (int)_valueType);
			// Saved as text, so an integer 3 is stored as "3"; a null value is not saved.
			if (_value != null)
				dataPairs.Add("Value", _value.ToString());
		}

		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
		{
			object valueTypeObj;
			// With no saved tag, the current tag (integer by default) is kept.
			if (dataPairs.TryGetValue("ValueType", out valueTypeObj))
				_valueType = (InputParameterDataObject.enumDiscreteType)valueTypeObj;

			object valueObj;
			// With no saved value, which is the case when a null was saved, _value is left as it
			// is.
			if (dataPairs.TryGetValue("Value", out valueObj))
				switch (_valueType)
				{
					case InputParameterDataObject.enumDiscreteType.eInteger:
                        // An integer tag with stored text "3" gives 3. Text that does not parse as
                        // an integer makes Convert throw.
                        _value = Convert.ToInt32(valueObj, CultureInfo.InvariantCulture);
						break;
					default:
                        // With a string tag, the stored text is restored unchanged.
                        _value = valueObj.ToString();
						break;
				}
		}

		#endregion
	}
}
