/*
 * Static helpers for reading AUTODYN material XML: they map tag enums to element and attribute
 * names, normalise unit and type text, read Property nodes into AutoDynProperty values, build the
 * list of property type names an equation node implies, and clone dependent properties from a
 * shared master material. All lookup tables are static and filled once by the static constructor,
 * so every caller sees the same maps, including any entries added later to the public unitsMap.
 * MasterMaterial must be set before GetDependentProperties finds any dependency key, because that
 * method reads the field without a null check.
 */
using System;
using System.Collections.Generic;
using Melmedex.EngineeringData.Utilities;
using System.Xml;

using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Microsoft.Win32;

namespace Melmedex.EngineeringData.AUTODYNUtils
{
    public class Utils
    {
        /// <summary>
        /// Process-wide slot shared by all callers; GetDependentProperties reads it to find the
        /// property each dependency clone is copied from.
        /// </summary>
        public static IMaterial MasterMaterial
        {
            set { _masterMaterial = value; }
            get { return _masterMaterial; }
        }

        /// <summary>
        /// Separate process-wide slot; GetDependentProperties does not read this one.
        /// </summary>
        public static IMaterial MasterMaterial120
        {
            set { _masterMaterial120 = value; }
            get { return _masterMaterial120; }
        }

        private static IMaterial _masterMaterial = null;
        private static IMaterial _masterMaterial120 = null;


        
        /// <summary>
        /// Maps slash-style unit text to exponent form, e.g. "m/s" becomes "m s^-1"; lookups use
        /// the default comparer, so they are exact and case-sensitive, and unknown units pass
        /// through unchanged.
        /// </summary>
        public static Dictionary<string, string> unitsMap = new Dictionary<string, string>();
        
        
        /// <summary>
        /// Name_Tag and MaterialName_Tag both resolve to element "Name", while name_Tag resolves to
        /// the lowercase attribute "name" read from Property nodes.
        /// </summary>
        private static Dictionary<ENUM_TAGS, string> enumMap = new Dictionary<ENUM_TAGS, string>();
        
        /// <summary>
        /// Translates AUTODYN type names into the names used in type hints; "Johnson-Holmquist"
        /// maps to itself so both spellings end up the same.
        /// </summary>
        private static Dictionary<string, string> propertyNameMap = new Dictionary<string, string>();
        /// <summary>
        /// Base property names searched for in every equation node; "Density" is searched for under
        /// a substituted name, but is still reported as "Density".
        /// </summary>
        private static List<string> propList = new List<string>();
        
        /// <summary>
        /// Runs once before first use of Utils; Dictionary.Add throws on a duplicate key, so a
        /// repeated entry here would make the type unusable through a TypeInitializationException.
        /// </summary>
        static Utils()
        {
            
            if (enumMap != null)
            {
                enumMap.Add(ENUM_TAGS.Materials_Tag, "Materials");
                enumMap.Add(ENUM_TAGS.Material_Tag, "Material");
                enumMap.Add(ENUM_TAGS.MaterialName_Tag, "Name");
                enumMap.Add(ENUM_TAGS.Property_Tag, "Property");
                enumMap.Add(ENUM_TAGS.Type_Tag, "Type");
                enumMap.Add(ENUM_TAGS.Unit_Tag, "Unit");
                enumMap.Add(ENUM_TAGS.Unitless_Tag, "Unitless");
                enumMap.Add(ENUM_TAGS.Units_Tag, "Units");
                enumMap.Add(ENUM_TAGS.Data_Tag, "Data");
                enumMap.Add(ENUM_TAGS.Equation_Tag, "Equation");
                enumMap.Add(ENUM_TAGS.Reference_Tag, "Reference");
                enumMap.Add(ENUM_TAGS.format_Tag, "format");
                enumMap.Add(ENUM_TAGS.Name_Tag, "Name");
                enumMap.Add(ENUM_TAGS.name_Tag, "name");
            }
            if (unitsMap != null)
            {
                unitsMap.Add("g/cm3", "g cm^-3");
                unitsMap.Add("m/s", "m s^-1");
                unitsMap.Add("s/m", "s m^-1");
                unitsMap.Add("J/kgK", "J kg^-1 K^-1");
            }
            
            
            if (propertyNameMap != null)
            {
                propertyNameMap.Add("P alpha", "P-alpha");
                propertyNameMap.Add("Johnson-Holmquist", "Johnson-Holmquist");
                propertyNameMap.Add("Johnson Holmquist", "Johnson-Holmquist");
                propertyNameMap.Add("Hydro (Pmin)", "Tensile Pressure");
                propertyNameMap.Add("von Mises", "Bilinear Isotropic Hardening");
                propertyNameMap.Add("Piecewise JC", "Multilinear Isotropic Hardening");
                propertyNameMap.Add("Porous EOS", "Compaction EOS");
            }
            
            if (propList != null)
            {
                propList.Add("Bulk Modulus");
                propList.Add("Shear Modulus");
                propList.Add("Density");
                propList.Add("Specific Heat");
            }
        }

