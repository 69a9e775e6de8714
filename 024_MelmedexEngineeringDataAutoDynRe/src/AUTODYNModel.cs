using Melmedex.EngineeringData.AUTODYNUtils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.AutoDynReader
{
    public class AUTODYNModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AUTODYNModel()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AUTODYNModel(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Name of the material model
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// MaterialProperty Object being used
        /// </summary>

        public IMaterialProperty Property
        {
            get { return _pMaterialProperty; }
            set { _pMaterialProperty = value; }
        }

        /// <summary>
        /// This function extracts from the given XmlNode corresponding to the eqn and fills in the 
        /// value for the Material Property 
        /// </summary>
        /// <param name="eqnNode">Eqn Node of AUTODYN XML</param>
        /// <returns></returns>
        public virtual bool FillData(XmlNode eqnNode)
        {
            // Fails when no Property has been assigned.
            if (eqnNode == null || _pMaterialProperty == null)
                return false;

            foreach (IMaterialPropertyData pPropData in _pMaterialProperty.MaterialPropertyDatas)
            {
                // Stops at the first property data that fails, and data already filled stays set.
                if (false == FillData(pPropData, eqnNode))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// This function extracts from the given XmlNode corresponding to the eqn and fills in the 
        /// value for the individual dataVariables. It is a default Implementation which works for
        /// most of the constant variables which have min and max as the same
        /// </summary>
        /// <param name="pPropertyData">propertyData</param>
        /// <param name="eqnNode">equation Node</param>
        protected bool FillData(IMaterialPropertyData pPropertyData, XmlNode eqnNode)
        {
            if (pPropertyData == null || eqnNode == null)
                return false;

            for (int j = 0; j < pPropertyData.Variables.Count; j++)
            {
                IDataVariable pVar = pPropertyData.Variables.Get(j);
                if (pVar != null)
                {
                    try
                    {
                        string searchX = pVar.Name;

                        // These variables are never filled here. Strain Rate Constant C is skipped
                        // only for Steinberg Guinan Strength.
                        if ((pPropertyData.Name == "Steinberg Guinan Strength" && (pVar.Name == "Strain Rate Constant C"))
                            || pVar.Name == "Young's Modulus" || pVar.Name == "Poisson's Ratio")
                            continue;
                        // if it is not present in the same name, we do the map search
                        if (_parameterMap != null)
                        {
                            // The map changes only the XML name searched for. The variable is
                            // still looked up by its own name.
                            if (_parameterMap.ContainsKey(pVar.Name))
                            {
                                searchX = _parameterMap[pVar.Name];
                            }
                        }

                        // A false result stops the loop for the whole property data. Variables
                        // filled before it keep their values.
                        if (!FillSingleData(pPropertyData, eqnNode, pVar.Name, searchX))
                            return false;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// This function extracts from the given XmlNode corresponding to the eqn and fills in the 
        /// value for the individual dataVariable.
        /// </summary>
        /// <param name="pPropData"></param>
        /// <param name="eqnNode"></param>
        /// <param name="sXVar"></param>
        /// <param name="searchX"></param>
        /// <returns></returns>
        protected bool FillSingleData(IMaterialPropertyData pPropData, XmlNode eqnNode, string sXVar, string searchX)
        {
            if (sXVar == null || searchX == null || pPropData == null || eqnNode == null)
                return false;

            // The EoS name is taken from the text of eqnNode's second child. It is compared
            // ignoring case and trailing spaces.
            if (searchX.Equals("Density"))
            {
                //Adding to check for the P_Alpha Equation of State
                string tempData = eqnNode.FirstChild.NextSibling.InnerText;
                if (0 == String.Compare(tempData.TrimEnd(' '), "P alpha", true))
                    searchX = "Porous density";
                else
                    searchX = "Reference density";
            }
            IDataVariable pX = pPropData.Variables.GetByType(sXVar);
            if (null == pX)
            {
                return false;
            }
            string xQuery = null;
            if (sXVar == searchX)
            {
                xQuery = "./Equation/Property[normalize-space(@name) = '" + sXVar + "'] ";
            }
            else
            {
                xQuery = "./Equation/Property[normalize-space(@name) = '" + searchX + "'] ";
            }
            // Properties are searched in the Equation children of eqnNode's parent, not under
            // eqnNode itself.
            XmlNode xn = eqnNode.ParentNode.SelectSingleNode(xQuery);
            // not present try another method
            if (xn == null)
            {
                // First fallback finds a Property whose first @name is a substring of searchX. The
                // second fallback finds one whose name contains searchX. The first match in
                // document order wins.
                xQuery = "./Equation/Property[contains('" + searchX + "',.//@name)]";
                xn = eqnNode.ParentNode.SelectSingleNode(xQuery);
                if (xn == null)
                {
                    xQuery = "./Equation/Property[contains(.//@name,'" + searchX + "')]";
                    xn = eqnNode.ParentNode.SelectSingleNode(xQuery);
                    if (xn == null)
                    {
                        return false;
                    }
                }
            }

            Utils.AutoDynProperty Property = Melmedex.EngineeringData.AUTODYNUtils.Utils.GetAutoDynPropertyData(xn);
            // A number that does not parse throws here. The calling FillData catches it, prints it
            // and returns false.
            double xValue = double.Parse(Property.Data, System.Globalization.CultureInfo.InvariantCulture);
            //For Specific heat the default value is 0.0 
            //if its not set or it is set to zero, then use the EoS specific heat value
            if (pPropData.TypeName == "Specific Heat" && Util.DBL_Equal(xValue, 0.0))
            {
                return false;
            }
            pX.SetDatum(0, xValue, Property.Units, true);

            return true;
        }


        protected bool FillTabularData(IMaterialPropertyData pPropData, XmlNode eqnNode, string sXVar, string
            sYVar, string searchX, string searchY)
        {
            string xQuery = null;
            XmlNode xn = null;
            IDataVariable pX = pPropData.Variables.GetByType(sXVar);
            IDataVariable pY = pPropData.Variables.GetByType(sYVar);
            if (null == pX || null == pY)
            {
                return false;
            }
            List<KeyValuePair<double, double>> Pairs = new List<KeyValuePair<double, double>>();
            string xUnits = null, yUnits = null;
            // The first point is (0, initial yield stress), with the stress going to pX. The units
            // set here are always overwritten by the loop below.
            if (pPropData.TypeName == "Multilinear Isotropic Hardening")
            {
                xQuery = null;
                xQuery = "./Property[normalize-space(@name) = 'Yield Stress (zero plastic str'] ";
                xn = eqnNode.SelectSingleNode(xQuery);
                if (xn == null)
                {
                    return false;
                }
                Utils.AutoDynProperty Property = Melmedex.EngineeringData.AUTODYNUtils.Utils.GetAutoDynPropertyData(xn);
                Pairs.Add(new KeyValuePair<double, double>(0, double.Parse(Property.Data, System.Globalization.CultureInfo.InvariantCulture)));
                xUnits = Property.Units;
                yUnits = string.Empty;
            }
            // Exactly ten indexed pairs are required. Any missing name returns false before
            // anything is written, because the data is stored only after this loop finishes.
            for (uint i = 1; i <= 10; i++)
            {
                xQuery = null;
                // The index is appended directly to the name, so i = 3 turns searchX into searchX
                // + "3".
                xQuery = "./Property[normalize-space(@name) = '" + searchX + i + "'] ";
                xn = eqnNode.SelectSingleNode(xQuery);
                if (xn == null)
                {
                    return false;
                }
                Utils.AutoDynProperty yData = Melmedex.EngineeringData.AUTODYNUtils.Utils.GetAutoDynPropertyData(xn);

                xQuery = null;
                xQuery = "./Property[normalize-space(@name) = '" + searchY + i + "'] ";
                xn = eqnNode.SelectSingleNode(xQuery);
                if (xn == null)
                {
                    return false;
                }
                Utils.AutoDynProperty xData = Melmedex.EngineeringData.AUTODYNUtils.Utils.GetAutoDynPropertyData(xn);
                // The Key is the searchY value and the Value is the searchX value. So pY receives
                // the searchY column and pX receives the searchX column, each with its own units
                // despite the swapped local names.
                Pairs.Add(new KeyValuePair<double, double>(double.Parse(xData.Data, System.Globalization.CultureInfo.InvariantCulture),
                    double.Parse(yData.Data, System.Globalization.CultureInfo.InvariantCulture)));
                xUnits = yData.Units;
                yUnits = xData.Units;
            }

            uint numPairs = 0;
            for (int i = 0; i < Pairs.Count; i++)
            {
                KeyValuePair<double, double> entry = Pairs[i];
                // need to ignore earlier point which is (0.0) and hence tabuler won't fill it
                if (i <= 0 || !(entry.Key == 0 && entry.Value == 0))
                {
                    pY.SetDatum(numPairs, entry.Key, yUnits, false);
                    pX.SetDatum(numPairs, entry.Value, xUnits, false);
                    numPairs++;
                }
            }
            return true;
        }

        private IMaterialProperty _pMaterialProperty;
        private string _name;
        /// <summary>
        /// May be null. It maps a variable name to the property name used in the XML.
        /// </summary>
        protected Dictionary<string, string> _parameterMap;

    }
}
