/*
 * Holds a named parameter that can be read from a small XML format (Parameter elements with Value,
 * Quantity, LastValue and VarType children), built from a property dictionary keyed by the
 * ParamUtils constants, or written back to that XML. Values stay as raw strings and are parsed on
 * each access: Quant and LastAppliedValue give Quantity objects, IntValue and LastIntValue give
 * ints, and empty or ERROR-prefixed strings give null or 0. Properties rebuilds a property
 * dictionary, optionally only the entries that differ from an earlier one, and the equality
 * helpers compare the descriptive fields alone or those plus the parsed value.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Melmedex.Core.Units;
using Melmedex.Core.Commands;
using Melmedex.CFX.Foundation.Utils;

namespace Melmedex.CFX.Foundation.Commands
{
    /// <summary>
    ///  class to encapsulate managing parameter information
    ///  mainly used for the cfx_launcher
    /// </summary>
    public class ParamUtils
    {
        // property keys
        public const string c_parameterName = "ParamName";
        /// <summary>
        /// The dictionary keys shared by the properties constructor and Properties; the two must
        /// use the same constant for each field, or values are lost on a round trip.
        /// </summary>
        public const string c_value = "Value";
        public const string c_paramType = "ParamType";
        public const string c_quantityName = "QuantityName";
        /// <summary>
        /// The quantity name is stored under this key, not under c_quantityName, in both
        /// directions.
        /// </summary>
        public const string c_quantityNameValue = "ValueQuantityName";
        public const string c_lastValue = "LastAppliedValue";
        public const string c_varType = "VariableType";


        // parameter type
        public const string c_inputType = "INPUT FIELD";
        /// <summary>
        /// Type strings are compared exactly by isInputType and isOutputType, so case or spacing
        /// differences make a parameter neither.
        /// </summary>
        public const string c_outputType = "RESPONSE FIELD";

        // error string
        public const string c_error = "ERROR";

        // undefined value
        public const double c_undef = 1.6976931348623157e+308;
    }
    public class ParamInfo
    {
        private string m_name;
        private string m_valueString;
        private string m_quantityName;
        private string m_type;
        private string m_lastValueString;
        /// <summary>
        /// Default used when the properties constructor finds no VariableType key; the six-argument
        /// constructor overwrites it, possibly with an empty string, which VarType() then maps back
        /// to FloatVar.
        /// </summary>
        private string m_varType = "FloatVar";

        /// <summary>
        /// Parse an xml message for parameter information
        /// </summary>
        /// <param name="p_message">XML message</param>
        /// <returns>list of parameter information</returns>
        public static List<ParamInfo> processMessage(string p_message)
        {
            // xml string
            // < Parameter name="P0" type="INPUT FIELD">
            // <Value>1.000000e+000 [m]< /Value><
            // Quantity>1.000000e+000 [m]< /Quantity>
            // < Parameter name="P1" type="INPUT FIELD" quantity="m">< Value>0.000000e+000
            // < Quantity>1.000000e+000 [m]< /Quantity>
            // < /Parameter>
            // < Parameter name="P2" type="OUTPUT FIELD">
            // < Value>1.000000e+000 [m]< /Value>
            // < Quantity>1.000000e-003 [m]< /Quantity>
            // < /Parameter>
            // </Parameters>

            List<ParamInfo> results = new List<ParamInfo>();
            XmlDocument document = new XmlDocument();
            // With no resolver, any external entities or DTDs referenced in the message are not
            // fetched while loading.
            document.XmlResolver = null;
            document.LoadXml(p_message);

            // Matches Parameter elements at any depth, so a wrapping Parameters element is
            // optional.
            XmlNodeList parameterList = document.GetElementsByTagName("Parameter");

            // for each parameter
            for (int i = 0; i < parameterList.Count; i++)
            {
                // Every field starts empty, so a missing attribute or child element yields an
                // empty string rather than null; an empty last value is then replaced by the value
                // in the constructor.
                string name = "";
                string type = "";
                string valueString = "";
                string quantityString = "";
                string lastValueString = "";
                string varType = "";

                // Only the name and type attributes are read; any other attribute, such as
                // quantity, is ignored.
                XmlAttributeCollection attrs = parameterList[i].Attributes;
                // for each attribute
                for (int j = 0; j < attrs.Count; j++)
                {
                    if (attrs[j].Name == "name")
                    {
                        name = attrs[j].Value;
                    }
                    if (attrs[j].Name == "type")
                    {
                        type = attrs[j].Value;
                    }
                }
                // for all nodes under a parameter element
                for (XmlNode child = parameterList[i].FirstChild; child != null; child = child.NextSibling)
                {
                    // Only direct children are inspected, and if a child name repeats, the later
                    // element's text wins.
                    if (child.Name == "Value")
                    {
                        valueString = child.InnerText;
                    }
                    if (child.Name == "Quantity")
                    {
                        quantityString = child.InnerText;
                    }
                    if (child.Name == "LastValue")
                    {
                        lastValueString = child.InnerText;
                    }
                    if (child.Name == "VarType")
                    {
                        varType = child.InnerText;
                    }

                }
                // One ParamInfo is added per Parameter element, in document order; a message with
                // no Parameter elements returns an empty list.
                results.Add(new ParamInfo(name, type, valueString, quantityString, lastValueString,varType));
            }
            return results;
        }

        /// <summary>
        /// default constructor
        /// 
        /// </summary>
        public ParamInfo()
        {
        }

        /// <summary>
        /// Construct from name, type, value+quantity, and last value string
        /// </summary>
        /// <param name="p_name">name</param>
        /// <param name="p_type">type</param>
        /// <param name="p_value">value</param>
        /// <param name="p_quantity">quantity</param>
        /// <param name="p_lastValue">last value. if empty, use value as first-time convenience</param>
        public ParamInfo(string p_name, string p_type, string p_value, 
            string p_quantity, string p_lastValue, string p_varType)
        {
            m_name = p_name;
            m_valueString = p_value;
            m_type = p_type;
            m_quantityName = p_quantity;
            m_varType = p_varType;
            // Falling back to the value means LastAppliedValue equals Quant for a parameter read
            // for the first time, e.g. Value "1.0 [m]" with an empty LastValue gives both as 1.0
            // [m].
            if (p_lastValue == null || p_lastValue.Length == 0)
            {
                m_lastValueString = p_value;
            }
            else
            {
                m_lastValueString = p_lastValue;
            }
        }

        /// <summary>
        /// construct from a properties object
        /// </summary>
        /// <param name="p_properties"></param>
        public ParamInfo(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> p_properties)
        {
            // A missing key leaves that field null (the var type keeps its FloatVar default), so
            // Quant or IntValue on a dictionary without a Value key would work on a null string.
            if (p_properties.ContainsKey(ParamUtils.c_parameterName))
            {
                m_name = (string)p_properties[ParamUtils.c_parameterName];
            }
            if (p_properties.ContainsKey(ParamUtils.c_varType))
            {
                m_varType = (string)p_properties[ParamUtils.c_varType];
            }
            // A present key with a null value becomes an empty string, which Quant turns into null
            // and IntValue into 0; a non-null value is stored through ToString, so a Quantity is
            // kept in its text form and parsed again on demand.
            if (p_properties.ContainsKey(ParamUtils.c_value))
            {
                m_valueString = "";
                if (p_properties[ParamUtils.c_value] != null)
                {
                    m_valueString = p_properties[ParamUtils.c_value].ToString();
                }
            }
            if (p_properties.ContainsKey(ParamUtils.c_quantityNameValue))
            {
                m_quantityName = "";
                if (p_properties[ParamUtils.c_quantityNameValue] != null)
                {
                    m_quantityName = (string)p_properties[ParamUtils.c_quantityNameValue];
                }
            }
            if (p_properties.ContainsKey(ParamUtils.c_paramType))
            {
                m_type = (string)p_properties[ParamUtils.c_paramType];
            }
            if (p_properties.ContainsKey(ParamUtils.c_lastValue))
            {
                m_lastValueString = "";
                if (p_properties[ParamUtils.c_lastValue] != null)
                {
                    m_lastValueString = p_properties[ParamUtils.c_lastValue].ToString();
                }
            }
        }

        /// <summary>
        /// serialize
        /// </summary>
        /// <returns></returns>
        public string serialize()
        {
            // Writes a Parameters element holding one Parameter in the same shape processMessage
            // reads, so passing the result back through processMessage yields a one-item list with
            // the same fields.
            StringWriter sw = new StringWriter();
            XmlTextWriter xtw = new XmlTextWriter(sw);
            xtw.WriteStartElement("Parameters");
            xtw.WriteStartElement("Parameter");
            xtw.WriteAttributeString("name", m_name);
            xtw.WriteAttributeString("type", m_type);
            xtw.WriteStartElement("Value");
            xtw.WriteValue(m_valueString);
            xtw.WriteEndElement();
            xtw.WriteStartElement("Quantity");
            xtw.WriteValue(m_quantityName);
            xtw.WriteEndElement();
            xtw.WriteStartElement("LastValue");
            xtw.WriteValue(m_lastValueString);
            xtw.WriteEndElement();
            xtw.WriteStartElement("VarType");
            xtw.WriteValue(m_varType);
            xtw.WriteEndElement();            
            xtw.WriteEndElement();
            xtw.WriteEndElement();
            return sw.ToString();

        }

        /// <summary>
        /// return true if all non-value settings are equal
        /// </summary>
        /// <param name="p_other"></param>
        /// <returns></returns>
        internal bool nonValueEquals(ParamInfo p_other)
        {
            // Compares name, quantity name, type and var type with string equality, ignoring the
            // value and last value.
            return m_name == p_other.m_name &&
                m_quantityName == p_other.m_quantityName &&
                m_type == p_other.m_type &&
                m_varType == p_other.m_varType;

        }

        /// <summary>
        /// equals operator
        /// </summary>
        /// <param name="p_other">object to compare to</param>
        /// <returns>true if equal</returns>
        public bool Equals(ParamInfo p_other)
        {
            // Both values must be unparseable (empty or ERROR) or both must parse, compare equal
            // and share the same unit; e.g. 1 [m] against 1000 [mm] fails on the unit check even
            // if CompareTo reports them equal.
            return nonValueEquals(p_other) && 
                (Quant == null && p_other.Quant == null ||
                (Quant!=null && p_other.Quant!= null && 
                    Quant.CompareTo(p_other.Quant) == 0 && 
                        Quant.Unit == p_other.Quant.Unit));
        }

        /// <summary>
        /// check just value equals ignore quantities
        /// this one applies to dimensionless number
        /// </summary>
        /// <param name="p_value"></param>
        /// <returns></returns>
        public bool ValueEquals(string p_value)
        {
            // An empty argument matches only an empty or null stored value, and an ERROR-prefixed
            // argument never matches.
            if (p_value.Length == 0)
            {
                return (m_valueString == null || m_valueString.Length == 0);
            }
            else if (p_value.StartsWith(ParamUtils.c_error))
            {
                return false;
            }
            else
            {
                // Unlike Equals, no separate unit check is made; the result depends only on
                // Quantity.CompareTo, and a stored empty or ERROR value gives false.
                Quantity current = Quant;
                return current != null && (current.CompareTo(Quantity.Parse(p_value)) == 0);
            }
        }

        /// <summary>
        /// accessor for name
        /// </summary>
        /// <returns>name</returns>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// accessor for value
        /// </summary>
        /// <returns>value</returns>
        public Quantity Quant
        {
            get
            {
                // The stored string is parsed again on every access, so repeated reads return
                // fresh Quantity objects.
                if (m_valueString.Length == 0)
                {
                    return null;
                }
                else if (m_valueString.StartsWith(ParamUtils.c_error))
                {
                    return null;
                }
                else
                {
                    return Quantity.Parse(m_valueString);
                }
            }
        }

        /// <summary>
        /// integer value
        /// </summary>
        /// <returns>value</returns>
        public int IntValue
        {
            get
            {
                // An empty string maps to 0; other text goes through Convert.ToInt32, which throws
                // FormatException for non-integer text such as "1.5".
                if (m_valueString.Length == 0)
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(m_valueString);
                }
            }
        }

        /// <summary>
        /// square quant value for SINGLE value like Number
        /// </summary>
        /// <returns></returns>
        public string QuantValue
        {
            get
            {
                return m_valueString;
            }
        }

        /// <summary>
        /// accessor for quantity
        /// </summary>
        /// <returns>quantity</returns>
        public string QuantityName
        {
            get
            {
                // Empty is normalized to null so callers test only for null.
                if (m_quantityName == null || m_quantityName.Length == 0)
                {
                    return null;
                }
                else
                {
                    return m_quantityName;
                }
            }
        }

        /// <summary>
        /// Get last applied value
        /// </summary>
        /// <returns>last applied value</returns>
        public Quantity LastAppliedValue
        {
            get
            {
                // Same rules as Quant, but applied to the last applied value and also guarding
                // against null.
                if (m_lastValueString == null || m_lastValueString.Length == 0)
                {
                    return null;
                }
                else if (m_lastValueString.StartsWith(ParamUtils.c_error))
                {
                    return null;
                }
                else
                {
                    return Quantity.Parse(m_lastValueString);
                }
            }
        }

        /// <summary>
        /// Get integer last applied value
        /// </summary>
        /// <returns>integer last applied value</returns>
        public int LastIntValue
        {
            get
            {
                // Same mapping as IntValue, applied to the last applied value.
                if (m_lastValueString.Length == 0)
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt32(m_lastValueString);
                }
            }
        }
        /// <summary>
        /// Get the type
        /// </summary>
        /// <returns></returns>
        public string Type
        {
            get
            {
                return m_type;
            }
        }

        public bool isInputType()
        {
            return Type == ParamUtils.c_inputType;
        }

        public bool isOutputType()
        {
            return Type == ParamUtils.c_outputType;
        }

        public string VarType()
        {
            // Null or empty falls back to FloatVar, so IsFloatVar is true for parameters read
            // without a VarType element.
            if (m_varType==null || m_varType.Length == 0)
            {
                return "FloatVar";
            }
            else
            {
                return m_varType;
            }
        }

        public bool IsFloatVar()
        {
            // Any var type other than these two names makes both checks false.
            return (VarType().Equals("FloatVar"));
        }

        public bool IsIntegerVar()
        {
            return (VarType().Equals("IntegerVar"));
        }

        public bool isValidForSending()
        {
            // Only input-type parameters qualify; output and unknown types do not.
            return isInputType();
        }

        public Dictionary<string, object> Properties(Dictionary<string, object> p_check = null)
        {
            // With no p_check every entry is returned; with one, only entries whose value differs
            // from p_check are added. For example, if p_check has the same name, type and var
            // type, those three keys are left out.
            Dictionary<string, object> results = new Dictionary<string, object>();
            // p_check, when given, must hold every key read below, since the Dictionary indexer
            // throws KeyNotFoundException for a missing key.
            if (p_check == null || (string)p_check[ParamUtils.c_parameterName] != m_name)
            {
                results.Add(ParamUtils.c_parameterName, m_name);
            }
            if (p_check == null || (string)p_check[ParamUtils.c_paramType] != m_type)
            {
                results.Add(ParamUtils.c_paramType, m_type);
            }
            if (p_check == null || (string)p_check[ParamUtils.c_varType] != VarType())
            {
                results.Add(ParamUtils.c_varType, VarType());
            }
            // Integer parameters send ints under the Value and LastAppliedValue keys, so p_check
            // must hold ints there; other var types send Quantity objects and are cast as such.
            if (this.IsIntegerVar())
            {
                if (p_check == null || !((int)p_check[ParamUtils.c_value]).Equals(IntValue))
                {
                    results.Add(ParamUtils.c_value, IntValue);
                }
                if (p_check == null || !((int)p_check[ParamUtils.c_lastValue]).Equals(LastIntValue))
                {
                    results.Add(ParamUtils.c_lastValue, LastIntValue);
                }
            }
            else
            {
                // Value is added when either side is null, the units differ or the magnitudes
                // differ; e.g. p_check 2 [m] against Quant 2 [mm] is added on the unit test alone.
                // A null Quant is always added, as null.
                if (p_check == null || p_check[ParamUtils.c_value] == null || 
                        Quant == null ||
                        ((Quantity)p_check[ParamUtils.c_value]).Unit != Quant.Unit ||
                        ((Quantity)p_check[ParamUtils.c_value]).CompareTo(Quant) != 0)
                {
                    results.Add(ParamUtils.c_value, Quant);
                }
                if (p_check == null || p_check[ParamUtils.c_quantityNameValue] == null ||
                        QuantityName == null || 
                        (string)p_check[ParamUtils.c_quantityNameValue] != QuantityName)
                {
                    results.Add(ParamUtils.c_quantityNameValue, QuantityName);
                }
                // The last value is also re-sent when the quantity name differs, even if the last
                // value itself is unchanged.
                if (p_check == null || p_check[ParamUtils.c_lastValue] == null ||
                        LastAppliedValue == null ||
                        (string)p_check[ParamUtils.c_quantityNameValue] != QuantityName ||
                        ((Quantity)p_check[ParamUtils.c_lastValue]).Unit != LastAppliedValue.Unit ||
                        ((Quantity)p_check[ParamUtils.c_lastValue]).CompareTo(LastAppliedValue)!=0)
                {
                    results.Add(ParamUtils.c_lastValue, LastAppliedValue);
                }
            }
            // An empty dictionary means nothing differs from p_check.
            return results;
            
        }

        /// <summary>
        /// Returns true if the current value of the parameter
        /// is invalid
        /// </summary>
        /// <returns></returns>
        internal bool isError()
        {
            // An ERROR prefix on the raw value marks a failed evaluation, which Quant also reports
            // as null.
            return this.m_valueString.StartsWith(ParamUtils.c_error);
        }

        internal void checkForError(IFullContext context, string p_routine)
        {
            if (isError())
            {
                // Shows an error with the calling routine's name and the raw value string, so the
                // ERROR text itself reaches the message; nothing is thrown.
                ErrorMessage.showMessage(context, Melmedex.Core.Messaging.MessageType.Error, p_routine, Melmedex.Core.Locale.Message.Format("Parameter Evaluation Failed!", new object[] { }), this.QuantValue);
            }
        }
    }
}
