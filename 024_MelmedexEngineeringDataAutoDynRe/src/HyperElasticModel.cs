/*
 * Reads a hyperelastic strength entry from an XML equation node into this model's Property.
 * FillData reads the string Data of the "Model" property. For "Ogden" or "Mooney-Rivilin" it looks
 * the library property up in Utils.MasterMaterial120, falling back to Utils.MasterMaterial. It
 * copies that property into Property, using the export's order or parameter count as the
 * definition method, and selects the matching property data by qualifier. It then passes that data
 * to FillOgdenPropertyData or FillMooneyRivilinPropertyData. Each helper maps library variable
 * types to export Property names and writes every parsed value at datum index 0.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using Melmedex.EngineeringData.AUTODYNUtils;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.AutoDynReader
{
    /// <summary>
    /// Class HyperElasticModel
    /// </summary>
    public class HyperElasticModel : AUTODYNModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HyperElasticModel"/> class.
        /// </summary>
        public HyperElasticModel()
            : base("Hyperelastic Strength")
        {

        }
        /// <summary>
        /// Fills the data.
        /// </summary>
        /// <param name="eqnNode">The EQN node.</param>
        /// <returns><c>true</c> if [success] [the specified EQN node]; otherwise, <c>false</c>.</returns>
        public override bool FillData(XmlNode eqnNode)
        {
            // success is never set to true. A true result can only come from a fill helper
            // returning directly, so every fall-through path returns false.
            bool success = false;
            if (eqnNode == null)
            {
                return success;
            }
            // normalize-space trims and collapses whitespace in the name attribute, so a name
            // written as " Model " still matches.
            string sXpath = "./Property[normalize-space(@name) = 'Model']";
            XmlNode propertyNode = eqnNode.SelectSingleNode(sXpath);
            if (propertyNode == null)
            {
                return success;
            }
            // Only the first Data child whose format is "string" is read. A Model property without
            // one falls through to return false.
            sXpath = @"./Data[normalize-space(@format) = 'string']";
            XmlNode dataNode = propertyNode.SelectSingleNode(sXpath);
            if (dataNode != null)
            {
                // The comparisons below are exact and case-sensitive after Trim. Any model text
                // other than "Ogden" or "Mooney-Rivilin" returns false.
                string model = dataNode.InnerText.Trim();
                // order stays null when the export has no usable order value. The property then
                // keeps its stored definition method, and a qualifier is built from null.
                string order = null;
                if (model == "Ogden")
                {
                    sXpath = "./Property[normalize-space(@name) = 'Order']";
                    XmlNode orderNode = eqnNode.SelectSingleNode(sXpath);
                    if (orderNode != null)
                    {
                        sXpath = @"./Data[normalize-space(@format) = 'string']";
                        XmlNode orderDataNode = orderNode.SelectSingleNode(sXpath);
                        if (orderDataNode != null)
                        {
                            order = orderDataNode.InnerText.Trim();
                        }
                    }
                    // The 120 library is searched first. MasterMaterial is used only when it has
                    // no property of this type.
                    IMaterialProperty prop = Utils.MasterMaterial120.GetPropertyByType(model);
                    if (prop == null)
                    {
                        prop = Utils.MasterMaterial.GetPropertyByType(model);
                    }
                    if (prop != null)
                    {
                        // The master property's DefinitionMethod is changed only long enough for
                        // Clone to copy the export's order. It is restored right after, so the
                        // shared library entry keeps its own value.
                        string savedMethod = prop.DefinitionMethod;
                        if (!string.IsNullOrEmpty(order))
                        {
                            prop.DefinitionMethod = order;
                        }
                        this.Property.Clone(prop);
                        prop.DefinitionMethod = savedMethod;
                        // The data is chosen by type name plus a qualifier built from the order
                        // text, e.g. "2nd Order". A null result falls through to return false.
                        IMaterialPropertyData mpData = this.Property.MaterialPropertyDatas.GetByQualifier(model, QualifierCollHelper.CreateQualifierColl(order, string.Empty), true, true) as IMaterialPropertyData;
                        if (mpData != null)
                        {
                            return FillOgdenPropertyData(mpData, eqnNode);
                        }
                    }
                    // Reached when no library property or no data matches the order.
                    success = false;
                }
                else if (model == "Mooney-Rivilin")
                {
                    // Mooney-Rivlin reads its parameter count from "Number of Parameters", using
                    // the same Data lookup as the Ogden order.
                    sXpath = "./Property[normalize-space(@name) = 'Number of Parameters']";
                    XmlNode orderNode = eqnNode.SelectSingleNode(sXpath);
                    if (orderNode != null)
                    {
                        sXpath = @"./Data[normalize-space(@format) = 'string']";
                        XmlNode orderDataNode = orderNode.SelectSingleNode(sXpath);
                        if (orderDataNode != null)
                        {
                            order = orderDataNode.InnerText.Trim();
                        }
                    }
                    // The export's text is reshaped into the library's definition method name:
                    // lowercase 'p' becomes 'P' and the last character is dropped, e.g. "3
                    // parameters" becomes "3 Parameter". A missing or empty "Number of Parameters"
                    // value returns false.
                    if (string.IsNullOrEmpty(order))
                    {
                        return false;
                    }
                    string newOrder = order.Replace('p', 'P');
                    // A one-character value such as "x" becomes an empty string here. The
                    // IsNullOrEmpty check below then leaves the cloned property's definition
                    // method unchanged.
                    order = newOrder.Substring(0, newOrder.Length - 1);
                    // The library lookup uses the spelling "Mooney-Rivlin". The fallback below
                    // searches MasterMaterial with the export's own model text instead.
                    IMaterialProperty prop = Utils.MasterMaterial120.GetPropertyByType("Mooney-Rivlin");
                    if (prop == null)
                    {
                        prop = Utils.MasterMaterial.GetPropertyByType(model);
                    }
                    if (prop != null)
                    {
                        string savedMethod = prop.DefinitionMethod;
                        if (!string.IsNullOrEmpty(order))
                        {
                            prop.DefinitionMethod = order;
                        }
                        this.Property.Clone(prop);
                        prop.DefinitionMethod = savedMethod;
                        // The qualifier is built from the reshaped order, e.g. "3 Parameter", so
                        // it matches the definition method set on the clone.
                        IMaterialPropertyData mpData = this.Property.MaterialPropertyDatas.GetByQualifier("Mooney-Rivlin", QualifierCollHelper.CreateQualifierColl(order, string.Empty), true, true) as IMaterialPropertyData;
                        if (mpData != null)
                        {
                            return FillMooneyRivilinPropertyData(mpData, eqnNode);
                        }
                    }
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Fills the mooney rivilin property data.
        /// </summary>
        /// <param name="pMooneyPropData">The p mooney property data.</param>
        /// <param name="eqnNode">The EQN node.</param>
        /// <returns><c>true</c> if [success] [the specified EQN node]; otherwise, <c>false</c>.</returns>
        private bool FillMooneyRivilinPropertyData(IMaterialPropertyData pMooneyPropData, XmlNode eqnNode)
        {
            // Returns false for null input before any variable is written.
            if (pMooneyPropData == null || eqnNode == null)
            {
                return false;
            }
            IDataVariable dataVar = null;
            XmlNode propNode = null;
            //Fill data based on method used
            Dictionary<string, string> propVarMap = null;
            // Each supported parameter count has its own map from library variable type to export
            // Property name. The 9 Parameter map, for example, fills C10 through C03 and D1. Any
            // other definition method leaves propVarMap null and returns false.
            if (pMooneyPropData.DefinitionMethod == "2 Parameter")
            {
                propVarMap = new Dictionary<string, string>();
                propVarMap.Add("Material Constant C10", "C10");
                propVarMap.Add("Material Constant C01", "C01");
                propVarMap.Add("Incompressibility Parameter D1", "Comp. Coeff. d");

            }
            else if (pMooneyPropData.DefinitionMethod == "3 Parameter")
            {
                propVarMap = new Dictionary<string, string>();
                propVarMap.Add("Material Constant C10", "C10");
                propVarMap.Add("Material Constant C01", "C01");
                propVarMap.Add("Material Constant C11", "C11");
                propVarMap.Add("Incompressibility Parameter D1", "Comp. Coeff. d");
            }
            else if (pMooneyPropData.DefinitionMethod == "5 Parameter")
            {
                propVarMap = new Dictionary<string, string>();
                propVarMap.Add("Material Constant C10", "C10");
                propVarMap.Add("Material Constant C01", "C01");
                propVarMap.Add("Material Constant C20", "C20");
                propVarMap.Add("Material Constant C11", "C11");
                propVarMap.Add("Material Constant C02", "C02");
                propVarMap.Add("Incompressibility Parameter D1", "Comp. Coeff. d");
            }
            else if (pMooneyPropData.DefinitionMethod == "9 Parameter")
            {
                propVarMap = new Dictionary<string, string>();
                propVarMap.Add("Material Constant C10", "C10");
                propVarMap.Add("Material Constant C01", "C01");
                propVarMap.Add("Material Constant C20", "C20");
                propVarMap.Add("Material Constant C11", "C11");
                propVarMap.Add("Material Constant C02", "C02");
                propVarMap.Add("Material Constant C30", "C30");
                propVarMap.Add("Material Constant C21", "C21");
                propVarMap.Add("Material Constant C12", "C12");
                propVarMap.Add("Material Constant C03", "C03");
                propVarMap.Add("Incompressibility Parameter D1", "Comp. Coeff. d");
            }
            if (propVarMap != null)
            {

                foreach (KeyValuePair<string, string> pair in propVarMap)
                {
                    string strPropVar = pair.Key;
                    // Variables the data does not define are skipped without error. Only the ones
                    // it holds must be present in the export.
                    dataVar = pMooneyPropData.Variables.GetByType(strPropVar);
                    if (dataVar != null)
                    {
                        string strAutoDyn = pair.Value;
                        string sXpath = "./Property[normalize-space(@name) = '" + strAutoDyn + "'] ";
                        propNode = eqnNode.SelectSingleNode(sXpath);
                        if (propNode == null)
                        {
                            // A missing export property stops the fill at once. Variables already
                            // written in earlier iterations keep their new values.
                            return false;
                        }
                        Utils.AutoDynProperty adProp = Utils.GetAutoDynPropertyData(propNode);
                        // The value is parsed with the invariant culture, so "1.5E6" reads the
                        // same under any locale. Non-numeric Data text throws instead of returning
                        // false.
                        dataVar.SetDatum(0, double.Parse(adProp.Data, System.Globalization.CultureInfo.InvariantCulture), adProp.Units);
                    }
                }
            }
            else
            {
                // Reached for a definition method outside 2, 3, 5 and 9 Parameter.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills the ogden property data.
        /// </summary>
        /// <param name="pOgdenPropData">The p ogden property data.</param>
        /// <param name="eqnNode">The EQN node.</param>
        /// <returns><c>true</c> if [success] [the specified EQN node]; otherwise, <c>false</c>.</returns>
        private bool FillOgdenPropertyData(IMaterialPropertyData pOgdenPropData, XmlNode eqnNode)
        {
            if (pOgdenPropData == null || eqnNode == null)
            {
                return false;
            }
            IDataVariable dataVar = null;
            XmlNode propNode = null;
            // The base names get the order index appended on both sides. For i = 2 they become
            // "Material Constant MU2" to "Mu2", "Material Constant A2" to "Alpha2" and
            // "Incompressibility Parameter D2" to "d2".
            Dictionary<string, string> propVarMap = new Dictionary<string, string>();
            propVarMap.Add("Material Constant MU", "Mu");
            propVarMap.Add("Material Constant A", "Alpha");
            propVarMap.Add("Incompressibility Parameter D", "d");
            // Defaults to 3, so a definition method other than the three listed reads all three
            // orders.
            int iter = 3;
            //Fill data based on method used
            if (pOgdenPropData.DefinitionMethod == "1st Order")
            {
                iter = 1;
            }
            else if (pOgdenPropData.DefinitionMethod == "2nd Order")
            {
                iter = 2;
            }
            else if (pOgdenPropData.DefinitionMethod == "3rd Order")
            {
                iter = 3;
            }
            for (int i = 1; i <= iter; i++)
            {
                foreach (KeyValuePair<string, string> pair in propVarMap)
                {
                    string strPropVar = pair.Key;
                    // As in the Mooney-Rivlin fill, a variable absent from the data is skipped. A
                    // present variable whose export property is missing returns false.
                    dataVar = pOgdenPropData.Variables.GetByType(strPropVar + i.ToString());
                    if (dataVar != null)
                    {
                        string strAutoDyn = pair.Value + i.ToString();
                        string sXpath = "./Property[normalize-space(@name) = '" + strAutoDyn + "'] ";
                        propNode = eqnNode.SelectSingleNode(sXpath);
                        if (propNode == null)
                        {
                            return false;
                        }
                        Utils.AutoDynProperty adProp = Utils.GetAutoDynPropertyData(propNode);
                        dataVar.SetDatum(0, double.Parse(adProp.Data, System.Globalization.CultureInfo.InvariantCulture), adProp.Units);
                    }
                }

            }
            // True means every variable the data holds for orders 1 through iter was found and
            // parsed.
            return true;
        }
    }
}
