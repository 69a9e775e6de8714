// Stand-in of the MELMEDEX solver program: the part of its command language that the add-in's
// generated scripts and plain input files use. Parameters (NAME = expression, *SET, LPVAR locks a
// value given by the driver), *GET of the routine level and interactive flag, *IF/*ELSEIF/*ELSE/*ENDIF,
// /INPUT of further files, /OUTPUT redirection, *VWRITE with Fortran formats, /CLEAR, /WAIT (seconds).
// Other commands are accepted and echoed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Melmedex.Stubs.Solver
{
    public class Apdl
    {
        private readonly TextWriter main;
        private TextWriter output;
        private readonly bool interactive;
        private readonly Dictionary<string, double> parameters = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> locked = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // One entry per open *IF block: whether its lines run now, and whether a branch already ran.
        private readonly Stack<bool[]> blocks = new Stack<bool[]>();
        private string[] pendingWrite;

        public Apdl(TextWriter output, TextWriter log, bool interactive)
        {
            main = this.output = output;
            Log = log;
            this.interactive = interactive;
        }

        public TextWriter Log { get; private set; }

        public bool Failed { get; private set; }

        public void RunFile(string path)
        {
            if (path == null || !File.Exists(path))
            {
                output.WriteLine(" *** ERROR *** Input file {0} not found.", path);
                Failed = true;
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                Run(line);
            }
        }

        public void Run(string line)
        {
            Log.WriteLine(line);
            if (pendingWrite != null)
            {
                string[] items = pendingWrite;
                pendingWrite = null;
                if (Active)
                {
                    output.WriteLine(Format(line.Trim(), items));
                    output.Flush();
                }
                return;
            }
            int comment = line.IndexOf('!');
            string text = (comment >= 0 ? line.Substring(0, comment) : line).Trim();
            if (text.Length == 0)
            {
                return;
            }
            string[] fields = text.Split(',');
            string command = fields[0].Trim().ToUpperInvariant();
            try
            {
                if (RunBlockCommand(command, fields) || !Active)
                {
                    return;
                }
                RunCommand(command, text, fields);
            }
            catch (Exception e)
            {
                output.WriteLine(" *** ERROR *** {0}: {1}", text, e.Message);
                Failed = true;
            }
        }

        private bool Active
        {
            get { return blocks.Count == 0 || blocks.Peek()[0]; }
        }

        private bool RunBlockCommand(string command, string[] fields)
        {
            switch (command)
            {
                // Only the first comparison (fields 1 to 3) is read here and any further fields
                // are ignored, so a THEN, an action such as STOP or EXIT, or a second comparison
                // joined by AND, OR or XOR has no effect, unlike the solver, which acts on them.
                case "*IF":
                    bool run = Active && Compare(fields);
                    blocks.Push(new[] { run, run || !Active });
                    return true;
                case "*ELSEIF":
                case "*ELSE":
                    bool[] block = blocks.Peek();
                    block[0] = !block[1] && (command == "*ELSE" || Compare(fields));
                    block[1] |= block[0];
                    return true;
                case "*ENDIF":
                    blocks.Pop();
                    return true;
            }
            return false;
        }

        private bool Compare(string[] fields)
        {
            double a = Evaluate(fields[1]);
            double b = Evaluate(fields[3]);
            // Only these six operators are known; the solver's absolute-value comparisons (ABLT,
            // ABGT) end in the exception below.
            switch (fields[2].Trim().ToUpperInvariant())
            {
                case "EQ": return a == b;
                case "NE": return a != b;
                case "LT": return a < b;
                case "GT": return a > b;
                case "LE": return a <= b;
                case "GE": return a >= b;
            }
            throw new InvalidDataException("Unknown comparison " + fields[2]);
        }

        private void RunCommand(string command, string text, string[] fields)
        {
            if (!command.StartsWith("*", StringComparison.Ordinal) && !command.StartsWith("/", StringComparison.Ordinal) && text.Contains("="))
            {
                int equals = text.IndexOf('=');
                Assign(text.Substring(0, equals).Trim(), Evaluate(text.Substring(equals + 1)), false);
                return;
            }
            switch (command)
            {
                // The value is evaluated as arithmetic only, so a quoted character value makes
                // double.Parse fail and is reported through the catch in Run, whereas the solver
                // keeps it as a character parameter; values after the first are ignored here,
                // where the solver stores them in the following array elements.
                case "*SET":
                    Assign(fields[1].Trim(), Evaluate(fields[2]), false);
                    return;
                case "LPVAR":
                    Assign(fields[1].Trim(), Evaluate(fields[2]), true);
                    return;
                // Any item other than INT gives 0, so the routine level stays 0 even after a
                // processor command such as /PREP7, which this stub only echoes, unlike the
                // solver, which reports the processor entered.
                case "*GET":
                    string item = fields.Length > 4 ? fields[4].Trim().ToUpperInvariant() : string.Empty;
                    Assign(fields[1].Trim(), item == "INT" && interactive ? 1 : 0, false);
                    return;
                case "/INP":
                case "/INPUT":
                    RunFile(FileName(fields));
                    return;
                case "/OUT":
                case "/OUTPUT":
                    if (output != main)
                    {
                        output.Dispose();
                    }
                    output = fields.Length > 1 && fields[1].Trim().Length > 0 ? new StreamWriter(FileName(fields)) : main;
                    return;
                case "*VWRITE":
                    pendingWrite = new string[fields.Length - 1];
                    Array.Copy(fields, 1, pendingWrite, 0, pendingWrite.Length);
                    return;
                case "/CLEAR":
                    parameters.Clear();
                    locked.Clear();
                    break;
                case "/WAIT":
                    System.Threading.Thread.Sleep((int)(Evaluate(fields[1]) * 1000));
                    break;
            }
            output.WriteLine(" {0}", text);
        }

        private void Assign(string name, double value, bool lockValue)
        {
            if (locked.Contains(name) && !lockValue)
            {
                return;
            }
            parameters[name] = value;
            if (lockValue)
            {
                locked.Add(name);
            }
            output.WriteLine(" PARAMETER {0} = {1}", name.ToUpperInvariant(), value.ToString("R", CultureInfo.InvariantCulture));
        }

        private static string FileName(string[] fields)
        {
            string name = fields[1].Trim().Trim('\'');
            string extension = fields.Length > 2 ? fields[2].Trim().Trim('\'') : string.Empty;
            return extension.Length > 0 ? name + "." + extension : name;
        }

        // A format line such as ('   <Value>',E17.9,'</Value>') applied to the *VWRITE values.
        private string Format(string format, string[] items)
        {
            var result = new StringBuilder();
            int next = 0;
            string body = format.Substring(1, format.Length - 2);
            int i = 0;
            while (i < body.Length)
            {
                if (body[i] == '\'')
                {
                    int end = body.IndexOf('\'', i + 1);
                    result.Append(body, i + 1, end - i - 1);
                    i = end + 1;
                    continue;
                }
                int comma = body.IndexOf(',', i);
                string descriptor = (comma < 0 ? body.Substring(i) : body.Substring(i, comma - i)).Trim().ToUpperInvariant();
                i = comma < 0 ? body.Length : comma + 1;
                if (descriptor.Length == 0)
                {
                    continue;
                }
                if (descriptor.EndsWith("X", StringComparison.Ordinal))
                {
                    result.Append(' ', int.Parse(descriptor.TrimEnd('X'), CultureInfo.InvariantCulture));
                    continue;
                }
                result.Append(FormatValue(descriptor, Evaluate(items[next++])));
            }
            return result.ToString();
        }

        private static string FormatValue(string descriptor, double value)
        {
            string[] size = descriptor.Substring(1).Split('.');
            int width = int.Parse(size[0], CultureInfo.InvariantCulture);
            int digits = size.Length > 1 ? int.Parse(size[1], CultureInfo.InvariantCulture) : 0;
            string text;
            switch (descriptor[0])
            {
                case 'F':
                    text = value.ToString("F" + digits, CultureInfo.InvariantCulture);
                    break;
                case 'I':
                    text = Math.Round(value).ToString(CultureInfo.InvariantCulture);
                    break;
                default:
                    // E and G: 0.ddddE+xx, the mantissa below one as the solver writes it.
                    int exponent = value == 0 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(value))) + 1;
                    double mantissa = value / Math.Pow(10, exponent);
                    text = mantissa.ToString("0." + new string('0', digits), CultureInfo.InvariantCulture) +
                           "E" + (exponent < 0 ? "-" : "+") + Math.Abs(exponent).ToString("00", CultureInfo.InvariantCulture);
                    break;
            }
            return text.PadLeft(width);
        }

        // Arithmetic over numbers and parameters: + - * / ** and parentheses.
        private double Evaluate(string expression)
        {
            // Expressions take only numbers, parameter names, operators and parentheses, so a
            // built-in function of the solver such as SQRT(4) is read as a parameter named SQRT
            // and fails as not defined.
            int position = 0;
            string text = expression.Replace(" ", string.Empty);
            double value = Sum(text, ref position);
            if (position != text.Length)
            {
                throw new InvalidDataException("Cannot evaluate " + expression);
            }
            return value;
        }

        private double Sum(string text, ref int position)
        {
            double value = Product(text, ref position);
            while (position < text.Length && (text[position] == '+' || text[position] == '-'))
            {
                char op = text[position++];
                double right = Product(text, ref position);
                value = op == '+' ? value + right : value - right;
            }
            return value;
        }

        private double Product(string text, ref int position)
        {
            double value = Power(text, ref position);
            while (position < text.Length && (text[position] == '*' || text[position] == '/'))
            {
                char op = text[position++];
                double right = Power(text, ref position);
                value = op == '*' ? value * right : value / right;
            }
            return value;
        }

        private double Power(string text, ref int position)
        {
            double value = Unary(text, ref position);
            if (position + 1 < text.Length && text[position] == '*' && text[position + 1] == '*')
            {
                position += 2;
                value = Math.Pow(value, Power(text, ref position));
            }
            return value;
        }

        private double Unary(string text, ref int position)
        {
            if (position < text.Length && (text[position] == '-' || text[position] == '+'))
            {
                return text[position++] == '-' ? -Unary(text, ref position) : Unary(text, ref position);
            }
            if (position < text.Length && text[position] == '(')
            {
                position++;
                double inner = Sum(text, ref position);
                position++;
                return inner;
            }
            int start = position;
            if (position < text.Length && (char.IsLetter(text[position]) || text[position] == '_'))
            {
                while (position < text.Length && (char.IsLetterOrDigit(text[position]) || text[position] == '_'))
                {
                    position++;
                }
                string name = text.Substring(start, position - start);
                double value;
                if (!parameters.TryGetValue(name, out value))
                {
                    throw new InvalidDataException("Parameter " + name + " is not defined");
                }
                return value;
            }
            while (position < text.Length && (char.IsDigit(text[position]) || text[position] == '.' ||
                   ((text[position] == 'E' || text[position] == 'e') && position > start) ||
                   ((text[position] == '-' || text[position] == '+') && position > start && char.ToUpperInvariant(text[position - 1]) == 'E')))
            {
                position++;
            }
            return double.Parse(text.Substring(start, position - start), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
