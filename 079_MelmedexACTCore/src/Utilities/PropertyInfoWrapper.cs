using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.Utilities
{
    /// <summary>
    /// A .NET property of an object shown as a property of the details view: its value is read
    /// and written on the object, and its caption, control and visibility come from its
    /// SimProperty attribute where it has one.
    /// </summary>
    public class PropertyInfoWrapper : LightProperty
    {
        private readonly object _owner;
        private readonly PropertyInfo _info;

        public PropertyInfoWrapper(object owner, PropertyInfo info, int id, ISimPropertyGroup parent = null)
            : base(info.Name, ControlOf(info), null, false)
        {
            _owner = owner;
            _info = info;
            Id = id;
            ParentPropertyGroup = parent;
            ReadOnly = !info.CanWrite;
            SimPropertyAttribute attribute = info.GetSingleAttribute<SimPropertyAttribute>();
            if (attribute != null)
            {
                Name = attribute.Name ?? info.Name;
                Caption = attribute.Caption ?? Name;
                Control = attribute.Control ?? Control;
                Visible = attribute.Visible;
            }
            else
            {
                Visible = info.CanRead && info.GetIndexParameters().Length == 0;
            }
            if (info.PropertyType.IsEnum)
                Options = Enum.GetNames(info.PropertyType).ToList();
        }

        private static string ControlOf(PropertyInfo info)
        {
            Type type = Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType;
            if (type == typeof(bool))
                return "boolean";
            if (type == typeof(int) || type == typeof(long) || type == typeof(short))
                return "integer";
            if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
                return "float";
            if (type.IsEnum)
                return "select";
            return "text";
        }

        /// <summary>
        /// The value of the property on its object; a new value is converted to the property's type.
        /// </summary>
        public override object Value
        {
            get { return _info.CanRead ? _info.GetValue(_owner, null) : null; }
            set
            {
                object oldValue = Value;
                Type type = Nullable.GetUnderlyingType(_info.PropertyType) ?? _info.PropertyType;
                object converted = value == null || type.IsInstanceOfType(value)
                    ? value
                    : type.IsEnum ? Enum.Parse(type, Convert.ToString(value, CultureInfo.InvariantCulture))
                    : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                _info.SetValue(_owner, converted, null);
                InternalValue = oldValue;
                base.Value = converted;
            }
        }
    }

    /// <summary>
    /// A group of the details view that holds the properties of a nested settings object.
    /// </summary>
    public class PropertyGroupCaptionWrapper : LightPropertyGroup
    {
        public PropertyGroupCaptionWrapper(int id, string name, ISimPropertyGroup parent)
            : base(name, PropertyDisplayEnum.Header)
        {
            Id = id;
            ParentPropertyGroup = parent;
        }
    }
}