        public enum ENUM_TAGS
        {
            Materials_Tag = 1,
            Material_Tag = 2,
            Name_Tag = 3,
            Type_Tag = 4,
            name_Tag = 5,
            Property_Tag = 6,
            Equation_Tag = 7,
            Data_Tag = 8,
            format_Tag = 9,
            Units_Tag = 10,
            Unit_Tag = 11,
            Unitless_Tag = 12,
            MaterialName_Tag = 13,
            Reference_Tag = 14

        }



        /// <summary>
        /// Immutable name, data and units triple; the default value returned when a lookup finds
        /// nothing has all three fields null.
        /// </summary>
        public struct AutoDynProperty
        {
            private string _name;
            private string _data;
            private string _units;

            public AutoDynProperty(string name, string data, string units)
            {
                this._name = name;
                _data = data;
                _units = units;
            }

            public string Name
            {
                get { return _name; }
            }

            public string Data
            {
                get { return _data; }
            }

            public string Units
            {
                get { return _units; }
            }
        }

        /// <summary>
        /// For each key DependencyManager reports for propName, clones the master material's
        /// property of that type. Types missing from the master are skipped, and a type already in
        /// the result is not added again. The method returns null, not an empty collection, when
        /// nothing is cloned.
        /// </summary>
        public static IMaterialPropertyColl GetDependentProperties(string propName)
        {
            IMaterialPropertyColl retColl = null;
            foreach (MaterialPropertyKey key in DependencyManager.GetDependencyProperties(propName, "", "", "", null))
            {
                
                IMaterialProperty refProp = _masterMaterial.GetPropertyByType(key.TypeName);
                if (refProp != null)
                {
                    IMaterialProperty newProp = new MaterialPropertyClass();
                    newProp.Clone(refProp);
                    if (retColl == null) { retColl = new MaterialPropertyCollClass(); }
                    if (retColl.GetByType(key.TypeName) == null)
                    { retColl.Add(newProp); }
                }
            }
            return retColl;
        }

        /// <summary>
        /// True as soon as any name exactly and case-sensitively matches one of five names, e.g. a
        /// list containing "Erosion"; a null or empty list gives false.
        /// </summary>
        public static bool CanIgnoreEquationNode(List<string> namesList)
        {
          if (namesList != null)
          {
              foreach (string name in namesList)
              {
            if (name.Equals("RHT Concrete Failure") || name.Equals("Johnson-Holmquist Failure") || name.Equals("Material Cutoffs") || name.Equals("Erosion") || name.Equals("None"))
            {
              return true;
            }
              }
          }
          return false;
        }

        /// <summary>
        /// Returns the trimmed attribute text, or "" when the node has no attribute collection or
        /// lacks the attribute; node itself must not be null.
        /// </summary>
        public static string GetAttributeValue(XmlNode node, string name)
        {
            string retval = "";
            XmlNode cNode;
            XmlAttributeCollection atC = node.Attributes;
            
            if (atC != null)
            {
                cNode = atC.GetNamedItem(name);
                if (cNode != null) { retval = cNode.InnerText; }
            }            
            return retval.Trim();
        }

