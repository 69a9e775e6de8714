/*
 * Declares the typed property kinds. Each scalar constructor passes its value to LightProperty
 * along with a control name such as "float", "text", "boolean", "integer" or "select".
 * LightPropertyGroupSelect is a group that behaves as a select: it sets its value, options,
 * control and mandatory flag itself, because the group base constructor takes only a name and a
 * display mode.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core
{
    public class LightPropertyFloat : LightProperty
    {
        public LightPropertyFloat(string name, float value = 0, bool mandatory = true)
            : base(name, "float", value, mandatory)
        {
        }

        /// <summary>
        /// The double overload keeps the value boxed as a double;
        /// LightPropertyGroup.GetValue&lt;float&gt; reads it back through Convert.ToSingle, so an
        /// unboxing cast is not needed.
        /// </summary>
        public LightPropertyFloat(string name, double value, bool mandatory = true)
            : base(name, "float", value, mandatory)
        {
        }
    }

    public class LightPropertyText : LightProperty
    {
        public LightPropertyText(string name, string value = null, bool mandatory = true)
                : base(name, "text", value, mandatory)
        {
        }
    }

    public class LightPropertyBool : LightProperty
    {
        public LightPropertyBool(string name, bool value = false, bool mandatory = true)
            : base(name, "boolean", value, mandatory)
        {
        }
    }

    public class LightPropertyInt : LightProperty
    {
        public LightPropertyInt(string name, int value = 0, bool mandatory = true)
            : base(name, "integer", value, mandatory)
        {
        }
    }

    public class LightPropertySelect : LightProperty
    {
        public LightPropertySelect(string name, IEnumerable<string> options, object value = null, bool mandatory = true)
            : base(name, "select", value, mandatory)
        {
            // The options sequence is enumerated once into a list, so later changes to the
            // caller's source do not show here.
            Options = options.ToList();
        }
    }

    public class LightPropertyGroupSelect : LightPropertyGroup
    {
        public LightPropertyGroupSelect(string name, IEnumerable<string> options, object value = null, bool mandatory = true)
            : base(name, PropertyDisplayEnum.OnlyActive)
        {
            DefaultValue = value;
            Value = value;

            Options = options.ToList();

            Control = "select";
            Mandatory = mandatory;
        }
    }
}
