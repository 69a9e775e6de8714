using Melmedex.ExternalLoad.Core.DataModel;
using System;
using Melmedex.Core.Expressions;
using System.Collections.Generic;

namespace Melmedex.ExternalLoad.Core
{
  /// <summary>
  /// Result of an expression evaluation.
  /// </summary>
  public class ExpressionResults
  {
    /// <summary>
    /// Bool value to tell whether the expression is valid.
    /// </summary>
    public bool ValidExpression { get; set; }
    /// <summary>
    /// Tooltip message for the expression.
    /// </summary>
    public string ToolTipMessage { get; set; }

  }

  /// <summary>
  /// Checks an expression by evaluating it with every variable set to 1.0 and returns an empty
  /// string if it is valid, otherwise the evaluator's error message.
  /// </summary>
  internal static class ExpressionEvaluationHelper
  {
    internal static string EvaluateExpression(string expression, DimensionsType dimensionsType)
    {
      var result = string.Empty;
      //Add it to the Dictionary
      var user_variables = new Dictionary<string, object>()
      {
        { "X", 1.0 },
        {"x", 1.0 },
        {"Y", 1.0 },
        {"y", 1.0 }
      };
      
      // Z and z are only supplied for 3D setups.
      if (dimensionsType == DimensionsType.Dimension3D)
      {
        // Add Z values
        user_variables.Add("Z", 1.0);
        user_variables.Add("z", 1.0);
      }

      // Division by zero still counts as valid, because 1/(x-1) fails only at x = 1.
      try
      {
        ConstantExpressionEvaluator.Evaluate(expression, user_variables);
      }
      catch (DivideByZeroException)
      {
        //Ignore as we don't know the value of the variable at this point
        return result;
      }
      catch (Exception e)
      {
        result = e.Message;
      }

      return result;
    }

    /// <summary>
    /// One evaluator instance is shared by all calls.
    /// </summary>
    public static ExpressionEvaluator ConstantExpressionEvaluator = new ExpressionEvaluator();
  }
}