        /// <summary>
        /// Reads the name attribute plus the Data and Units children; a missing Data or Units child
        /// throws NullReferenceException. "Nonlinear" becomes "Non-Linear", units "none" become "",
        /// and "g/cm3" becomes "g cm^-3" through unitsMap.
        /// </summary>
        public static AutoDynProperty GetAutoDynPropertyData(XmlNode pProperty)
        {

            string dataName = GetAttributeValue(pProperty, Tags(ENUM_TAGS.name_Tag) );
            XmlNode pData = pProperty.SelectSingleNode("./" + Tags(ENUM_TAGS.Data_Tag));
            string dataVal = pData.InnerText.Trim();
            if (dataVal.Equals("Nonlinear")) dataVal = "Non-Linear";

            XmlNode pUnit = pProperty.SelectSingleNode("./" + Tags(ENUM_TAGS.Units_Tag) );
            string unit = pUnit.InnerText.Trim();
            if (unit.Equals("none")) { unit = ""; }
            string convUnit;
            if (unit != "" && unitsMap.TryGetValue(unit, out convUnit))
            {
                unit = convUnit;
            }
         
            return new AutoDynProperty(dataName, dataVal, unit);
        }

        /// <summary>
        /// Matches the first Property child whose whitespace-normalised name attribute equals
        /// nodeName; a null eqnNode or no match gives the default struct with null fields.
        /// </summary>
        public static AutoDynProperty GetAutoDynPropertyData(XmlNode eqnNode, string nodeName )
        {        
            if (eqnNode != null)
            {                
                string xpath = "./Property[normalize-space(@name) = " + XPathLiteral(nodeName) + "] ";
                XmlNode res = eqnNode.SelectSingleNode(xpath);
                if (res != null)
                {
                    return GetAutoDynPropertyData(res);
                }
            }
            return new AutoDynProperty();
        }

        /// <summary>
        /// XPath 1.0 literals cannot escape quotes, so the method picks the quote character the
        /// value lacks; when both are present it splits at each apostrophe, e.g. a'b"c becomes
        /// concat('a',"'",'b"c').
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (value == null) { return "''"; }
            if (!value.Contains("'")) { return "'" + value + "'"; }
            if (!value.Contains("\"")) { return "\"" + value + "\""; }
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Returns null for an enum value with no entry in enumMap.
        /// </summary>
        public static string Tags(ENUM_TAGS skey)
        {
            if (enumMap.ContainsKey(skey))
            {
                return enumMap[skey];
            }
            return null;
        }

