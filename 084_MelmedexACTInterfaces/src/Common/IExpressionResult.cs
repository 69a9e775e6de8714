/*
 * Records one evaluated expression: its input text, printed output, return value and any exception
 * raised.
 */
using System;

namespace Melmedex.ACT.Interfaces.Common
{
    public interface IExpressionResult
    {
        string Input { get; set; }

        string Output { get; set; }

        object ReturnValue { get; set; }

        Exception Error { get; set; }
    }
}
