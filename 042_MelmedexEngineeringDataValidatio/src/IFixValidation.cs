using Melmedex.Core.Commands;

namespace Melmedex.EngineeringData.Validation 
{
   /// <summary>
   /// This interface should be applied to validation components that can
   /// fix validation errors.
   /// </summary>
   public interface IFixValidation 
   {
      /// <summary>
      /// Attempts to fix the validation error that was found in the most recent
      /// validation.
      /// </summary>
      /// <param name="context">
      /// Context containing a VariableTable and possibly a MaterialRecord as
      /// its Host. 
      /// </param>
      void Fix(IProtectedContext context);

      /// <summary>
      /// Gets a value indicating whether this validation component can
      /// attempt to fix a validation issue.
      /// </summary>
      /// <returns>
      /// True if this validation component can attempt to fix a validation issue, 
      /// false otherwise.
      /// </returns>
      bool CanFix
      { get; }

      /// <summary>
      /// Gets a message describing how the fix method will try to fix the
      /// validation issue.
      /// </summary>
      /// <returns>
      /// A string describing how Fix will try to fix the validation issue.
      /// </returns>
      string Message
      { get; }
   }
}
