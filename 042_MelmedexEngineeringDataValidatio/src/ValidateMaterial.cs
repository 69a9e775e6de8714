/*
 * Works out a material's validity by asking ResultCache about each of its property-data sheets,
 * then stores the combined outcome back into the cache. The material is valid only if every sheet
 * is, and the first failing sheet supplies its message and fix. A loader also reads
 * EngineeringData.config beside the executing assembly and fills this class's own static list of
 * sheet validators.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Validation
{
    class ValidateMaterial
    {

        internal static List<IVariableTableValidation> validations;

        public static ValidationResult Validate(IMaterial material)
        {
            // The result starts valid with an empty message and no fix, so a material without
            // sheets stays valid.
            ValidationResult res = new ValidationResult(true, String.Empty, null);
            string message = string.Empty;
            IFixValidation fixValidation;
            foreach (IMaterialProperty prop in material.MaterialProperties)
            {
                foreach (IMaterialPropertyData materialPropertyData in prop.MaterialPropertyDatas)
                {
                    // Each sheet goes through the cache, which validates it on a miss; sheets
                    // after a failure are still checked, so all of them end up cached.
                    if (ResultCache.GetValidation(materialPropertyData, material, out message, out fixValidation) == false)
                    {
                        if (res.IsValid)
                        {
                            res.Fix = fixValidation;
                            res.IsValid = false;
                            res.Message = message;
                        }
                    }
                }
            }

            // Logging before the return lets ResultCache.GetValidation read the entry right after
            // calling this method.
            ResultCache.LogValidation(material, res);
            return res;
        }

        /// <summary>
        /// Returns false when the file is missing or unreadable, the root is not EngineeringData,
        /// or there is no Validation node. Otherwise it adds one instance for each enabled entry
        /// whose class implements IVariableTableValidation.
        /// </summary>
        static bool InitializePropertyDataValidationComponents()
        {
            // Create placeholder for validation.
            validations = new List<IVariableTableValidation>();
            ///read in the Configuration file            
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced from the document are not fetched
            // while loading.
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
                    // An exception from LoadFrom is not caught here; it leaves the method with the
                    // list partly filled.
                    Assembly assembly = Assembly.LoadFrom(assemblyPath);
                    if (assembly == null)
                        continue;
                    // Create validation & add en enabled validation...            
                    try
                    {
                        IVariableTableValidation val = null;
                        // A class that cannot be created, or is not an IVariableTableValidation,
                        // adds nothing; creation exceptions are swallowed.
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
