/*
 * Holds child properties in a PropertyCollection and walks them as a tree. AllDescendants feeds
 * both validation and LightPropertyTable's row loading and saving. The name-based helpers all
 * resolve children through the collection's name indexer, then cast or read Value.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core
{
    public class LightPropertyGroup : LightProperty, ISimPropertyGroup
    {
        public PropertyDisplayEnum Display { get; set; }
        public IPropertyCollection Properties { get; private set; }

        /// <summary>
        /// Depth-first and pre-order: each child is yielded before its own descendants, and nested
        /// groups are expanded recursively and lazily. For children [A, G(B, C), D], the order is
        /// A, G, B, C, D.
        /// </summary>
        public IEnumerable<ISimProperty> AllDescendants
        {
            get
            {
                foreach (ISimProperty property in Properties)
                {
                    yield return property;

                    ISimPropertyGroup grp = property as ISimPropertyGroup;
                    if (grp != null)
                    {
                        foreach (ISimProperty property2 in grp.AllDescendants)
                        {
                            yield return property2;
                        }
                    }
                }
            }
        }

        public LightPropertyGroup(string name = null, PropertyDisplayEnum displayEnum = PropertyDisplayEnum.Children)
            : base(name)
        {
            IsGroup = true;
            Properties = new PropertyCollection(this);
            Display = displayEnum;
        }

        public override bool IsValid
        {
            get
            {
                var valid = true;
                // Unless the group is OnlyActive, it is valid only when every visible child is
                // valid. The &= operator evaluates every child, so each child still runs its own
                // check after one fails. With no visible children the group is valid.
                if (Display != PropertyDisplayEnum.OnlyActive)
                {
                    foreach (var property in Properties.Where(property => property.Visible))
                    {
                        valid &= property.IsValid;
                    }
                }
                else
                {
                    valid = base.IsValid;
                }
                return valid;
            }
        }

        /// <summary>
        /// Returns the argument so a caller can create, add and keep a typed reference in one
        /// expression.
        /// </summary>
        public T Add<T>(T property)
            where T : LightProperty
        {
            Properties.Add(property);
            return property;
        }

        public T Insert<T>(int index, T property)
            where T : LightProperty
        {
            Properties.Insert(index, property);
            return property;
        }

        public void Remove(string name)
        {
            Properties.Remove(Properties[name]);
        }

        public T GetValue<T>(string name)
        {
            var value = GetValue(name);
            // A float property may hold a boxed double (see the LightPropertyFloat double
            // constructor), and unboxing that straight to float throws InvalidCastException. The
            // conversion handles any numeric box, and it turns a null value into 0.
            if (typeof(T) == typeof(float))
            {
                value = System.Convert.ToSingle(value);
            }
            // For any other T the box is cast as is, so the stored type must match T exactly. A
            // null value with a value-type T throws.
            return (T)(object)value;
        }

        public object GetValue(string name)
        {
            var property = Get(name);
            if (property != null)
            {
                return property.Value;
            }
            return null;
        }

        public void SetValue(string name, object value)
        {
            var property = Get(name);
            property.Value = value;
        }

        public LightProperty Get(string name)
        {
            var q = Properties[name];
            return (LightProperty)q;
        }

        public LightPropertyGroup GetGroup(string name)
        {
            var q = Properties[name];
            // Throws InvalidCastException when the named child exists but is not a
            // LightPropertyGroup.
            return (LightPropertyGroup)q;
        }
    }
}
