/*
 * Holds an expression's input and output text, returned value and an exception.
 */
using System;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Core
{
    public class ExpressionResult : IExpressionResult
    {
        public string Input { get; set; }

        public string Output { get; set; }

        public object ReturnValue { get; set; }

        public Exception Error { get; set; }
    }
}
