/*
 * Validates one property-data sheet for a material in two stages: the configured plug-in
 * validators first, then each variable through ResultCache. The plug-ins come from
 * EngineeringData.config next to the executing assembly and are loaded into the static validations
 * list on first use. A plug-in failure takes priority over variable failures. The combined result
 * is logged to ResultCache so the caller's lookup can find it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Melmedex.EngineeringData.Core;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Validation
{
    class ValidateMaterialPropertyData
    {

        internal static List<IVariableTableValidation> validations;

        public static ValidationResult Validate(IMaterial hostMaterial, IVariableTable propertyData)
        {
            ValidationResult res = new ValidationResult(true, String.Empty, null);

            // The plug-ins are loaded once, on first use; after a failed load validations is reset
            // to null, so a later call tries the load again.
            if (validations == null && !InitializePropertyDataValidationComponents())
            {
                // Resetting to null discards the partly filled list, so the next call tries the
                // whole load again. The returned result still reads as valid, carries the load
                // message and is not logged to the cache.
                validations = null;
                res.Message = "Cannot load validation components";
                return res;
            }

            // Plug-ins run in config order, and each one that accepts the sheet replaces res
            // through its out parameter. The loop stops at the first invalid result: with
            // validators A valid, B invalid and then C, res comes from B and C never runs.
            foreach (IVariableTableValidation validation in validations)
            {
                if (validation.CanValidate(propertyData, hostMaterial))
                {
                    validation.Validate(propertyData, hostMaterial, out res);
                    // A validator that itself implements IFixValidation becomes the fix,
                    // overriding any fix set inside its Validate call.
                    if (validation is IFixValidation)
                        res.Fix = (IFixValidation)validation;
                    if (!res.IsValid)
                        break;
                }
            }
            String strMaterialVariableMessage = String.Empty;
            IFixValidation fixValidation;
            // The foreach casts each variable to IMaterialVariable, which throws
            // InvalidCastException for any variable that does not implement it.
            foreach (IMaterialVariable variable in propertyData.Variables)
            {
                // Every variable is validated and cached, but only the first failure changes res,
                // and only if no plug-in has already failed.
                if (ResultCache.GetValidation(variable, propertyData, hostMaterial, out strMaterialVariableMessage, out fixValidation) == false)
                {
                    if (res.IsValid)
                    {
                        res.IsValid = false;
                        res.Message = strMaterialVariableMessage;
                        res.Fix = fixValidation;
                    }
                }
            }

            // The result is logged under the active filter, where ResultCache applies its
            // first-failure-wins rule.
            ResultCache.LogValidation(propertyData, res);
            return res;
        }

        /// <summary>
        /// Runs the same checks as the loader in ValidateMaterial; a false return makes Validate
        /// reset the list and retry on its next call.
        /// </summary>
        static bool InitializePropertyDataValidationComponents()
        {
            // Create placeholder for validation.
            validations = new List<IVariableTableValidation>();
            ///read in the Configuration file            
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced from the config are not fetched.
            doc.XmlResolver = null;
            String strConfigFile;
            try
            {
                strConfigFile = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName + Path.DirectorySeparatorChar + "EngineeringData.config";
                if (!File.Exists(strConfigFile))
                    return false;

                doc.Load(strConfigFile);
            }
            catch (Exception)
            {
                return false;
            }

            XmlElement root = doc.DocumentElement;
            if (root == null || root.Name != "EngineeringData")
                return false;

            XmlNode validationNode = root.SelectSingleNode("Validation");
            if (validationNode == null)
                return false;

            // Only entries whose enabled attribute is exactly "true" are picked, and entries
            // missing the assembly or class attribute are skipped.
            XmlNodeList propertyNodes = validationNode.SelectNodes("MaterialPropertyData[@enabled=\"true\"]");
            foreach (XmlNode node in propertyNodes)
            {
                if (node.Attributes["assembly"] != null && node.Attributes["class"] != null)
                {
                    // Load library in the same directory.
                    String assemblyPath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName + Path.DirectorySeparatorChar + node.Attributes["assembly"].Value;
                    // LoadFrom throws on a missing or bad file; such a file is reported as a load
                    // failure.
                    Assembly assembly;
                    // A missing or unloadable assembly aborts the whole load instead of skipping
                    // that one entry, so no plug-in runs until a later retry succeeds.
                    try
                    {
                        assembly = Assembly.LoadFrom(assemblyPath);
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                    if (assembly == null)
                        continue;
                    // Create validation & add en enabled validation...            
                    try
                    {
                        IVariableTableValidation val = null;
                        // Classes that fail to instantiate, or do not implement
                        // IVariableTableValidation, are skipped silently.
                        val = assembly.CreateInstance(node.Attributes["class"].Value) as IVariableTableValidation;
                        if (val != null)
                            validations.Add(val);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return true;
        }
    }
}
