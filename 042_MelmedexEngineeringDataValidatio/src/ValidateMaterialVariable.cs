/*
 * Validates one variable of a material's variable table by running checkers that are loaded at
 * runtime from an EngineeringData.config file beside the executing assembly. Validate chooses how
 * the table's rows are sorted, based on its independents, and passes the sorted view to
 * ValidateVariable. ValidateVariable runs each checker that accepts the input and keeps a failing
 * result. The checker list is a static field shared by all calls and filled on first use by
 * InitializeMaterialVariableValidationComponents. Each checker's data result and the combined
 * result are logged to ResultCache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Core;
using System.Xml;

namespace Melmedex.EngineeringData.Validation 
{
   /// <summary>
   /// This validation is used for a material variable.
   /// </summary>
   internal class ValidateMaterialVariable 
   {
      /// <summary>
      /// Static checker list shared by every call; it is null until first loaded and is set back to
      /// null after a failed load.
      /// </summary>
      static internal List<IVariableValidation> validations;

      /// <summary>
      /// Validates that the variable is valid.
      /// </summary>
      /// <param name="variable">
      /// The variable.
      /// </param>
      /// <param name="hostPropertyData">
      /// The host variable table.
      /// </param>
      /// <param name="material">
      /// The the object the variable table belongs to. Should be MaterialRecord.
      /// </param>
      /// <returns>
      /// ValidationResult.
      /// </returns>
      public static ValidationResult Validate(IDataVariable variable, IVariableTable hostPropertyData, object material)
      {
          // Starts as valid with an empty message; on a load failure it is returned with only its
          // message changed.
          ValidationResult result = new ValidationResult(true, string.Empty, null);
          // Checkers are loaded once, on first use; after a failed load the list is reset to null,
          // so a later call tries the load again.
          if (validations == null)
          {
             if (InitializeMaterialVariableValidationComponents() == false)
             {
                validations = null;
                result.Message = "Cannot load validation components";
                return result;
             }
          }
          ISortedVariableTable Sorted_VT = null;
          // With a primary independent and no other independents, rows are sorted by the primary's
          // type name alone.
          if (hostPropertyData.PrimaryIndependent != null && hostPropertyData.Independents.Count == 0)
          {
             StringBuilder Order_string = new StringBuilder();
             Order_string.Append(hostPropertyData.PrimaryIndependent.TypeName);
             Sorted_VT = hostPropertyData.GetSortedRowSet(Order_string.ToString());
             return ValidateVariable(variable, hostPropertyData, Sorted_VT, material);
          }
          else if (hostPropertyData.PrimaryIndependent != null && hostPropertyData.Independents.Count > 0)
          {
             // The sort string joins each independent's TypeName, each followed by "::"; for
             // example, independents A and B give "A::B::".
             StringBuilder Order_string = new StringBuilder();
             foreach (IDataVariable Independent_Variable in hostPropertyData.Independents)
             {
               Order_string.Append(Independent_Variable.TypeName);
               Order_string.Append("::");
             }
             Sorted_VT = hostPropertyData.GetSortedRowSet(Order_string.ToString());
             ISortedTableColl Unique_Sorted_VT = Sorted_VT.UniqueSet;
             // When UniqueSet is empty, the whole sorted table is validated once.
             if (Unique_Sorted_VT.Count == 0)
             {
                return ValidateVariable(variable, hostPropertyData, Sorted_VT, material);
             }
             // If the variable being validated is not itself an independent, each UniqueSet entry
             // is validated separately. Its OrderBy is the independents followed by the primary
             // independent, for example "A::B::P".
             if (hostPropertyData.Independents.GetByType(variable.TypeName) == null)
             {
                ValidationResult temp_result;
                ValidationResult final_result = new ValidationResult(true, string.Empty, null);
                foreach (ISortedVariableTable SortedVariableTable in Unique_Sorted_VT)
                {
                   StringBuilder Order_List = new StringBuilder();
                   foreach (IDataVariable Independent_var in hostPropertyData.Independents)
                   {
                      Order_List.Append(Independent_var.TypeName);
                      Order_List.Append("::");
                   }
                   Order_List.Append(hostPropertyData.PrimaryIndependent.TypeName);
                   SortedVariableTable.OrderBy = Order_List.ToString();
                   temp_result = ValidateVariable(variable, hostPropertyData, SortedVariableTable, material);
                   // Only the first failing result is kept; later failures do not replace it, and
                   // every entry is still validated.
                   if (final_result.IsValid == true && temp_result.IsValid == false)
                   {
                      final_result = temp_result;
                   }
                }
                return final_result;
             }
             return ValidateVariable(variable, hostPropertyData, Sorted_VT, material);
          }
          // Reached when there is no primary independent; Sorted_VT is still null here and is
          // passed to the checkers as is.
          return ValidateVariable(variable, hostPropertyData, Sorted_VT, material);
      }

      private static ValidationResult ValidateVariable(IDataVariable variable, IVariableTable hostPropertyData, ISortedVariableTable hostPropertyDataSorted, object material)
      {
         ValidationResult result = new ValidationResult(true, string.Empty, null);
         DataValidationResult r = null;
         ValidationResult validationResult = null;
         foreach (IVariableValidation v in validations)
         {
            // No checker runs on a table named "Damage Initiation Criteria", so its result stays
            // valid.
            if ((hostPropertyData.Name == "Damage Initiation Criteria") == false &&
                v.CanValidate(variable, hostPropertyData, hostPropertyDataSorted, material))
            {
               validationResult = null;
               v.Validate(variable, hostPropertyData, hostPropertyDataSorted, material, out validationResult, out r);
               // A checker that also implements IFixValidation is attached to its own result, so a
               // caller can reach its Fix.
               if (v is IFixValidation)
               {
                  validationResult.Fix = (IFixValidation)v;
               }
               // Each checker's data result is logged here; the combined result is logged once
               // after the loop.
               ResultCache.LogValidation(variable, r);
               if (validationResult.IsValid == false)
               {
                  // Unlike the per-entry loop in Validate, a later failure overwrites an earlier
                  // one here, so the last failing checker's result is returned.
                  result = validationResult;
               }
            }
         }
         ResultCache.LogValidation(variable, result);
         return result;
      }

      internal static bool InitializeMaterialVariableValidationComponents()
      {
         // The list is replaced before anything is read, so a failed load leaves it empty until
         // Validate resets it to null.
         validations = new List<IVariableValidation>();
         XmlDocument doc = new XmlDocument();
         string xmlFilePath;

         try
         {
             // The config path is the executing assembly's folder plus "EngineeringData.config"; a
             // missing file or a load exception returns false.
             xmlFilePath = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName + Path.DirectorySeparatorChar + "EngineeringData.config";
             if (File.Exists(xmlFilePath) == false)
             {
                 return false;
             }
            doc.Load(xmlFilePath);
         }
         catch (Exception)
         {
            return false;
         }

         XmlElement doc_el = doc.DocumentElement;
         // The root element must be named EngineeringData and have a Validation child, or loading
         // fails.
         if (doc_el == null || doc_el.Name != "EngineeringData")
         {
            return false;
         }

         XmlNode validationNode = doc_el.SelectSingleNode("Validation");
         if (validationNode == null)
         {
            return false;
         }

         // Only MaterialVariable entries whose enabled attribute is exactly "true" are read;
         // entries lacking an assembly or class attribute are skipped.
         XmlNodeList validationComps = validationNode.SelectNodes("MaterialVariable[@enabled=\"true\"]");
         foreach (XmlNode validationComp in validationComps)
         {
            Assembly asm = null;
            if (validationComp.Attributes["assembly"] != null && validationComp.Attributes["class"] != null)
            {
                // The assembly attribute is resolved relative to the executing assembly's folder.
                string location = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName + Path.DirectorySeparatorChar + validationComp.Attributes["assembly"].Value;
                // A missing or bad assembly file leaves asm null, so the entry is skipped.
                try
                {
                   asm = Assembly.LoadFrom(location);
                }
                catch (Exception)
                {
                }
               if (asm != null)
               {
                  try
                  {
                     IVariableValidation validationObject = null;
                     // A type that cannot be created, or does not implement IVariableValidation,
                     // is dropped without error.
                     validationObject = asm.CreateInstance(validationComp.Attributes["class"].Value) as IVariableValidation;
                     if (validationObject != null)
                     {
                        validations.Add(validationObject);
                     }
                  }
                  catch (Exception)
                  {
                  }
               }
            }
         }
         // Returns true even when no checker was added; with an empty list, ValidateVariable
         // returns a valid result.
         return true;
      }
   }
}
