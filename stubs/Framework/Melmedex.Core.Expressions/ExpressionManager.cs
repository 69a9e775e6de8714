// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melmedex.Core.Expressions
{
    /// <summary>
    /// Named variables whose values are numbers, quantities ("10 [mm]") or expressions over the other
    /// variables; a variable's current value is its expression evaluated (by NCalc) with the values
    /// of the variables it names. Units are kept as the result's unit, not converted.
    /// </summary>
    public class ExpressionManager
    {
        private static readonly Regex UnitPattern = new Regex(@"\[([^\]]*)\]");

        private readonly Dictionary<string, object> _expressions = new Dictionary<string, object>();
        private readonly Dictionary<string, Variable.enumVariableType> _types = new Dictionary<string, Variable.enumVariableType>();

        /// <summary>The scope variables are added to.</summary>
        public object GlobalScope { get; } = new object();

        public void AddVariable(object scope, string name, object expression)
        {
            AddVariable(scope, name, expression, null, Variable.enumVariableType.Input);
        }

        public void AddVariable(object scope, string name, object expression, string quantityName, Variable.enumVariableType type)
        {
            _expressions[name] = expression;
            _types[name] = type;
        }

        public void AddVariable(object scope, string name, object expression, string quantityName, Variable.enumVariableType type, bool persistent, object tag)
        {
            AddVariable(scope, name, expression, quantityName, type);
        }

        public void ModifyVariable(string name, object expression)
        {
            if (!_expressions.ContainsKey(name)) throw new ArgumentException("Unknown variable: " + name, nameof(name));
            _expressions[name] = expression;
        }

        public void ModifyVariables(IDictionary<string, string> expressions)
        {
            foreach (KeyValuePair<string, string> expression in expressions) ModifyVariable(expression.Key, expression.Value);
        }

        public void RemoveAllVariables()
        {
            _expressions.Clear();
            _types.Clear();
        }

        /// <summary>The variable's value; an error of its evaluation is given back as the exception.</summary>
        public object GetCurrentVariableValue(object scope, string name)
        {
            try
            {
                return Evaluate(name, new HashSet<string>());
            }
            catch (Exception e)
            {
                return e;
            }
        }

        /// <summary>The variables the variable's expression names.</summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<string> GetVariableReferences(string name)
        {
            object expression;
            if (!_expressions.TryGetValue(name, out expression) || !(expression is string)) return new List<string>().AsReadOnly();
            string text = UnitPattern.Replace((string)expression, " ");
            return _expressions.Keys.Where(other => other != name && Regex.IsMatch(text, @"(?<![\w.])" + Regex.Escape(other) + @"(?![\w.])")).ToList().AsReadOnly();
        }

        /// <summary>The variables whose expressions name the variable.</summary>
        public ICollection<string> GetDependentVariables(string name)
        {
            return _expressions.Keys.Where(other => other != name && GetVariableReferences(other).Contains(name)).ToList();
        }

        /// <summary>The variable's expression with the unit of its result.</summary>
        public ExpressionResult GetExpressionObject(string name)
        {
            object expression;
            _expressions.TryGetValue(name, out expression);
            string text = expression as string ?? string.Empty;
            Match unit = UnitPattern.Match(text);
            if (!unit.Success)
                unit = GetVariableReferences(name).Select(r => UnitPattern.Match(_expressions[r] as string ?? string.Empty)).FirstOrDefault(m => m.Success) ?? unit;
            return new ExpressionResult(text, unit.Success ? unit.Groups[1].Value.Trim() : string.Empty);
        }

        private object Evaluate(string name, HashSet<string> evaluating)
        {
            object expression;
            if (!_expressions.TryGetValue(name, out expression)) throw new ArgumentException("Unknown variable: " + name);
            if (!(expression is string)) return expression;
            if (!evaluating.Add(name)) throw new InvalidOperationException("The expression of " + name + " refers to itself.");
            string text = UnitPattern.Replace((string)expression, " ").Trim();
            double number;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                evaluating.Remove(name);
                return number;
            }
            var e = new NCalc.Expression(text, NCalc.ExpressionOptions.IgnoreCaseAtBuiltInFunctions);
            foreach (string reference in GetVariableReferences(name)) e.Parameters[reference] = Evaluate(reference, evaluating);
            object value = e.Evaluate();
            evaluating.Remove(name);
            return value is int || value is long || value is decimal || value is float ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : value;
        }
    }
}
