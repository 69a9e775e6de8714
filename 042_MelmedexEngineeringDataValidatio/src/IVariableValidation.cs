using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Validation 
{
   /// <summary>
   /// The interface used to implement variable validations.
   /// </summary>
   public interface IVariableValidation 
   {
      /// <summary>
      /// Determines whether this validation can validate the host.
      /// </summary>
      /// <param name="variable">
      /// The variable to which this set of variable values belongs.
      /// </param>
      /// <param name="host">
      /// The target object to validate (will be a VariableTable).
      /// </param>
      /// <returns>
      /// True if this validation can validate the target, false otherwise.
      /// </returns>
      bool CanValidate(IDataVariable variable, IVariableTable hostTable, ISortedVariableTable hostTableSorted, object host);

      /// <summary>
      /// Validates the host for some criteria.
      /// </summary>
      /// <param name="variable">
      /// The variable.
      /// </param>
      /// <param name="hostTable">
      /// The variable table to which this set of variable values belongs.
      /// </param>
      /// <param name="hostTableSorted">
      /// A set of variable values for the variable, sorted by All Independents.
      /// </param>
      /// <param name="host">
      /// The target object to validate (will be a VariableTable).
      /// </param>
      /// <param name="validationResult">
      /// The result of validation.
      /// </param>
      /// <param name="dataValidationResult">
      /// The result of data validation.
      /// </param>
      void Validate(IDataVariable variable, IVariableTable hostTable, ISortedVariableTable hostTableSorted, object host, out ValidationResult validationResult, out DataValidationResult dataValidationResult);
   }
}