        /// <summary>
        /// Builds the type-hint list for an equation node: one entry derived from its Name and Type
        /// children, then entries for string-format flags, then the base property names found. The
        /// Name and Type children are required, or a NullReferenceException follows. A Type of
        /// "None" leaves the hint as "None".
        /// </summary>
        public static List<string> GetPropertiesNamesFromEquation(XmlNode eqnNode)
        {
            XmlNode nNode = eqnNode.SelectSingleNode("./" + Tags(ENUM_TAGS.Name_Tag));
            string eqn_type_name = nNode.InnerText.Trim();


            XmlNode tNode = eqnNode.SelectSingleNode("./" + Tags(ENUM_TAGS.Type_Tag));
            string curr_type_name = tNode.InnerText.Trim();            
            List<string> retVal = new List<string>();
            string datahint_type = "None"; 
            if (!curr_type_name.Equals("None"))
            {
                // Example: Name "Equation of State" with Type "P alpha" gives "P-alpha EOS"; an
                // unmapped type is used as written before " EOS" is appended.
                if (eqn_type_name.Equals("Equation of State"))
                {
                    string type = curr_type_name;
                    if (propertyNameMap.ContainsKey(curr_type_name))
                    {
                        type = propertyNameMap[curr_type_name];
                    }
                    datahint_type = type + " EOS";
                }
                else if (eqn_type_name.Equals("Failure") || eqn_type_name.Equals("Strength"))
                {
                    if (curr_type_name.Equals("von Mises"))
                    {
                        datahint_type = "Bilinear Isotropic Hardening";
                    }
                    else if (curr_type_name.Equals("Piecewise JC"))
                    {
                        datahint_type = "Multilinear Isotropic Hardening";
                    }
                    else if (curr_type_name.Equals("MO Granular"))
                    {
                        datahint_type = curr_type_name;
                    }
                    else
                    {
                        string type = curr_type_name;
                        if (propertyNameMap.ContainsKey(curr_type_name))
                        {
                            type = propertyNameMap[curr_type_name];
                        }
                        // Example: Name "Strength" with Type "Johnson Holmquist" gives
                        // "Johnson-Holmquist Strength".
                        datahint_type = type + " " + eqn_type_name;
                    }
                }
                else if (eqn_type_name.Equals("Material Cutoffs") || eqn_type_name.Equals("Erosion"))
                {
                    datahint_type = eqn_type_name;
                }
                else
                {
                    datahint_type = curr_type_name;
                }
            }
            
            // Linear and Hyperelastic equations of state add no type entry, so their list starts
            // with whatever the later steps find.
            if (!(eqn_type_name == "Equation of State" && curr_type_name == "Linear" ))
            {
                if (!(eqn_type_name == "Equation of State" && curr_type_name == "Hyperelastic"))
                {
                    retVal.Add(datahint_type);
                }
            }


            // Only Data elements whose format attribute is "string" are checked: "Polynomial" adds
            // "Polynomial EOS", and "Yes" scans every attribute of the parent Property, not only
            // name, for the two failure option names.
            string xpath = "./Property/Data[normalize-space(@format) = 'string'] ";
            XmlNodeList nl1 = eqnNode.SelectNodes(xpath);
            if (nl1 != null)
            {
                foreach (XmlNode line in nl1)
                {
                    string fmt = line.InnerText.Trim();
                    if (fmt.Equals("Polynomial"))
                    {
                        retVal.Add("Polynomial EOS");
                    }
                    else if (fmt.Equals("Yes"))
                    {
                        XmlNode pNode = line.ParentNode;
                        if (pNode != null)
                        {
                            XmlAttributeCollection attNodes = pNode.Attributes;
                            foreach (XmlAttribute att in attNodes)
                            {
                                string attValue = att.InnerText.Trim();
                                if (attValue.Equals("Crack Softening"))
                                {
                                    retVal.Add("Crack Softening Failure");
                                }
                                else if (attValue.Equals("Stochastic failure"))
                                {
                                    retVal.Add("Stochastic Failure");
                                }
                            }
                        }
                    }
                }
            }

            foreach(string name in propList)
            {
                string propName = name;
                 // P-alpha porous EOS data keeps density under "Porous density", others under
                 // "Reference density"; the comparison ignores case.
                 if (name.Equals("Density"))
                 {
                     if (string.Compare(datahint_type , "P-alpha EOS", true) == 0)
                     {
                         propName = "Porous density";
                     }
                     else
                     {
                         propName = "Reference density";
                     }
                 }
                 
                 
                // Three searches, loosest last: exact normalised name; propName containing the
                // first name attribute found under a Property; then a name attribute containing
                // propName. All of them are case-sensitive.
                xpath = "./Property[normalize-space(@name) = '" + propName + "'] ";
                XmlNode res = eqnNode.SelectSingleNode(xpath);
                if (res == null)
                {
                    xpath = "./Property[contains('" + propName + "',.//@name)]";
                    res = eqnNode.SelectSingleNode(xpath);
                    if (res == null)
                    {
                        xpath = "./Property[contains(.//@name,'" + propName + "')]";
                        res = eqnNode.SelectSingleNode(xpath);
                        if (res == null)
                        {
                            continue;
                        }
                    }
                }
                // Adds the base name rather than the searched name, and adds it once per property
                // found, so properties that are not found are skipped without notice.
                retVal.Add(name);
            }
            
            return retVal;
        }

    }
}
