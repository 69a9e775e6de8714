using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Validation 
{
   /// <summary>
   /// This interface should be applied to validation components that
   /// can validate a variable table and its rows.  An example would
   /// be an interpolation validation where a table may have one or more
   /// remninaing rows with NaNs.
   /// </summary>
   public interface IVariableTableValidation 
   {
      /// <summary>
      /// Determines whether this validation can validate the host.
      /// </summary>
      /// <param name="host">
      /// The target (which will be a VariableTable) that needs validaion.
      /// </param>
      /// <returns>
      /// True if this validation can validate the target, false otherwise.
      /// </returns>
      bool CanValidate(IVariableTable variableTable, object host);

      /// <summary>
      /// Validates the host for some criteria.
      /// </summary>
      /// <param name="variableTable">
      /// The variable table to validate.
      /// </param>
      /// <param name="host">
      /// The target object to validate (will be a VariableTable).
      /// </param>
      /// <param name="validationResult">
      /// The result of validation.
      /// </param>
      void Validate(IVariableTable variableTable, object host, out ValidationResult validationResult);
   }

}
