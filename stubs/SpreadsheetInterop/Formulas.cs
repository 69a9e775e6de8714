// Stand-in of the spreadsheet application's COM interop assembly (see README): cell values and
// a small formula evaluator (numbers, text in quotes, cell references and defined names,
// + - * / ^, parentheses and SUM over cells and ranges). An error result is the application's
// error value (an Int32 code such as #DIV/0!).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    internal static class Formulas
    {
        internal const int ErrDiv0 = -2146826281;
        internal const int ErrValue = -2146826273;
        internal const int ErrRef = -2146826265;
        internal const int ErrName = -2146826259;

        private class FormulaError : Exception
        {
            internal FormulaError(int code)
            {
                Code = code;
            }

            internal int Code { get; }
        }

        /// <summary>A cell's value: a formula's result, a number, text, or null when empty.</summary>
        internal static object Value(_Worksheet sheet, int row, int column)
        {
            string content = sheet.GetContent(row, column);
            if (content == null)
            {
                return null;
            }
            if (content.StartsWith("="))
            {
                return Evaluate(sheet, content.Substring(1), out _);
            }
            return double.TryParse(content, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? (object)d : content;
        }

        internal static bool IsError(object value)
        {
            return value is int;
        }

        internal static object Evaluate(_Worksheet sheet, string formula, out bool refersToEmpty)
        {
            var parser = new Parser(sheet, formula);
            try
            {
                object result = parser.Expression();
                if (parser.Position < formula.Length)
                {
                    // A formula the parser cannot use up becomes the ErrName code when it is read;
                    // the application refuses such a formula when it is written.
                    throw new FormulaError(ErrName);
                }
                refersToEmpty = parser.RefersToEmpty;
                return result;
            }
            catch (FormulaError e)
            {
                refersToEmpty = parser.RefersToEmpty;
                return e.Code;
            }
        }

        private class Parser
        {
            private readonly _Worksheet _sheet;
            private readonly string _text;
            [ThreadStatic] private static int _depth;

            internal Parser(_Worksheet sheet, string text)
            {
                _sheet = sheet;
                _text = text;
            }

            internal int Position { get; private set; }
            internal bool RefersToEmpty { get; private set; }

            internal object Expression()
            {
                object first = Term();
                if (!Peek('+') && !Peek('-'))
                {
                    return first;
                }
                double value = Number(first);
                while (Accept('+') || Accept('-'))
                {
                    bool plus = _text[Position - 1] == '+';
                    double right = Number(Term());
                    value = plus ? value + right : value - right;
                }
                return value;
            }

            private object Term()
            {
                object first = Power();
                if (!Peek('*') && !Peek('/'))
                {
                    return first;
                }
                double value = Number(first);
                while (Accept('*') || Accept('/'))
                {
                    bool times = _text[Position - 1] == '*';
                    double right = Number(Power());
                    if (!times && right == 0)
                    {
                        throw new FormulaError(ErrDiv0);
                    }
                    value = times ? value * right : value / right;
                }
                return value;
            }

            private object Power()
            {
                object first = Factor();
                if (Accept('^'))
                {
                    // Power recurses on its right operand, so 2^3^2 is 2^9 = 512; the application
                    // works ^ from left to right and gives 64.
                    return Math.Pow(Number(first), Number(Power()));
                }
                return first;
            }

            private object Factor()
            {
                SkipSpaces();
                if (Accept('-'))
                {
                    return -Number(Factor());
                }
                if (Accept('('))
                {
                    object inner = Expression();
                    Expect(')');
                    return inner;
                }
                if (Accept('"'))
                {
                    int end = _text.IndexOf('"', Position);
                    if (end < 0)
                    {
                        throw new FormulaError(ErrName);
                    }
                    string s = _text.Substring(Position, end - Position);
                    Position = end + 1;
                    return s;
                }
                int start = Position;
                while (Position < _text.Length && (char.IsLetterOrDigit(_text[Position]) || "._$!':".IndexOf(_text[Position]) >= 0))
                {
                    Position++;
                }
                string token = _text.Substring(start, Position - start);
                if (token.Length == 0)
                {
                    throw new FormulaError(ErrName);
                }
                if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                {
                    return number;
                }
                if (Accept('('))
                {
                    return Function(token);
                }
                var cells = Cells(token);
                if (cells.Count != 1)
                {
                    throw new FormulaError(ErrValue);
                }
                return cells[0] ?? 0.0;
            }

            private object Function(string name)
            {
                // Only SUM is known here, so any other function name gives ErrName, while the
                // application evaluates its full set of worksheet functions.
                if (!string.Equals(name, "SUM", StringComparison.OrdinalIgnoreCase))
                {
                    throw new FormulaError(ErrName);
                }
                double sum = 0;
                do
                {
                    SkipSpaces();
                    int start = Position;
                    while (Position < _text.Length && (char.IsLetterOrDigit(_text[Position]) || "._$!':".IndexOf(_text[Position]) >= 0))
                    {
                        Position++;
                    }
                    string token = _text.Substring(start, Position - start);
                    // Text in a referenced cell makes the whole SUM the ErrValue code, since
                    // Number refuses it; the application's SUM skips text found in references.
                    sum += CellRange.ParseCell(token.Split('!').Last().Split(':')[0]) != null || _sheet.Workbook.Names.Find(token) != null
                        ? Cells(token).Where(v => v != null).Sum(v => Number(v))
                        : Number(Reparse(start));
                    SkipSpaces();
                }
                while (Accept(','));
                Expect(')');
                return sum;
            }

            private object Reparse(int start)
            {
                Position = start;
                return Expression();
            }

            /// <summary>The values of the cells a reference or a defined name covers (null for an empty cell).</summary>
            private List<object> Cells(string reference)
            {
                CellRange range;
                try
                {
                    range = CellRange.Resolve(_sheet.Workbook, _sheet, reference);
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    throw new FormulaError(_sheet.Workbook.Names.Find(reference) == null && !reference.Any(char.IsDigit) ? ErrName : ErrRef);
                }
                if (++_depth > 100)
                {
                    _depth = 0;
                    throw new FormulaError(ErrRef);
                }
                try
                {
                    var values = new List<object>();
                    foreach (Range cell in range.Cells)
                    {
                        var c = (CellRange)cell;
                        object v = Value(c.Sheet, c.Row, c.Column);
                        if (v is int code)
                        {
                            throw new FormulaError(code);
                        }
                        RefersToEmpty |= v == null;
                        values.Add(v);
                    }
                    return values;
                }
                finally
                {
                    _depth = Math.Max(0, _depth - 1);
                }
            }

            private static double Number(object value)
            {
                if (value is double d)
                {
                    return d;
                }
                if (value is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return d;
                }
                throw new FormulaError(ErrValue);
            }

            private void SkipSpaces()
            {
                while (Position < _text.Length && _text[Position] == ' ')
                {
                    Position++;
                }
            }

            private bool Peek(char c)
            {
                SkipSpaces();
                return Position < _text.Length && _text[Position] == c;
            }

            private bool Accept(char c)
            {
                if (Peek(c))
                {
                    Position++;
                    return true;
                }
                return false;
            }

            private void Expect(char c)
            {
                if (!Accept(c))
                {
                    throw new FormulaError(ErrName);
                }
            }
        }
    }
}
